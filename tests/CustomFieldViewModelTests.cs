/*
 * Drives CustomFieldViewModel through each custom field type code by setting the property a view
 * binds, then reading both the view model and the CustomFieldData it wraps. The string indexer
 * gives the error for a property name: null means valid, any text an error. A refused entry must
 * leave CurrentValue as it was. An accepted one is written back in the type of the value already
 * held. Field and Numeric build the data each test starts from.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Sage.CRE300.AccountingCore.Entities.CustomFields;
using Sage.CRE300.SetupInfrastructure.Setup.CustomFields.ViewModel;
using Xunit;

namespace Sage.CRE300.SetupInfrastructure.Tests
{
    public class CustomFieldViewModelTests
    {
        /// <summary>
        /// Every field gets the description "Field one" and the list Red, Green, Blue, which the
        /// audit and drop-down tests read back. width goes to DefaultWidth, which chooses the time
        /// and phone forms below.
        /// </summary>
        private static CustomFieldData Field(string type, object value, int width = 0)
        {
            return new CustomFieldData
            {
                FieldName = "F1",
                FieldDescription = "Field one",
                FieldType = type,
                DefaultWidth = width,
                CurrentValue = value,
                FieldListValues = new List<string> { "Red", "Green", "Blue" }
            };
        }

        /// <summary>
        /// Nine digits and two decimals with every numeric option on; tests switch off what they
        /// check.
        /// </summary>
        private static CustomFieldData Numeric(object value, int digits = 9, int decimals = 2)
        {
            var data = Field("X_NUMERIC", value);
            data.NumberOfDigits = digits;
            data.NumericDecimalPlaces = decimals;
            data.NumericCommas = true;
            data.NumericSigned = true;
            data.NumericPrintZero = true;
            return data;
        }

        [Fact]
        public void Alpha_ShowsUpperCaseAndKeepsValueWhenRequiredEntryIsEmptied()
        {
            var data = Field("X_ALPHA", "main street");
            data.AllCaps = true;
            data.Required = true;
            var field = new CustomFieldViewModel(data);

            Assert.Equal(CustomFieldType.Alpha, field.Type);
            // AllCaps changes only what is shown; the data keeps lower case.
            Assert.Equal("MAIN STREET", field.StringValue);

            // Clearing a required entry puts an error on StringValue, and the empty text is not
            // written to the data.
            field.StringValue = string.Empty;

            Assert.NotNull(field["StringValue"]);
            Assert.Equal("main street", data.CurrentValue);
        }

        /// <summary>
        /// Zero shows as 0.00 with NumericPrintZero set and as empty text without it. Without
        /// commas 1234.5 has no grouping, and one decimal gives -1234.5.
        /// </summary>
        [Theory]
        [InlineData(1234.5, true, 2, true, "1,234.50")]
        [InlineData(-1234.5, false, 1, true, "-1234.5")]
        [InlineData(0.0, false, 2, true, "0.00")]
        [InlineData(0.0, false, 2, false, "")]
        public void Numeric_DisplaysWithCommasDecimalsAndBlankZero(double value, bool commas, int decimals, bool printZero, string expected)
        {
            var data = Numeric(value, decimals: decimals);
            data.NumericCommas = commas;
            data.NumericPrintZero = printZero;

            Assert.Equal(expected, new CustomFieldViewModel(data).FormattedNumericValue);
        }

        [Fact]
        public void Numeric_EntryIsWrittenBackInTheDataType()
        {
            // The stored value is a short, so the entry must come back as a short 12, not a
            // double.
            var data = Numeric((short)5, digits: 5, decimals: 0);
            var field = new CustomFieldViewModel(data);

            field.FormattedNumericValue = "12";

            Assert.Equal((short)12, Assert.IsType<short>(data.CurrentValue));
            Assert.Equal("12", field.FormattedNumericValue);
        }

        /// <summary>
        /// Text is read at the point where it was typed, so 7 stores 7.0. Extra decimals are cut to
        /// the two allowed, so 1.234 stores 1.23. A value under one shows no leading zero, as .50.
        /// </summary>
        [Theory]
        [InlineData("12.5", 12.5, "12.50")]
        [InlineData("1,234.50", 1234.5, "1,234.50")]
        [InlineData("-12.5", -12.5, "-12.50")]
        [InlineData("1.234", 1.23, "1.23")]
        [InlineData("7", 7.0, "7.00")]
        [InlineData(".5", 0.5, ".50")]
        public void Numeric_PlacesThePointWhereItWasTyped(string entry, double expected, string shown)
        {
            var data = Numeric(0.0);
            var field = new CustomFieldViewModel(data);

            field.FormattedNumericValue = entry;

            Assert.Null(field["FormattedNumericValue"]);
            // Compared to six places, since the stored double need not equal the literal exactly.
            Assert.Equal(expected, (double)data.CurrentValue, 6);
            Assert.Equal(shown, field.FormattedNumericValue);
        }

        [Fact]
        public void Numeric_ReadsItsOwnTextUnderACommaDecimalCulture()
        {
            // A copy of the invariant culture with comma and point swapped becomes current;
            // finally restores the old one for later tests on this thread.
            CultureInfo previous = CultureInfo.CurrentCulture;
            var commaCulture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            commaCulture.NumberFormat.NumberDecimalSeparator = ",";
            commaCulture.NumberFormat.NumberGroupSeparator = ".";
            CultureInfo.CurrentCulture = commaCulture;
            try
            {
                var data = Numeric(1234.5);
                var field = new CustomFieldViewModel(data);
                // Both display and reading keep point-decimal, comma-grouped text whatever the
                // current culture.
                Assert.Equal("1,234.50", field.FormattedNumericValue);

                field.FormattedNumericValue = "12.5";

                Assert.Equal(12.5, (double)data.CurrentValue, 6);
                Assert.Equal("12.50", field.FormattedNumericValue);
            }
            finally
            {
                CultureInfo.CurrentCulture = previous;
            }
        }

        /// <summary>
        /// With two decimals, 1000 needs six digits (1000.00) against the five allowed; 0 fails
        /// only when NumericNonZero is set. The typed text stays shown and CurrentValue keeps 5.0.
        /// </summary>
        [Theory]
        [InlineData("1000", false)]
        [InlineData("0", true)]
        public void Numeric_TooManyDigitsOrDisallowedZeroIsAnError(string entry, bool nonZero)
        {
            var data = Numeric(5.0, digits: 5);
            data.NumericNonZero = nonZero;
            var field = new CustomFieldViewModel(data);

            field.FormattedNumericValue = entry;

            Assert.NotNull(field["FormattedNumericValue"]);
            Assert.Equal(entry, field.FormattedNumericValue);
            Assert.Equal(5.0, data.CurrentValue);
        }

        [Fact]
        public void SocialSecurityNumber_OverNineDigitsAndRequiredZeroAreErrors()
        {
            var data = Field("X_SOCSEC", 123456789u);
            data.Required = true;
            var field = new CustomFieldViewModel(data);

            // Ten digits, one more than a social security number holds.
            field.UIntValue = 1234567890u;
            Assert.NotNull(field["UIntValue"]);

            // For a required field zero counts as no value, so it is refused too.
            field.UIntValue = 0;
            Assert.NotNull(field["UIntValue"]);
            Assert.Equal(123456789u, data.CurrentValue);

            field.UIntValue = 987654321u;
            Assert.Null(field["UIntValue"]);
            Assert.Equal(987654321u, data.CurrentValue);
        }

        [Fact]
        public void Time_OfDayIsStoredAsDateTimeAndElapsedAsTimeSpan()
        {
            // Width 5 without ElapsedTime is an hh:mm time of day, stored as a DateTime on day one
            // of year 1.
            var dayData = Field("X_TIME", null, 5);
            var timeOfDay = new CustomFieldViewModel(dayData);
            timeOfDay.FormattedTimeSpanValue = "09:30";

            Assert.Equal(new DateTime(1, 1, 1, 9, 30, 0), dayData.CurrentValue);
            Assert.Equal("09:30", timeOfDay.FormattedTimeSpanValue);

            // With ElapsedTime, width 8 takes hh:mm:ss and stores a TimeSpan, so the hours may
            // pass 23.
            var elapsedData = Field("X_TIME", null, 8);
            elapsedData.ElapsedTime = true;
            var elapsed = new CustomFieldViewModel(elapsedData);
            elapsed.FormattedTimeSpanValue = "26:15:30";

            Assert.Equal(new TimeSpan(26, 15, 30), elapsedData.CurrentValue);
            Assert.Equal("26:15:30", elapsed.FormattedTimeSpanValue);
        }

        /// <summary>
        /// 12 lacks the hh:mm shape. 09:75 and 10:75:00 have minutes over 59. 25:00 is past a day
        /// for a time of day. 1234 lacks hh:mm:ss. CurrentValue stays null each time.
        /// </summary>
        [Theory]
        [InlineData(5, "12")]
        [InlineData(5, "09:75")]
        [InlineData(5, "25:00")]
        [InlineData(8, "1234")]
        [InlineData(8, "10:75:00")]
        public void Time_InvalidEntryIsAnError(int width, string entry)
        {
            var data = Field("X_TIME", null, width);
            var field = new CustomFieldViewModel(data);

            field.FormattedTimeSpanValue = entry;

            Assert.NotNull(field["FormattedTimeSpanValue"]);
            Assert.Null(data.CurrentValue);
        }

        [Fact]
        public void Date_RequiredAndClearedIsAnError()
        {
            var date = new DateTime(2026, 3, 15);
            var data = Field("X_DATE", date, 10);
            data.Required = true;
            var field = new CustomFieldViewModel(data);

            field.DateTimeValue = null;

            Assert.NotNull(field["DateTimeValue"]);
            Assert.Equal(date, data.CurrentValue);
        }

        [Fact]
        public void DropDown_ListIndexIsOneBasedInTheData()
        {
            var data = Field("X_COMBO", (short)2);
            var field = new CustomFieldViewModel(data);

            // The data holds a one-based position, so a stored 2 is index 1 and index 2 stores 3.
            Assert.Equal(1, field.ListIndex);

            field.ListIndex = 2;

            Assert.Equal((short)3, data.CurrentValue);
        }

        [Fact]
        public void DropDown_EmptyListSelectsNothing()
        {
            var data = Field("X_COMBO", null);
            data.FieldListValues = new List<string>();

            // With no entries nothing is selected, even though no value was set.
            Assert.Equal(-1, new CustomFieldViewModel(data).ListIndex);
        }

        [Fact]
        public void CheckBox_StoresTheCheckedState()
        {
            var data = Field("X_CHECKBOX", false);
            var field = new CustomFieldViewModel(data);

            field.BoolValue = true;

            Assert.Equal(true, data.CurrentValue);
        }

        [Fact]
        public void Phone_TenDigitDashFormatRewritesParentheses()
        {
            // Width 12 is the length of 555-123-4567, so the parenthesised entry is rewritten into
            // that dash form.
            var data = Field("X_PHONE", null, 12);
            var field = new CustomFieldViewModel(data);

            field.StringValue = "(555)123-4567";

            Assert.Equal("555-123-4567", data.CurrentValue);
        }

        /// <summary>
        /// The error must land on the property bound for each type: TimeSpanValue for elapsed time,
        /// DateTimeValue for a time of day.
        /// </summary>
        [Theory]
        [InlineData("X_ALPHA", false, "StringValue")]
        [InlineData("X_NUMERIC", false, "FormattedNumericValue")]
        [InlineData("X_DATE", false, "DateTimeValue")]
        [InlineData("X_SOCSEC", false, "UIntValue")]
        [InlineData("X_TIME", true, "TimeSpanValue")]
        [InlineData("X_TIME", false, "DateTimeValue")]
        public void ValidateField_RequiredWithoutValueFailsOnTheBoundProperty(string type, bool elapsed, string property)
        {
            var data = Field(type, null);
            data.Required = true;
            data.ElapsedTime = elapsed;
            var field = new CustomFieldViewModel(data);

            Assert.False(field.ValidateField());
            Assert.NotNull(field[property]);
        }

        [Fact]
        public void ValidateField_OptionalWithoutValuePasses()
        {
            var field = new CustomFieldViewModel(Field("X_ALPHA", null));

            Assert.True(field.ValidateField());
            Assert.Null(field["StringValue"]);
        }

        [Fact]
        public void FormatForAudit_GivesTextBeforeAndAfter()
        {
            // The tuple is description, text before, text after. Stored 1 names Red, and index 2
            // names Blue.
            var combo = new CustomFieldViewModel(Field("X_COMBO", (short)1));
            combo.ListIndex = 2;
            Assert.Equal(Tuple.Create("Field one", "Red", "Blue"), combo.FormatForAudit());

            var social = new CustomFieldViewModel(Field("X_SOCSEC", 12345678u));
            social.UIntValue = 987654321u;
            // Padded to nine digits and split 3-2-4, so 12345678 reads 012-34-5678.
            Assert.Equal(Tuple.Create("Field one", "012-34-5678", "987-65-4321"), social.FormatForAudit());

            // One day, 2 hours and 30 minutes shows at width 5 as 26:30, with the day folded into
            // the hours.
            var elapsedData = Field("X_TIME", new TimeSpan(1, 2, 30, 0), 5);
            elapsedData.ElapsedTime = true;
            var elapsed = new CustomFieldViewModel(elapsedData);
            elapsed.FormattedTimeSpanValue = "03:15";
            Assert.Equal(Tuple.Create("Field one", "26:30", "03:15"), elapsed.FormatForAudit());

            var check = new CustomFieldViewModel(Field("X_CHECKBOX", true));
            check.BoolValue = false;
            Assert.Equal(Tuple.Create("Field one", "Checked", "Not Checked"), check.FormatForAudit());
        }

        /// <summary>
        /// Checked one keystroke at a time. A point needs decimals, a comma needs NumericCommas and
        /// a minus needs NumericSigned. Digits always pass, and letters never do, even with every
        /// option on.
        /// </summary>
        [Theory]
        [InlineData(2, false, false, ".", true)]
        [InlineData(0, false, false, ".", false)]
        [InlineData(0, true, false, ",", true)]
        [InlineData(0, false, false, ",", false)]
        [InlineData(0, false, true, "-", true)]
        [InlineData(0, false, false, "-", false)]
        [InlineData(0, false, false, "7", true)]
        [InlineData(2, true, true, "a", false)]
        public void NumericKeystrokePattern_FollowsDecimalsCommasAndSign(int decimals, bool commas, bool signed, string key, bool allowed)
        {
            var data = Numeric(0.0, decimals: decimals);
            data.NumericCommas = commas;
            data.NumericSigned = signed;

            Assert.Equal(allowed, new CustomFieldViewModel(data).NumericFormatValidKeystrokePattern.IsMatch(key));
        }

        [Theory]
        [InlineData("5", true)]
        [InlineData(":", true)]
        [InlineData("a", false)]
        public void TimeKeystrokePattern_TakesDigitsAndColon(string key, bool allowed)
        {
            var field = new CustomFieldViewModel(Field("X_TIME", null, 5));

            Assert.Equal(allowed, field.TimeFormatValidKeyStrokePattern.IsMatch(key));
        }
    }
}
