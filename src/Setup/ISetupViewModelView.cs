using System;

namespace Sage.CRE300.SetupInfrastructure.Setup
{
    /// <summary>
    /// The window that shows a setup view model, as the view model calls it.
    /// </summary>
    public interface ISetupViewModelView
    {
        void HandleException(Exception ex, string message);

        void ShowMessage(string message);

        void ShowWarning(string message);

        bool ShowConfirmationDialog(string title, string message);

        void CloseWindow(bool dialogResult);

        void SetFocusToLastSearchControl();

        void SetFocusTLastSearchControlDescription();

        void SetFocusToFirstSearchControl();
    }
}
