using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Sage.CRE300.AccountingUI.CustomControls
{
    /// <summary>
    /// Carries the value chosen in, or typed into, an F4Popup.
    /// </summary>
    public class F4PopupItemSelectedEventArgs : EventArgs
    {
        public F4PopupItemSelectedEventArgs(string value)
        {
            this.Value = value;
        }

        public string Value { get; private set; }
    }

    /// <summary>
    /// The search box of a setup window. F4 fetches the rows, each a key and its column values, and
    /// lists them in a popup; choosing a row puts its key in the box. Both a chosen row and text
    /// typed and left raise ItemSelected.
    /// </summary>
    public class F4Popup : TextBox
    {
        private string committedText;

        /// <summary>
        /// Typed letters are entered in upper case.
        /// </summary>
        public bool Capitals
        {
            get { return this.CharacterCasing == CharacterCasing.Upper; }
            set { this.CharacterCasing = value ? CharacterCasing.Upper : CharacterCasing.Normal; }
        }

        public string PopupTitle { get; set; }

        /// <summary>
        /// The names of the views the popup may switch to; each is a key of FetchViewPopupListAsync.
        /// </summary>
        public IList<string> ViewValues { get; set; }

        public Func<Task<Dictionary<string, Dictionary<string, string>>>> FetchPopupListAsync { get; set; }

        public Dictionary<string, Func<Task<Dictionary<string, Dictionary<string, string>>>>> FetchViewPopupListAsync { get; set; }

        public event EventHandler<F4PopupItemSelectedEventArgs> ItemSelected;

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            this.committedText = this.Text;
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            if (this.Text != this.committedText)
            {
                this.RaiseItemSelected(this.Text);
            }
        }

        protected override async void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key != Key.F4 || this.IsReadOnly || this.FetchPopupListAsync == null)
            {
                base.OnKeyDown(e);
                return;
            }

            e.Handled = true;
            var rows = await this.FetchPopupListAsync();
            var popup = new F4PopupWindow(this.PopupTitle, rows, this.ViewValues, this.FetchViewPopupListAsync)
            {
                Owner = Window.GetWindow(this)
            };

            if (popup.ShowDialog() == true)
            {
                this.Text = popup.SelectedKey;
                this.RaiseItemSelected(popup.SelectedKey);
            }
        }

        private void RaiseItemSelected(string value)
        {
            this.committedText = value;
            this.ItemSelected?.Invoke(this, new F4PopupItemSelectedEventArgs(value));
        }
    }
}
