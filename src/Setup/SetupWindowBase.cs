/*
 * Base class for the setup windows that supplies message boxes titled with the window's Title,
 * plus a shared exception path. HandleException offers an exception to two handlers in turn and
 * falls back to logging, tracing and an error box. SetupItemDescriptions disables every
 * description box, hides those without a description and binds the rest. The enabled state of the
 * last box then follows its row's validity.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Sage.AOF;
using Sage.CRE300.SetupInfrastructure.Setup.ViewModel;
using Sage.Data.CRE;
using Sage.Diagnostics;
using Sage.Windows.Forms.Controls;
using Telerik.Windows.Controls;

namespace Sage.CRE300.SetupInfrastructure.Setup
{
    public class SetupWindowBase : Window
    {
        public void ShowMessage(string message)
        {
            MessageBox.Show(this, message, Title, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public void ShowWarning(string message)
        {
            MessageBox.Show(this, message, Title, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        public void ShowError(string message)
        {
            ShowError(Title, message);
        }

        public void ShowError(string title, string message)
        {
            MessageBox.Show(this, message, title, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// A null exception is ignored. The fallback runs only when both handlers return false, and
        /// it shows the caller's message rather than the exception text.
        /// </summary>
        public void HandleException(Exception ex, string message)
        {
            if (ex == null)
                return;

            if (!ReportErrorExceptionHandler.HandleException(ex, Constants.DataAccessExceptionHandler, Title, new ReportError(TaskMessageBox.ReportError)) &&
                !new PervasiveExceptionHandler().HandleException(ex, Title, new ReportError(TaskMessageBox.ReportError)))
            {
                EventLogger.WriteMessage("Sage Diagnostics Exception", ex.ToString(), MessageType.Error);
                ErrorTrace.WriteLine(this, ex.Message);
                ShowError(message);
            }
        }

        protected void SetupItemDescriptions(ItemsControl searchItemsControl)
        {
            // All descriptions are readonly
            var descriptions = searchItemsControl.ChildrenOfType<TextBox>().Where(c => c.Name == "itemDescription").ToList();

            foreach (var c in descriptions)
            {
                var vm = c.DataContext as SetupSearchItemViewModel;
                if (vm != null)
                {
                    // Hidden keeps the box's layout space, unlike Collapsed.
                    if (string.IsNullOrEmpty(vm.Description))
                        c.Visibility = Visibility.Hidden;
                    else
                    {
                        // The path is the property name held in Description, resolved against
                        // BindingObject.
                        c.SetBinding(TextBox.TextProperty, new Binding { Path = new PropertyPath(vm.Description), Mode = BindingMode.TwoWay, Source = vm.BindingObject, ValidatesOnDataErrors = true });
                    }
                }

                // Every description box is disabled, including ones without a row view model.
                c.IsEnabled = false;
            }

            var last = descriptions.LastOrDefault();
            if (last != null)
            {
                var vm = last.DataContext as SetupSearchItemViewModel;
                if (vm != null)
                {
                    // This binding replaces the false set above. For example, with three rows only
                    // the third box can become enabled, and only while its Valid property is true.
                    last.SetBinding(IsEnabledProperty, new Binding { Source = vm.BindingObject, Path = new PropertyPath(vm.Valid), Mode = BindingMode.OneWay });
                }

            }
        }
    }
}
