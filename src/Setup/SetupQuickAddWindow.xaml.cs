namespace Sage.CRE300.SetupInfrastructure.Setup;

using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Sage.CRE300.AccountingUI.Interfaces;
using Sage.CRE300.MvvmInfrastructure.ViewModel;
using Sage.CRE300.SetupInfrastructure.Setup.ViewModel;
using System.Windows.Interop;
using Sage.Attachments;
using System.Collections;
using System.Windows.Threading;

/// <summary>
/// Interaction logic for SetupQuickAddWindow.xaml
/// </summary>
public partial class SetupQuickAddWindow : SetupWindowBase, ISetupViewModelView
{
    private IEndTaskNotifier? _endTaskNotifier;
    private SetupViewModel _viewModel;
    private bool _showCloseWindowPrompt = true;

    [CLSCompliant(false)]
    public SetupQuickAddWindow(SetupViewModel viewModel, IEndTaskNotifier? ietn)
    {
        if (viewModel == null)
        {
            throw new ArgumentNullException(nameof(viewModel));
        }

        // The view model gets its view before InitializeComponent, so it can call back into this
        // window even before the controls exist.
        viewModel.View = this;
        this._endTaskNotifier = ietn;
        this._viewModel = viewModel;

        this.InitializeComponent();

        // Without an end-task notifier the window is centered and the size and position bindings
        // from the XAML are cleared, so it neither reads nor writes those saved values.
        if (ietn == null)
        {
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            BindingOperations.ClearBinding(this, WidthProperty);
            BindingOperations.ClearBinding(this, HeightProperty);
            BindingOperations.ClearBinding(this, TopProperty);
            BindingOperations.ClearBinding(this, LeftProperty);
        }
    }

    /// <summary>
    /// Show confirmation dialog.
    /// </summary>
    /// <param name="title">Title of confirmation dialog.</param>
    /// <param name="message">Message to be shown for confirmation.</param>
    /// <returns>Dialog result.</returns>
    public bool ShowConfirmationDialog(string title, string message)
    {
        if (string.IsNullOrEmpty(title))
        {
            title = this._viewModel.Title;
        }

        return MessageBoxResult.Yes == MessageBox.Show(this, message, title, MessageBoxButton.YesNo, MessageBoxImage.Question);
    }

    /// <summary>
    /// Closes this window
    /// </summary>
    public void CloseWindow(bool dialogResult)
    {
        this._showCloseWindowPrompt = false;
        this.DialogResult = dialogResult;
        this.Close();
    }

    /// <summary>
    /// Sets focus to last search control.
    /// </summary>
    public void SetFocusToLastSearchControl()
    {
    }

    /// <summary>
    /// Sets focus to last search control description.
    /// </summary>
    public void SetFocusTLastSearchControlDescription()
    {
    }

    /// <summary>
    /// Sets focus to first search control.
    /// </summary>
    public void SetFocusToFirstSearchControl()
    {
    }

    private void InitializeControls()
    {
    }

    private async void OnWindowLoaded(object sender, RoutedEventArgs e)
    {
        if (Properties.Settings.Default.SetupMaximized)
        {
            this.WindowState = WindowState.Maximized;
        }

        // The wait cursor is set on the named root element and cleared after loading; the
        // DataContext is assigned only once the view model has finished initializing, so bindings
        // never see a half-loaded record.
        this.Window.SetCurrentValue(CursorProperty, Cursors.Wait);

        // In case there are events that occur instantaneously, we need to show the busy indicator for aesthetics
        DispatcherTimer timer = new DispatcherTimer(DispatcherPriority.Normal, Dispatcher.CurrentDispatcher)
        {
            Interval = TimeSpan.FromMilliseconds(500)
        };
        // The timer only stops itself after 500 ms or when loading ends; no shown handler acts on
        // its tick.
        timer.Tick += (_, __) => timer.Stop();
        timer.Start();

        try
        {
            await this._viewModel.InitializeViewModelAsync();

            this.DataContext = this._viewModel;
        }
        catch (Exception ex)
        {
            this.HandleException(ex, ex.Message);
        }
        finally
        {
            this.Window.SetCurrentValue(CursorProperty, null);

            timer.Stop();
        }
    }

    private void OnWindowClosing(object sender, CancelEventArgs e)
    {
        // A "No" answer cancels the close before the maximized state is saved, the notifier is
        // told, or the view model is disposed.
        if (this._viewModel.IsDirty && this._showCloseWindowPrompt)
        {
            if (MessageBoxResult.No == MessageBox.Show(this, Properties.Resources.ConfirmCloseMessage, Properties.Resources.ConfirmCloseHeader, MessageBoxButton.YesNo, MessageBoxImage.Warning))
            {
                e.Cancel = true;
                return;
            }
        }

        // The maximized flag is saved on every close that gets past the prompt, and OnWindowLoaded
        // reads it on the next open.
        Properties.Settings.Default.SetupMaximized = this.WindowState == WindowState.Maximized;
        Properties.Settings.Default.Save();

        if (this._endTaskNotifier != null)
        {
            // If the notifier refuses, the close is cancelled and the view model is kept.
            if (this._endTaskNotifier.BeforeEndTask() == false)
            {
                e.Cancel = true;
                return;
            }
            else
            {
                this._endTaskNotifier.EndTask();
            }
        }

        if (this._viewModel is IDisposable disposableViewModel)
        {
            disposableViewModel.Dispose();
        }
    }

    private void OnSearchItemsControlItemLoaded(object sender, RoutedEventArgs e)
    {
        if (!(sender is Grid container))
        {
            return;
        }

        // Only the row for the last search item triggers InitializeControls; other rows and any
        // non-grid sender are ignored.
        if (container.DataContext is not SetupSearchItemViewModel searchItem || searchItem != this._viewModel.SearchViewModel.SearchItems.Last()) 
        { 
            return; 
        }

        this.InitializeControls();
    }

    /// <summary>
    /// Called to process the Enter key field traversal
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Key event arguments</param>
    private void OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Return)
        {
            // Multi-line text boxes keep Enter for new lines; everywhere else Enter is consumed
            // and moves focus to the next control.
            if (e.OriginalSource is TextBox textBox && textBox.AcceptsReturn)
            {
                return;
            }

            if (e.OriginalSource is not UIElement elementWithFocus)
            {
                return;
            }

            e.Handled = true;
            elementWithFocus.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
        }
    }

    private void OnGotFocus(object sender, RoutedEventArgs e)
    {
        this._viewModel.ResetSetupButtons();
    }

    /// <summary>
    /// Action to perform when save button is clicked on the dialog.
    /// </summary>
    /// <param name="sender">Control raising this event.</param>
    /// <param name="e">Event arguments</param>
    private void OnSave_Click(object sender, RoutedEventArgs e)
    {
        this.Close();
    }

    /// <summary>
    /// Opens the Attachments Dialog for the Setup attachments.
    /// </summary>
    /// <param name="sender">Control raising the event.</param>
    /// <param name="e">Event arguments</param>
    private void OnAttachmentsClick(object sender, RoutedEventArgs e)
    {
        var contentViewModel = this._viewModel.ContentViewModel;
        if (contentViewModel == null)
        {
            return;
        }

        using (AttachmentsManagedUI attachmentsDialog = new AttachmentsManagedUI())
        {
            attachmentsDialog.Notes = contentViewModel.SetupViewModel.Notes;

            // The links are copied into a new list for the dialog; the record is given that list
            // and the notes only when the dialog reports a change, so a cancelled edit leaves them
            // untouched.
            ArrayList links = new ArrayList();
            if (contentViewModel.SetupViewModel.Links != null)
            {
                foreach (object item in contentViewModel.SetupViewModel.Links)
                {
                    links.Add(item);
                }
            }

            attachmentsDialog.Links = links;
            // The dialog is given this window's native handle as its owner.
            WindowInteropHelper windowHelper = new WindowInteropHelper(this);
            attachmentsDialog.LaunchAttachmentsDialog(windowHelper.Handle, contentViewModel.Name);

            if (attachmentsDialog.HasNotesOrFileLinksChanged)
            {
                contentViewModel.SetupViewModel.Notes = attachmentsDialog.Notes;
                contentViewModel.SetupViewModel.Links = links;
            }
        }
    }

    /// <summary>
    /// Opens the appropriate help file and topic when the help button is clicked.
    /// </summary>
    /// <param name="sender">Control raising the event.</param>
    /// <param name="e">Event arguments</param>
    private void OnHelpClick(object sender, RoutedEventArgs e)
    {
        ISetupPageViewModel setupPageViewModel = this._viewModel as ISetupPageViewModel;
        if (setupPageViewModel == null)
        {
            return;
        }

        new Sage.CRE300.AccountingUI.WindowsHelp().ShowHelp(setupPageViewModel.HelpFile, setupPageViewModel.HelpTopic);
    }
}
