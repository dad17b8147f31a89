using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Sage.Business.CRE;
using Sage.Windows.Forms.AOF;
using Sage.Windows.Forms.Controls;
using Sage.CRE300.SetupInfrastructure.Setup.CustomFields.ViewModel;

namespace Sage.CRE300.SetupInfrastructure.Setup.CustomFields
{
	public partial class SetupCustomFieldsView : UserControl
	{
		public SetupCustomFieldsView()
		{
			InitializeComponent();
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
		}

		private void radDateTimePicker_ParseDateTimeValue(object sender, ParseDateTimeEventArgs args)
		{
			RadDateTimePicker radDateTimePicker =  sender as RadDateTimePicker;
			if (radDateTimePicker == null)
			{
				return;
			}

			CustomFieldViewModel context =  radDateTimePicker.DataContext as CustomFieldViewModel;
			if (context == null)
			{
				return;
			}

			string datetimeString =  args.TextToParse.ToLower(CultureInfo.CurrentCulture);

			// Month-day text carries no year, so the current year is appended; "0315" in a given
			// year becomes "0315" followed by that year before parsing. Longer text is assumed to
			// hold its own year already.
			if ((context.DateFormat == (int) DateFormat.MonthDay) && (datetimeString.Length <= 4))
			{
				// Telerik is built off a static DateTime constant with year 1900. So we always must specify year explicitly. :(
				datetimeString += DateTime.Today.Year;
			}

			DateTime? result = DateParser.Parse(datetimeString);
			// DateParser signals an unparseable string with DateTime.MinValue; returning here
			// leaves IsParsingSuccessful false, so the control treats the text as invalid.
			if (result == DateTime.MinValue)
			{
				return;
			}

			args.Result = result;
			args.IsParsingSuccessful = true;
		}

		private void SetDatePickerFormats(object sender, RoutedEventArgs e)
		{
			RadDateTimePicker picker = sender as RadDateTimePicker;
			if (picker == null)
			{
				return;
			}

			CustomFieldViewModel customFieldVM = picker.DataContext as CustomFieldViewModel;
			if (customFieldVM == null)
			{
				return;
			}

			// required in order to set format on culture and still allow some parsing to be performed by the control
			picker.Culture = new CultureInfo(CultureInfo.CurrentCulture.Name);
			string shortPattern = null;

			switch ((sbyte) customFieldVM.DateFormat)
			{
				case (sbyte)DateFormat.MonthDayYear:
					shortPattern = "MM/dd/yyyy";
					break;

				case (sbyte)DateFormat.MonthDay:
					shortPattern = "MM/dd";
					break;

				case (sbyte)DateFormat.MonthYear:
					shortPattern = "MM/yyyy";
					break;
			}

			// A DateFormat outside the three handled cases keeps the control's culture default and
			// gets no tooltip.
			if (string.IsNullOrEmpty(shortPattern))
			{
				return;
			}

			picker.Culture.DateTimeFormat.ShortDatePattern = shortPattern;
			picker.DateTimeWatermarkContent = null;
			picker.ToolTip = string.Format(CultureInfo.InvariantCulture, Properties.Resources.IDS_CUSTOMDATE_TOOLTIP,
				shortPattern.ToLowerInvariant());
		}

		private void OnPhoneLostFocus(object sender, RoutedEventArgs e)
		{
			TextBox textBox = sender as TextBox;
			if (textBox == null)
			{
				return;
			}

			// note that we can't use ValidatesOnExceptions to do this because binding text contains unformatted value,
			// and we need to update control text while not changing the binding source
			var textBinding = textBox.GetBindingExpression(TextBox.TextProperty);
			if (textBinding == null)
			{
				return;
			}

			// The text is lowercased before the formatter sees it, so the comparison below is
			// against the lowercased text.
			string unformatted = textBox.Text.ToLower(CultureInfo.CurrentCulture);
			PhoneFormatter formatter = new PhoneFormatter();
			if (formatter.ShouldFormat(unformatted) == false)
			{
				return;
			}

			string formatted = formatter.Format(unformatted);
			// Text is written back only when formatting changed it, which avoids an extra source
			// update on every focus loss.
			if (formatted == unformatted)
			{
				return;
			}

			textBox.Text = formatted;
			// Setting Text alone may not push the formatted value to the source, so it is pushed
			// explicitly here.
			textBinding.UpdateSource();
		}

		private void OnNumericPreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			TextBox textBox = sender as TextBox;
			if (textBox == null)
			{
				return;
			}

			CustomFieldViewModel customFieldVM = textBox.DataContext as CustomFieldViewModel;
			if (customFieldVM == null)
			{
				return;
			}

			// Marking the input handled drops the keystroke; only text matching the view model's
			// numeric pattern reaches the box.
			e.Handled = !customFieldVM.NumericFormatValidKeystrokePattern.IsMatch(e.Text);
		}

		private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key != Key.Return)
			{
				return;
			}

			TextBox textBox = sender as TextBox;
			if (textBox == null)
			{
				return;
			}

			var textBinding = textBox.GetBindingExpression(TextBox.TextProperty);
			if (textBinding == null)
			{
				return;
			}

			// Enter commits the text to the source at once instead of waiting for focus loss, and
			// selecting all lets the next typing replace the value.
			textBinding.UpdateSource();
			textBox.SelectAll();
			// Handled stops Enter from also reaching parent handlers.
			e.Handled = true;
		}

		private void OnTimePreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			TextBox textBox = sender as TextBox;
			if (textBox == null)
			{
				return;
			}

			CustomFieldViewModel customFieldVM = textBox.DataContext as CustomFieldViewModel;
			if (customFieldVM == null)
			{
				return;
			}

			e.Handled = !customFieldVM.TimeFormatValidKeyStrokePattern.IsMatch(e.Text);
		}

		private void SetTimePickerFormats(object sender, RoutedEventArgs e)
		{
			TextBox textBox = sender as TextBox;
			if (textBox == null)
			{
				return;
			}

			CustomFieldViewModel customFieldVM = textBox.DataContext as CustomFieldViewModel;
			if (customFieldVM == null)
			{
				return;
			}

			// A TimeEntryFormat of 1 hints hours and minutes; any other value hints seconds too.
			string format = customFieldVM.TimeEntryFormat == 1 ? "hh:mm" : "hh:mm:ss";
			textBox.ToolTip = string.Format(CultureInfo.InvariantCulture, Properties.Resources.IDS_CUSTOMTIME_TOOLTIP, format);
		}

		private void SetPhonePickerFormats(object sender, RoutedEventArgs e)
		{
			TextBox textBox = sender as TextBox;
			if (textBox == null)
			{
				return;
			}

			CustomFieldViewModel customFieldVM = textBox.DataContext as CustomFieldViewModel;
			if (customFieldVM == null)
			{
				return;
			}

			string format;
			switch (customFieldVM.PhoneEntryFormat)
			{
				case (sbyte)PhoneFormat.SevenDigtDash:
					format = "###-####";
					break;
				case (sbyte)PhoneFormat.TenDigitDash:
					format = "###-###-####";
					break;
				case (sbyte)PhoneFormat.TenDigtParens:
					format = "(###)###-####";
					break;
				// Unknown phone formats fall back to the seven-digit hint.
				default:
					format = "###-####";
					break;
			}

			textBox.ToolTip = string.Format(CultureInfo.InvariantCulture, Properties.Resources.IDS_CUSTOMPHONE_TOOLTIP, format);
		}
	}

	/// <summary>
	/// Shows a social security number as 000-00-0000 and reads typed text back as its digits.
	/// </summary>
	public class SocialConverter : IValueConverter
	{
		/// <param name="value">The value to convert.</param>
		/// <param name="targetType">The target type to convert the source value to.</param>
		/// <param name="parameter">The optional custom parameter (may be null). </param>
		/// <param name="culture">The IFormatProvider to use with this call.</param>
		/// <returns>A converted value object.</returns>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Null, a non-uint value and 0 all map to 0 and render as an empty string; the mask
			// pads with leading zeros, so 12345678 shows as "012-34-5678".
			uint number = (value as uint?) ?? 0;
			if (number > 0)
			{
				return string.Format(CultureInfo.InvariantCulture, "{0:000-00-0000}", number);
			}

			return string.Empty;
		}

		/// <param name="value">The value to convert.</param>
		/// <param name="targetType">The target type to convert the source value to.</param>
		/// <param name="parameter">The optional custom parameter (may be null) </param>
		/// <param name="culture">The IFormatProvider to use with this call.</param>
		/// <returns>A converted value back to its original type.</returns>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			uint result;
			// Strips every non-digit, so "123-45-6789" parses as 123456789; empty, all-symbol or
			// out-of-range input falls back to 0, which Convert shows as an empty string.
			return uint.TryParse(System.Text.RegularExpressions.Regex.Replace((value as string) ?? string.Empty, @"[\D]", string.Empty), out result) ? result : 0;
		}
	}

}
