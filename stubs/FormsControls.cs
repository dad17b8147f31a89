// Stand-in for the date parser, phone formatter and error box of the accounting program's
// Windows Forms library, which cannot be had here.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

namespace Sage.Windows.Forms.AOF
{
    public static class DateParser
    {
        /// <summary>
        /// Reads a date typed as digits alone (MMddyyyy, MMddyy, MMyyyy) or with separators; text
        /// that is no date gives DateTime.MinValue.
        /// </summary>
        public static DateTime Parse(string text)
        {
            text = (text ?? string.Empty).Trim();
            DateTime result;
            if (text.Length > 0 && text.All(char.IsDigit))
            {
                // Six digits are read as MMddyy first: for years 1900 to 2099 MMyyyy text gives the
                // same month and year that way.
                string[] formats = text.Length == 8 ? new[] { "MMddyyyy" } : text.Length == 6 ? new[] { "MMddyy", "MMyyyy" } : new string[0];
                foreach (string format in formats)
                {
                    if (DateTime.TryParseExact(text, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                    {
                        return result;
                    }
                }

                return DateTime.MinValue;
            }

            return DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out result) ? result : DateTime.MinValue;
        }
    }
}

namespace Sage.Windows.Forms.Controls
{
    public class PhoneFormatter
    {
        /// <summary>
        /// True for text of 7 or 10 digits with nothing but phone punctuation beside them.
        /// </summary>
        public bool ShouldFormat(string text)
        {
            if (text == null || !Regex.IsMatch(text, @"^[\d\s\-().]*$"))
            {
                return false;
            }

            int digits = text.Count(char.IsDigit);
            return digits == 7 || digits == 10;
        }

        /// <summary>
        /// Seven digits as ###-####, ten as (###)###-####; other text is returned as it is.
        /// </summary>
        public string Format(string text)
        {
            string digits = Regex.Replace(text ?? string.Empty, @"\D", string.Empty);
            switch (digits.Length)
            {
                case 7:
                    return digits.Substring(0, 3) + "-" + digits.Substring(3);
                case 10:
                    return "(" + digits.Substring(0, 3) + ")" + digits.Substring(3, 3) + "-" + digits.Substring(6);
                default:
                    return text;
            }
        }
    }

    public static class TaskMessageBox
    {
        public static void ReportError(string title, string message)
        {
            MessageBox.Show(message, title, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
