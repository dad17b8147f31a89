/*
 * Hosts a setup view model in a WPF window and passes user actions to it. The constructor
 * registers the window as the view model's view. Loading then fills the view model asynchronously,
 * showing a wait cursor and, after a delay, a wait message, before setting DataContext. When the
 * last search row loads, each "itemPopup" control is wired to its row view model, and the
 * description boxes are set up by the base class. Closing asks for confirmation when there are
 * unsaved changes, saves the maximized state, lets the end-task notifier veto, and then disposes
 * the view model. Without a notifier, the window sizes to its content and is centered.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Sage.CRE300.AccountingUI.CustomControls;
using Sage.CRE300.AccountingUI.Interfaces;
using Sage.CRE300.SetupInfrastructure.Properties;
using Sage.CRE300.SetupInfrastructure.Setup.ViewModel;
using Telerik.Windows.Controls;

namespace Sage.CRE300.SetupInfrastructure.Setup
{
    public partial class SetupSingularWindow : SetupWindowBase, ISetupViewModelView
    {
        /// <summary>
        /// May be null; null selects the fixed-size, centered layout in the constructor and skips
        /// the host notification when the window closes.
        /// </summary>
        private IEndTaskNotifier _endTaskNotifier;
        private SetupViewModel _viewModel;

        [CLSCompliant(false)]
        public SetupSingularWindow(SetupViewModel viewModel, IEndTaskNotifier ietn)
            : base()
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException("viewModel");
            }
            // Registers this window as the view model's view; the ISetupViewModelView members
            // below are what that view exposes.
            viewModel.View = this;
            _endTaskNotifier = ietn;
            _viewModel = viewModel;

            InitializeComponent();

            // This runs after InitializeComponent, so any Height, Width, Top or Left bindings set
            // while loading the markup are removed. SizeToContent and centering then decide the
            // window's size and position.
            if (ietn == null)
            {
                SizeToContent = SizeToContent.WidthAndHeight;
                ResizeMode = ResizeMode.NoResize;
                WindowStartupLocation = WindowStartupLocation.CenterScreen;

                BindingOperations.ClearBinding(this, HeightProperty);
                BindingOperations.ClearBinding(this, WidthProperty);
                BindingOperations.ClearBinding(this, TopProperty);
                BindingOperations.ClearBinding(this, LeftProperty);
            }
            
        }

        /// <summary>
        /// A null or empty title falls back to the view model's Title; the result is true only when
        /// the user picks Yes.
        /// </summary>
        public bool ShowConfirmationDialog(string title, string message)
        {
            if (string.IsNullOrEmpty(title))
                title = _viewModel.Title;

            return (MessageBoxResult.Yes == MessageBox.Show(this, message, title, MessageBoxButton.YesNo,
                                                            MessageBoxImage.Question));
        }

        public void SetFocusToLastSearchControl()
        {
            // Last with a predicate throws InvalidOperationException if no realized control is
            // named "itemPopup".
            SearchItemsControl.ChildrenOfType<F4Popup>().Last(c => c.Name == "itemPopup").Focus();
        }
        public void SetFocusTLastSearchControlDescription()
        {
            SearchItemsControl.ChildrenOfType<TextBox>().Last(c => c.Name == "itemDescription").Focus();

        }
        public void SetFocusToFirstSearchControl()
        {
            SearchItemsControl.ChildrenOfType<F4Popup>().First(c => c.Name == "itemPopup").Focus();
        }
        /// <summary>
        /// Close raises Closing, so the unsaved-changes prompt and the notifier veto in
        /// OnWindowClosing still apply here.
        /// </summary>
        public void CloseWindow(bool dialogResult)
        {
            this.Close();
        }

        private async void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            // Restores the maximized state that OnWindowClosing saved on the previous close.
            if (Settings.Default.SetupMaximized)
                this.WindowState = WindowState.Maximized;

            Window.SetCurrentValue(CursorProperty, Cursors.Wait);

            // use a timer to purposefully delay showing the initial load message to allow the main window to load
            DispatcherTimer timer = new DispatcherTimer(DispatcherPriority.Normal, Dispatcher.CurrentDispatcher);
            // If initialization finishes within 500 ms, the finally block stops the timer before
            // it fires, and the wait message never appears.
            timer.Interval = TimeSpan.FromMilliseconds(500);

            // The timer stops itself on the first tick, so the message is made visible only once.
            timer.Tick += (_, __) => { timer.Stop(); InitialLoadWait.Visibility = Visibility.Visible; };
            timer.Start();

            try
            {
                // The await resumes on the UI thread. DataContext is assigned only after a
                // successful load, so after a failure the window keeps no bound data and the error
                // goes to HandleException.
                await _viewModel.InitializeViewModelAsync();

                DataContext = _viewModel;
            }
            catch (Exception ex)
            {
                HandleException(ex, ex.Message);
            }
            finally
            {
                // Clearing the current value returns the cursor to its default, whether the load
                // succeeded or not.
                Window.SetCurrentValue(CursorProperty, null);

                timer.Stop();
                InitialLoadWait.Visibility = Visibility.Collapsed;
            }

        }

        /// <summary>
        /// Runs once the last search row has loaded, so every popup exists. For example, with three
        /// rows the list holds three popups and only index 0 gets focus.
        /// </summary>
        private void InitializeControls()
        {
            var f4s = SearchItemsControl.ChildrenOfType<F4Popup>().Where(c => c.Name == "itemPopup").ToList();

            for (int i = 0; i < f4s.Count; i++)
            {
                // combobox search
                var f4 = f4s[i];

                // A popup whose DataContext is not a SetupSearchItemViewModel gets no wiring, but
                // it still receives focus if it is first.
                var vmSearch = f4.DataContext as SetupSearchItemViewModel;
                if (vmSearch != null)
                {

                    f4.FetchViewPopupListAsync = vmSearch.FetchViewListAsync;
                    f4.FetchPopupListAsync = vmSearch.FetchListAsync;
                    f4.ItemSelected += (_, args) => { vmSearch.SelectItemAsync(args.Value); };

                    // The binding path is the property name held in ReadOnlyValue, resolved
                    // against BindingObject rather than the popup's DataContext; the Text binding
                    // below works the same way with Value.
                    f4.SetBinding(F4Popup.IsReadOnlyProperty, new Binding { Path = new PropertyPath(vmSearch.ReadOnlyValue), Mode = BindingMode.TwoWay, Source = vmSearch.BindingObject });
                    f4.SetBinding(F4Popup.TextProperty, new Binding { Path = new PropertyPath(vmSearch.Value), Mode = BindingMode.TwoWay, Source = vmSearch.BindingObject });
                    f4.Capitals = vmSearch.Capitals;
                    f4.MaxLength = vmSearch.MaxLength;
                    f4.PopupTitle = vmSearch.Name;
                    f4.ViewValues = vmSearch.ViewValues;
                }

                if (i == 0)
                {
                    // Set focus to first
                    f4.Focus();
                }
            }

            // Setup Item Descriptions as Text Boxes
            SetupItemDescriptions(this.SearchItemsControl);
        }

        private void OnWindowClosing(object sender, CancelEventArgs e)
        {
            // Ask user if they're SURE they want to leave the window
            if (_viewModel.IsDirty && MessageBoxResult.No == MessageBox.Show(this, Properties.Resources.ConfirmCloseMessage, Properties.Resources.ConfirmCloseHeader, MessageBoxButton.YesNo, MessageBoxImage.Warning))
            {
                // Cancelling here leaves everything as it was: settings are not saved, the host is
                // not notified and the view model is not disposed.
                e.Cancel = true;
                return;
            }

            // Save the setting for next time
            Settings.Default.SetupMaximized = this.WindowState == WindowState.Maximized;
            // The setting is saved before the host is asked, so it persists even if the host then
            // vetoes the close.
            Settings.Default.Save();

            // Notify the controlling app
            if (_endTaskNotifier != null)
            {
                // False from BeforeEndTask keeps the window open and the view model undisposed.
                // EndTask runs only once the host agrees.
                if (!_endTaskNotifier.BeforeEndTask())
                {
                    e.Cancel = true;
                    return;
                }
                else
                {
                    _endTaskNotifier.EndTask();
                }
            }

            // Disposal comes last, after every check has allowed the close.
            if (_viewModel is IDisposable)
            {
                ((IDisposable)_viewModel).Dispose();
            }
        }
        /// <summary>
        /// Fires once per row; the setup waits until the row whose view model is the same instance
        /// as the last SearchItems entry has loaded.
        /// </summary>
        private void OnSearchItemsControlItemLoaded(object sender, RoutedEventArgs e)
        {
            // Only do this for the last item loaded
            if (!(sender is Grid searchItem))
                return;

            if (!(searchItem.DataContext is SetupSearchItemViewModel vm))
                return;

            if (vm != _viewModel.SearchViewModel.SearchItems.Last())
                return;

            InitializeControls();
        }

        // to move to the next editable field aka. Tab
        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter is handled; every other key passes through unchanged.
            if (e.Key == Key.Return)
            {
                // Multi-line text boxes keep Enter for typing new lines.
                if (e.OriginalSource is TextBox expectsReturnTextBox && expectsReturnTextBox.AcceptsReturn)
                    return;

                if (!(e.OriginalSource is UIElement focusedElement))
                    return;

                // Marking the event handled stops Enter from also reaching the focused control.
                e.Handled = true;
                focusedElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));

                return;
            }
        }
    }
}
