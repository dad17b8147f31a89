// Stand-in for the date entry box of a third-party WPF control suite, which cannot be had here:
// a text box whose committed text becomes SelectedValue and which shows it in the culture's
// short date pattern.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The typed text of a date entry, handed to ParseDateTimeValue handlers; a handler that parses
    /// it sets Result and IsParsingSuccessful.
    /// </summary>
    public class ParseDateTimeEventArgs : EventArgs
    {
        public ParseDateTimeEventArgs(string textToParse)
        {
            this.TextToParse = textToParse;
        }

        public string TextToParse { get; private set; }

        public DateTime? Result { get; set; }

        public bool IsParsingSuccessful { get; set; }
    }

    public class RadDateTimePicker : TextBox
    {
        public static readonly DependencyProperty SelectedValueProperty = DependencyProperty.Register(
            "SelectedValue", typeof(DateTime?), typeof(RadDateTimePicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((RadDateTimePicker)d).ShowValue()));

        public RadDateTimePicker()
        {
            // Loaded handlers may change the culture's pattern, so the value is shown again after them.
            this.Loaded += (_, __) => this.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(this.ShowValue));
        }

        public DateTime? SelectedValue
        {
            get { return (DateTime?)this.GetValue(SelectedValueProperty); }
            set { this.SetValue(SelectedValueProperty, value); }
        }

        public CultureInfo Culture { get; set; } = CultureInfo.CurrentCulture;

        public object DateTimeWatermarkContent { get; set; }

        /// <summary>
        /// Raised with the typed text when the entry is committed, before the box parses it itself.
        /// </summary>
        public event EventHandler<ParseDateTimeEventArgs> ParseDateTimeValue;

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            this.Commit();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                this.Commit();
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Empty text clears the value; text that neither a handler nor the culture can parse
        /// leaves the value as it was.
        /// </summary>
        private void Commit()
        {
            if (string.IsNullOrWhiteSpace(this.Text))
            {
                this.SelectedValue = null;
                return;
            }

            var args = new ParseDateTimeEventArgs(this.Text);
            this.ParseDateTimeValue?.Invoke(this, args);
            DateTime parsed;
            if (args.IsParsingSuccessful)
            {
                this.SelectedValue = args.Result;
            }
            else if (DateTime.TryParse(this.Text, this.Culture, DateTimeStyles.AllowWhiteSpaces, out parsed))
            {
                this.SelectedValue = parsed;
            }

            this.ShowValue();
        }

        private void ShowValue()
        {
            this.Text = this.SelectedValue.HasValue ? this.SelectedValue.Value.ToString(this.Culture.DateTimeFormat.ShortDatePattern, this.Culture) : string.Empty;
        }
    }
}
