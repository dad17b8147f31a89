/*
 * Wraps one CustomFieldData record for editing. The constructor reads its FieldType string and
 * copies the matching settings and current value into typed backing fields. Each typed property
 * setter validates input, records errors through SetError and ClearError, and writes accepted
 * values back to the shared source.CurrentValue. Numeric and time fields are edited as text,
 * reduced to digits and reformatted for display. The value held at construction is kept apart so
 * that FormatForAudit can report before and after text, and ValidateField checks required fields
 * against source.CurrentValue.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Sage.Business.CRE;
using Sage.CRE300.AccountingCore;
using Sage.CRE300.AccountingCore.Entities.CustomFields;
using Sage.CRE300.MvvmInfrastructure.ViewModels;
using Sage.CRE300.SetupInfrastructure.Properties;

namespace Sage.CRE300.SetupInfrastructure.Setup.CustomFields.ViewModel
{
    /// <summary>
    /// Captures custom field data within a view model
    /// </summary>
    public class CustomFieldViewModel : ValidatableViewModelBase
    {
        /// <summary>
        /// The record being edited. Accepted setters write into its CurrentValue, and the
        /// StringValue getter and FormatForAudit read its AllCaps and FieldType.
        /// </summary>
        private CustomFieldData source;

        /// <summary>
        /// Value as it stood at construction. The setters never update it, so FormatForAudit can
        /// show what changed.
        /// </summary>
        private object _originalValue;

        /// <summary>
        /// Initializes a new instance of the CustomFieldViewModel class based on the custom field data provided.
        /// </summary>
        /// <param name="data">The custom field data to use to populate the view model</param>
        /// <exception cref="ArgumentNullException">Thrown if source argument is null</exception>
        public CustomFieldViewModel(CustomFieldData data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            this.source = data;
            this.Name = data.FieldName;
            this.Description = data.FieldDescription;
            this.DefaultWidth = data.DefaultWidth;

            // Taken before the switch, which only reads CurrentValue, so this is the value as
            // loaded.
            this._originalValue = data.CurrentValue;

            switch (data.FieldType)
            {
                case "X_ALPHA":
                    this.Type = CustomFieldType.Alpha;

                    // The as cast yields null for a stored value that is not a string, so the
                    // field then starts empty.
                    this._stringValue = data.CurrentValue as string;
                    this.Capitals = data.AllCaps;
                    this.RequiredEntry = data.Required;
                    // Set to 2 when the field is right-justified and 1 otherwise.
                    this.Justification = data.RightJustify ? 2 : 1;
                    // For alpha fields the width shown is the digit count, which replaces the
                    // DefaultWidth copied above.
                    this.DefaultWidth = data.NumberOfDigits;

                    break;

                case "X_CHECKBOX":
                    this.Type = CustomFieldType.CheckBox;
                    // A stored value that is not a bool, including null, reads as unchecked.
                    this._boolValue = data.CurrentValue as bool? ?? false;

                    break;

                case "X_DATE":
                    // Date width picks the display format: 5 gives month-day, 7 month-year and 10
                    // month-day-year; any other width leaves DateFormat at 0.
                    switch (data.DefaultWidth)
                    {
                        case 5:
                            this.DateFormat = (int)Sage.Business.CRE.DateFormat.MonthDay;
                            break;
                        case 7:
                            this.DateFormat = (int)Sage.Business.CRE.DateFormat.MonthYear;
                            break;
                        case 10:
                            this.DateFormat = (int)Sage.Business.CRE.DateFormat.MonthDayYear;
                            break;
                    }

                    this.Type = CustomFieldType.Date;
                    this.RequiredEntry = data.Required;
                    // Stays null when the stored value is not a DateTime.
                    this._dateTimeValue = data.CurrentValue as DateTime?;

                    break;

                case "X_COMBO":
                    this.Type = CustomFieldType.DropDownList;
                    this._listItems = data.FieldListValues;
                    // CurrentValue holds a 1-based short while ListIndex is 0-based, so a stored 3
                    // selects index 2. A missing value gives 0 - 1 = -1, which moves to the first
                    // item whenever the list has items; with an empty list it stays -1.
                    this._listIndex = (short)((data.CurrentValue as short? ?? 0) - 1);
                    if (this._listIndex < 0 && this._listItems.Count > 0)
                    {
                        this._listIndex = 0;
                    }

                    break;

                case "X_NUMERIC":
                    this.Type = CustomFieldType.Numeric;
                    this.RequiredEntry = data.Required;
                    this.NumberOfDigits = data.NumberOfDigits;
                    this.Percent = data.NumericPercent;
                    this.Commas = data.NumericCommas;
                    this.DisallowZero = data.NumericNonZero;
                    this.LeaveBlankIfZero = !data.NumericPrintZero;
                    this.DecimalPlaces = data.NumericDecimalPlaces;
                    this.SignedNumber = data.NumericSigned;
                    // Numeric text is kept in invariant form: a stored int 1500 starts as "1500",
                    // and a null or unsupported type starts as "0".
                    this._stringValue = this.GetNumericValueAsDouble(data.CurrentValue).ToString(CultureInfo.InvariantCulture);

                    break;

                case "X_PHONE":
                    this.Type = CustomFieldType.PhoneNumber;
                    // Phone width 8 gives the seven-digit format, 12 the ten-digit one with dashes and
                    // 15 the one with parentheses; StringValue only reformats input for the dashes.
                    switch (data.DefaultWidth)
                    {
                        case 8:
                            this.PhoneEntryFormat = (int)PhoneFormat.SevenDigtDash;
                            break;
                        case 12:
                            this.PhoneEntryFormat = (int)PhoneFormat.TenDigitDash;
                            break;
                        case 15:
                            this.PhoneEntryFormat = (int)PhoneFormat.TenDigtParens;
                            break;
                    }

                    this._stringValue = data.CurrentValue as string;
                    this.RequiredEntry = data.Required;

                    break;

                case "X_SOCSEC":
                    this.Type = CustomFieldType.SocialSecurityNumber;
                    // Any stored value that is not a uint starts as 0.
                    this._uintValue = data.CurrentValue as uint? ?? 0;
                    this.RequiredEntry = data.Required;
                    break;

                case "X_TIME":
                    // ElapsedTime is set first because it decides, below, how CurrentValue is
                    // read.
                    this.ElapsedTime = data.ElapsedTime;
                    this.RequiredEntry = data.Required;
                    this.Type = CustomFieldType.Time;
                    // Width 5 selects entry format 1 (hh:mm) and width 8 selects format 2
                    // (hh:mm:ss). Other widths leave 0, which displays like hh:mm:ss.
                    switch (data.DefaultWidth)
                    {
                        case 5:
                            this.TimeEntryFormat = 1;
                            break;
                        case 8:
                            this.TimeEntryFormat = 2;
                            break;
                    }

                    if (this.ElapsedTime)
                    {
                        // Elapsed times are stored in the record as a TimeSpan.
                        this._timeSpanValue = data.CurrentValue as TimeSpan?;
                    }
                    else
                    {
                        // Time-of-day values are stored as a DateTime. Only hour, minute and
                        // second are kept, so 14:30:05 on any date becomes a TimeSpan of 14:30:05.
                        DateTime? timevalue = data.CurrentValue as DateTime?;
                        if (timevalue != null)
                        {
                            _timeSpanValue = new TimeSpan(timevalue.Value.Hour, timevalue.Value.Minute, timevalue.Value.Second);
                        }
                    }
                    break;

                default:
                    // An unrecognised FieldType is edited as plain alpha text, without the alpha
                    // options such as capitals or required entry.
                    this.Type = CustomFieldType.Alpha;
                    this._stringValue = data.CurrentValue as string;
                    break;
            }

            // Both patterns are built after the switch because the numeric one depends on Type,
            // DecimalPlaces, Commas and SignedNumber, which are set above.
            this.CreateNumericInputRegex();
            this.TimeFormatValidKeyStrokePattern = new Regex(@"[0-9|:]");
        }

        /// <summary>
        /// Gets the key
        /// </summary>
        public string Key { get; private set; }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public int Sequence { get; private set; }

        public CustomFieldType Type { get; private set; }

        /// <summary>
        /// Taken directly from FieldListValues. FormatForAudit looks items up by index through
        /// ItemList.
        /// </summary>
        private IList<string> _listItems;

        public IList<string> ItemList { get { return this._listItems; } }

        /// <summary>
        /// Single-character pattern for screening keystrokes in numeric entry, built by
        /// CreateNumericInputRegex.
        /// </summary>
        public Regex NumericFormatValidKeystrokePattern { get; private set; }

        /// <summary>
        /// Matches one character that is a digit, '|' or ':'. Inside a character class '|' is a
        /// literal, not an alternation.
        /// </summary>
        public Regex TimeFormatValidKeyStrokePattern { get; private set; }

        /// <summary>
        /// Copied from the record, except that for alpha fields it is replaced by NumberOfDigits.
        /// </summary>
        public int DefaultWidth { get; private set; }

        public bool RequiredEntry { get; private set; }

        public bool Capitals { get; private set; }

        public bool NameField { get; private set; }

        public int Justification { get; private set; }

        public int NumberOfDigits { get; private set; }

        public bool Percent { get; private set; }

        public bool Commas { get; private set; }

        public bool DisallowZero { get; private set; }

        public bool LeaveBlankIfZero { get; private set; }

        public int DecimalPlaces { get; private set; }

        public bool SignedNumber { get; private set; }

        public int DateFormat { get; private set; }

        public int TimeEntryFormat { get; private set; }

        public int TimeType { get; private set; }

        public int PhoneEntryFormat { get; private set; }

        /// <summary>
        /// Hint text built from the digit settings. With NumberOfDigits 7 and DecimalPlaces 2 it
        /// returns "Entry format: #####.##"; with more decimals than digits, the part before the
        /// point is empty.
        /// </summary>
        public string DoubleFormat
        {
            get
            {
                int prefixCount = this.NumberOfDigits - this.DecimalPlaces;
                if (prefixCount < 0)
                {
                    prefixCount = 0;
                }

                StringBuilder formatString = new StringBuilder();
                formatString.Append(new string('#', prefixCount));
                if (this.DecimalPlaces > 0)
                {
                    formatString.Append(".");
                    formatString.Append(new string('#', this.DecimalPlaces));
                }

                return string.Format("Entry format: {0}", formatString);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the custom field is using ElapsedTime method of entry.
        /// True - Elapsed Time entry
        /// False - Time of Day entry
        /// </summary> 
        public bool ElapsedTime { get; private set; }

        /// <summary>
        /// Shared text buffer. It backs StringValue for alpha and phone fields, and it also holds
        /// the raw or normalized text for FormattedNumericValue and FormattedTimeSpanValue, so
        /// those getters can echo what was typed while an error is set.
        /// </summary>
        private string _stringValue;
        public string StringValue
        {
            get
            {
                if (this._stringValue == null)
                {
                    return this._stringValue;
                }

                // Upper-casing is applied only on read; the buffer and source.CurrentValue keep
                // the case that was typed.
                if (this.source.AllCaps == false)
                {
                    return this._stringValue;
                }

                return this._stringValue.ToUpperInvariant();
            }

            set
            {
                if (value != this._stringValue)
                {
                    this._stringValue = value;
                    // On a required-entry failure the buffer has already taken the new text, but
                    // source.CurrentValue keeps its previous value and no change is raised.
                    if (this.RequiredEntry && string.IsNullOrEmpty(this._stringValue))
                    { 
                        this.SetError("StringValue", Resources.IDS_REQUIREDENTRY);
                        return;
                    }

                    this.ClearError("StringValue");
                    if (this.Type == CustomFieldType.PhoneNumber && PhoneEntryFormat == (int)PhoneFormat.TenDigitDash)
                    {
                        // In the ten-digit format with dashes, "(555)123-4567" is rewritten as
                        // "555-123-4567" before it is stored.
                        this._stringValue = Regex.Replace(this._stringValue, @"\((\d{3})\)(\d{3}-\d{4})", "$1-$2");
                    }

                    // Only text that passed the checks, after any reformatting, reaches the
                    // record.
                    this.source.CurrentValue = this._stringValue;
                    this.RaisePropertyChanged("StringValue");
                }
            }
        }

        public string FormattedNumericValue
        {
            get
            {
                // The indexer returns this property's current error text. While an error is set,
                // the raw input is shown instead of a formatted number.
                if (!string.IsNullOrEmpty(this["FormattedNumericValue"]))
                {
                    return this._stringValue;
                }

                double dblValue;
                // Text that does not parse is formatted as zero.
                if (!double.TryParse(this._stringValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dblValue))
                {
                    dblValue = 0;
                }

                // Custom format sections are positive;negative;zero. Once a negative section is
                // given, .NET no longer adds the minus sign itself, so the sign is written into
                // that section.
                string positiveFormat = "#";
                string negativeFormat = "-#";
                string zeroFormat = "0";
                if (Commas)
                {
                    positiveFormat += ",###";
                    negativeFormat += ",###";
                }
                if (this.DecimalPlaces > 0)
                {
                    // With Commas and 2 decimals, 1234.5 gives "1,234.50", -1234.5 gives
                    // "-1,234.50" and 0 gives "0.00".
                    string decimalsString = "." + new string('0', DecimalPlaces);
                    positiveFormat += decimalsString;
                    negativeFormat += decimalsString;
                    zeroFormat += decimalsString;
                }

                // The test uses the parsed value, so when LeaveBlankIfZero is set, both "0.00" and
                // text that does not parse come back empty.
                if (LeaveBlankIfZero && AcctgMath.IsZero(dblValue))
                {
                    return string.Empty;
                }

                string format = string.Format(CultureInfo.InvariantCulture, "{0};{1};{2}", positiveFormat, negativeFormat, zeroFormat);
                return dblValue.ToString(format, CultureInfo.InvariantCulture);
            }

            set
            {
                // Empty input counts as 0. The raw text is stored first so the getter can echo it
                // if a check below fails.
                string valueToSet = string.IsNullOrEmpty(value) ? "0" : value;
                this._stringValue = valueToSet;

                // Strip non numeric from value
                string inputValue = Regex.Replace(valueToSet, @"\D", string.Empty);
                // Only a leading minus survives the digit strip: "-12.5" becomes the digits "125"
                // and then "-125".
                if (valueToSet.StartsWith("-", StringComparison.Ordinal))
                {
                    inputValue = "-" + inputValue;
                }
                // Set decimal place if required
                if (this.DecimalPlaces > 0)
                {
                    if (valueToSet.Contains("."))
                    {
                        // There is a decimal place in the string, place it where it was typed: "12.5"
                        // becomes "125", then "12.5" again by the one digit typed after the point.
                        int typedDecimals = Regex.Replace(valueToSet.Substring(valueToSet.IndexOf('.') + 1), @"\D", string.Empty).Length;
                        // Counting from the end keeps the minus in front. "-125" with one typed
                        // decimal splits at 3 into "-12.5", and "1,234.56" gives "123456", which
                        // splits at 4 into "1234.56".
                        int pointRequired = inputValue.Length - typedDecimals;
                        inputValue = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", inputValue.Substring(0, pointRequired), inputValue.Substring(pointRequired));
                    }
                    else
                    {
                        // Need to add an implied zeros at the end of the input
                        inputValue = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", inputValue, new string('0', this.DecimalPlaces));
                    }
                }

                // Need to ensure the value can be parsed before proceeding
                double dblValue;
                // Parsing fails when no digits remain; for example, "abc" with no decimal places
                // leaves an empty string. The error names the description and the digit count, and
                // source.CurrentValue is left unchanged.
                if (!double.TryParse(inputValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dblValue))
                {
                    string errorMessage = string.Format(CultureInfo.InvariantCulture, Resources.IDS_NUMERICVALIDATION_FAILED, this.Description, this.NumberOfDigits);
                    this.SetError("FormattedNumericValue", errorMessage);
                    return;
                }

                // Round to correct number of decimals
                dblValue = AcctgMath.Round(dblValue, this.DecimalPlaces);

                // Need to verify the value because the entry drop everything after the decimal point
                if (this.NumberOfDigits > 0)
                {
                    // Largest value that fits: NumberOfDigits nines shifted by DecimalPlaces. For
                    // example, 7 digits with 2 decimals gives 9999999 / 100 = 99999.99, and only
                    // values above it are rejected.
                    double max = double.Parse(new string('9', this.NumberOfDigits), CultureInfo.CurrentCulture) / Math.Pow(10, this.DecimalPlaces);
                    if (AcctgMath.IsGreaterThan(dblValue, max))
                    {
                        string errorMessage = string.Format(CultureInfo.InvariantCulture, Resources.IDS_NUMERICVALIDATION_FAILED, this.Description, this.NumberOfDigits);
                        this.SetError("FormattedNumericValue", errorMessage);
                        return;
                    }
                }

                // The zero test is applied to the rounded value.
                if (DisallowZero && AcctgMath.IsZero(dblValue))
                {
                    this.SetError("FormattedNumericValue", Resources.IDS_VALIDATION_ZERONOTALLOWED);
                    return;
                }

                // Writes back when the number differs from what is stored, or when the normalized
                // text differs from the raw input. So typing "12" with 2 decimals still commits,
                // because it normalizes to "12.00".
                if (AcctgMath.IsNotEqual(dblValue, this.GetNumericValueAsDouble(this.source.CurrentValue)) || inputValue != this._stringValue)
                {
                    this._stringValue = inputValue;
                    this.SetNumericValueFromDouble(dblValue);
                    this.RaisePropertyChanged("FormattedNumericValue");
                }

                // Reached for every accepted value, so an earlier error is cleared even when
                // nothing changed.
                this.ClearError("FormattedNumericValue");
            }
        }

        /// <summary>
        /// Backs UIntValue, which the SocialSecurityNumber field type edits.
        /// </summary>
        private uint _uintValue;
        [CLSCompliant(false)]
        public uint UIntValue
        {
            get
            {
                return this._uintValue;
            }

            set
            {
                if (value != this._uintValue)
                {
                    this._uintValue = value;

                    if (this.Type == CustomFieldType.SocialSecurityNumber)
                    {
                        if (this._uintValue == 0 && this.RequiredEntry)
                        {
                            this.SetError("UIntValue", Resources.IDS_REQUIREDENTRY);
                            return;
                        }

                        // More than nine digits cannot be shown in the 000-00-0000 form used for
                        // auditing.
                        if (this._uintValue > 999999999)
                        {
                            string errorMessage = string.Format(CultureInfo.InvariantCulture, Resources.IDS_INVALID_SOCIAL, this._uintValue, this.NumberOfDigits);
                            this.SetError("UIntValue", errorMessage);
                            return;
                        }
                    }
                    else 
                    {
                        // The limit is 10 to the power of NumberOfDigits, so with 4 digits, 10000
                        // and above are rejected.
                        if (value >= Math.Pow(10, this.NumberOfDigits))
                        {
                            string errorMessage = string.Format(CultureInfo.InvariantCulture, Resources.IDS_NUMERICVALIDATION_FAILED, this._uintValue, this.NumberOfDigits); 
                            this.SetError("UIntValue", errorMessage);
                            return;
                        }
                    }

                    // After any rejection above, the backing field keeps the new value but the
                    // record does not.
                    this.ClearError("UIntValue");
                    this.source.CurrentValue = value;
                    this.RaisePropertyChanged("UIntValue");
                }
            }
        }

        private int _intValue;

        public int IntValue
        {
            get
            {
                return this._intValue;
            }

            set
            {
                // No validation is done here; any change goes straight to the record.
                if (value != this._intValue)
                {
                    this._intValue = value;
                    this.source.CurrentValue = value;
                    this.RaisePropertyChanged("IntValue");
                }
            }
        }

        private bool _boolValue;

        public bool BoolValue
        {
            get
            {
                return this._boolValue;
            }

            set
            {
                if (value != this._boolValue)
                {
                    this._boolValue = value;
                    this.source.CurrentValue = value;
                    this.RaisePropertyChanged("BoolValue");
                }
            }
        }

        private DateTime? _dateTimeValue;

        public DateTime? DateTimeValue
        {
            get
            {
                return this._dateTimeValue;
            }

            set
            {
                if (value != this._dateTimeValue)
                {
                    this._dateTimeValue = value;

                    // A required date cleared to null keeps the null locally but leaves the
                    // record's previous value in place.
                    if (this.RequiredEntry && value == null)
                    {
                        this.SetError("DateTimeValue", Resources.IDS_REQUIREDENTRY);
                        return;
                    }

                    this.ClearError("DateTimeValue");

                    this.source.CurrentValue = value;
                    this.RaisePropertyChanged("DateTimeValue");
                }
            }
        }

        private TimeSpan? _timeSpanValue;

        public TimeSpan? TimeSpanValue
        {
            get
            {
                return this._timeSpanValue;
            }

            set
            {
                if (value != this._timeSpanValue)
                {
                    this._timeSpanValue = value;

                    if (this.RequiredEntry && value == null)
                    {
                        this.SetError("TimeSpanValue", Resources.IDS_REQUIREDENTRY);
                        return;
                    }

                    this.ClearError("TimeSpanValue");

                    this.source.CurrentValue = value;
                    this.RaisePropertyChanged("TimeSpanValue");
                    // FormattedTimeSpanValue is derived from this value, so bindings to it are
                    // notified too.
                    this.RaisePropertyChanged("FormattedTimeSpanValue");
                }
            }
        }

        /// <summary>
        /// Gets or sets the formatted time span value.
        /// Time is hh:mm hh:mm:ss
        /// ETime is dd:hh:mm or dd:hh:mm:ss
        /// </summary>
        public string FormattedTimeSpanValue
        {
            get
            {
                // While an error is set, or before any time exists, the raw text is returned.
                if (!string.IsNullOrEmpty(this["FormattedTimeSpanValue"]) || !this._timeSpanValue.HasValue)
                {
                    return this._stringValue;
                }

                TimeSpan timeSpan = this._timeSpanValue.Value;

                // Days fold into hours, so 1 day 2 hours 5 minutes shows as "26:05" in format 1.
                int hours = (timeSpan.Days * 24) + timeSpan.Hours;

                // Any format other than 1, including 0, shows seconds.
                if (this.TimeEntryFormat != 1)
                {
                    return string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}:{2:00}", hours, timeSpan.Minutes, timeSpan.Seconds);
                }
                
                return string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}", hours, timeSpan.Minutes);
            }

            set
            {
                // The raw text is kept first so the getter can echo it after a rejection.
                this._stringValue = value;

                // Strip non numeric 
                string timeValue = Regex.Replace(string.IsNullOrEmpty(value) ? "0" : value, @"\D", string.Empty);
                
                // Separate out the time fields.
                int hrs = 0;
                int mins = 0;
                int secs = 0;
                long timeNumber;
                // Digits are read in pairs from the right as hhmmss, so "12:34:56" gives 123456,
                // which splits into 12, 34 and 56. If the digits do not fit in a long, all three
                // parts stay 0.
                if (long.TryParse(timeValue, out timeNumber))
                {
                    hrs = (int)(timeNumber / 10000);
                    mins = (int)((timeNumber - (hrs * 10000)) / 100);
                    secs = (int)(timeNumber - (hrs * 10000) - (mins * 100));
                }

                if (this.TimeEntryFormat == 1)
                {
                    // Fewer than three digits, such as "12", is rejected.
                    if (timeValue.Length < 3)
                    {
                        SetError("FormattedTimeSpanValue", Resources.IDS_INVALID_TIME);
                        return;
                    }

                    //Elapsed time is dd:hh:mm, remove the days
                    if (hrs == 0)
                    {
                        // The shift happens only when at most four digits were typed. "12:34"
                        // reads as 0, 12, 34 and becomes 12:34; "1:05" reads as 0, 1, 5 and
                        // becomes 1:05.
                        hrs = mins;
                        mins = secs;
                    }

                    // Only time-of-day entries are capped at 23 hours. Elapsed hours may go higher
                    // and roll into days inside the TimeSpan.
                    if (!ElapsedTime && hrs > 23)
                    {
                        SetError("FormattedTimeSpanValue", Resources.IDS_INVALID_TIME);
                        return;
                    }

                    if (mins > 59 || secs > 59)
                    {
                        SetError("FormattedTimeSpanValue", Resources.IDS_INVALID_TIME);
                        return;
                    }

                    //hh:mm

                    this._timeSpanValue = new TimeSpan(hrs, mins, 0);
                    if (ElapsedTime)
                    {
                        this.source.CurrentValue = _timeSpanValue;
                    }
                    else
                    {
                        // Time-of-day values go back as a DateTime on 1 January of year 1 that
                        // carries only the time.
                        this.source.CurrentValue = new DateTime(1, 1, 1, hrs, mins, 0);
                    }
                }
                else
                {
                    // hh:mm:ss needs at least five digits; for example, "1:02:03" gives "10203".
                    if (timeValue.Length < 5)
                    {
                        SetError("FormattedTimeSpanValue", Resources.IDS_INVALID_TIME);
                        return;
                    }

                    if (!ElapsedTime && hrs > 23)
                    {
                        SetError("FormattedTimeSpanValue", Resources.IDS_INVALID_TIME);
                        return;
                    }
        
                    if (mins > 59 || secs > 59)
                    {
                        SetError("FormattedTimeSpanValue", Resources.IDS_INVALID_TIME);
                        return;
                    }
                    // hh:mm:ss
                    this._timeSpanValue = new TimeSpan(hrs, mins, secs);
                    if (ElapsedTime)
                    {
                        this.source.CurrentValue = _timeSpanValue;
                    }
                    else
                    {
                        this.source.CurrentValue = new DateTime(1, 1, 1, hrs, mins, secs);
                    }
                }

                this.RaisePropertyChanged("FormattedTimeSpanValue");
                this.ClearError("FormattedTimeSpanValue");
            }
        }

        private short _listIndex;

        public short ListIndex
        {
            get
            {
                return this._listIndex;
            }

            set
            {
                if (this._listIndex != value)
                {
                    this._listIndex = value;
                    // The record stores the 1-based position as a short, so index 0 is saved as 1.
                    this.source.CurrentValue = (short)(value + 1);

                    this.RaisePropertyChanged("ListIndex");
                }
            }
        }

        /// <summary>
        /// Checks only required fields, and it tests the record's CurrentValue rather than the edit
        /// buffers, so a value a setter rejected is judged by what was last stored. Each error is
        /// set on the key of the property that the field type edits.
        /// </summary>
        public bool ValidateField()
        {
            if (!this.RequiredEntry)
            {
                return true;
            }

            bool valid = true;
            switch (this.Type)
            {
                case CustomFieldType.Alpha:
                    {
                        if (this.source.CurrentValue == null)
                        {
                            this.SetError("StringValue", Resources.IDS_REQUIREDENTRY);
                            valid = false;
                        }

                        break;
                    }

                case CustomFieldType.Date:
                    {
                        if (this.source.CurrentValue == null)
                        {
                            this.SetError("DateTimeValue", Resources.IDS_REQUIREDENTRY);
                            valid = false;
                        }

                        break;
                    }

                case CustomFieldType.DropDownList:
                    {
                        if (this.source.CurrentValue == null)
                        {
                            this.SetError("ListIndex", Resources.IDS_REQUIREDENTRY);
                            valid = false;
                        }

                        break;
                    }

                case CustomFieldType.Numeric:
                    {
                        if (this.source.CurrentValue == null)
                        {
                            this.SetError("FormattedNumericValue", Resources.IDS_REQUIREDENTRY);
                            valid = false;
                        }

                        break;
                    }

                case CustomFieldType.PhoneNumber:
                    {
                        if (this.source.CurrentValue == null)
                        {
                            this.SetError("StringValue", Resources.IDS_REQUIREDENTRY);
                            valid = false;
                        }

                        break;
                    }

                case CustomFieldType.SocialSecurityNumber:
                    {
                        // For this type, 0 counts as empty, as does a stored value that is not a
                        // uint.
                        if ((this.source.CurrentValue as uint? ?? 0) == 0)
                        {
                            this.SetError("UIntValue", Resources.IDS_REQUIREDENTRY);
                            valid = false;
                        }

                        break;
                    }

                case CustomFieldType.Time:
                    {
                        if (this.source.CurrentValue == null)
                        {
                            // The key follows how the time is edited: TimeSpanValue for elapsed
                            // time, DateTimeValue otherwise.
                            this.SetError(this.ElapsedTime ? "TimeSpanValue" : "DateTimeValue", Resources.IDS_REQUIREDENTRY);
                            valid = false;
                        }

                        break;
                    }

                // CheckBox and any type not listed above land here.
                default:
                    if (this.source.CurrentValue == null)
                    {
                        this.SetError("StringValue", Resources.IDS_REQUIREDENTRY);
                        valid = false;
                    }

                    break;
            }

            return valid;
        }

        /// <summary>
        /// Gets a Tuple of the Custom Field description, the original value, and the current value as string to be used for an auditing message.
        /// </summary>
        /// <returns>A Tuple containing the field description, original value as a string, and current value as a string</returns>
        public Tuple<string, string, string> FormatForAudit()
        {
            string valueBefore = string.Empty;
            string valueAfter = string.Empty;

            // Branches on the raw FieldType string, as the constructor does, rather than on Type.
            switch (this.source.FieldType)
            {
                case "X_ALPHA":
                    this.Type = CustomFieldType.Alpha;
                    valueBefore = this._originalValue as string;
                    valueAfter = this.StringValue;

                    break;

                case "X_CHECKBOX":
                    // A stored value that is not a bool reads as not checked, matching the
                    // constructor.
                    valueBefore = (this._originalValue as bool? ?? false) ? "Checked" : "Not Checked";
                    valueAfter = this.BoolValue ? "Checked" : "Not Checked";

                    break;

                case "X_DATE":
                    var dateBefore = this._originalValue as DateTime?;

                    // A null date prints as DateTime's default date, in the current culture's
                    // short format.
                    valueBefore = dateBefore.GetValueOrDefault().ToShortDateString();
                    valueAfter = this.DateTimeValue.GetValueOrDefault().ToShortDateString();

                    break;

                case "X_COMBO":
                    // A negative index falls back to the first item and an index past the end to
                    // empty text, so an out-of-range index gives text rather than an exception.
                    Func<int, string> getListValue = (index) =>
                    {
                        if (this.ItemList.Count == 0)
                        {
                            return string.Empty;
                        }

                        if (index < 0)
                        {
                            return this.ItemList[0];
                        }
                        else if (index >= this.ItemList.Count)
                        {
                            return string.Empty;
                        }

                        return this.ItemList[index];
                    };

                    // The original value is 1-based with a default of 1, so a missing value maps
                    // to index 0.
                    valueBefore = getListValue((this._originalValue as short? ?? 1) - 1);
                    valueAfter = getListValue(this._listIndex);
                    break;

                case "X_NUMERIC":
                    double doubleValueBefore = this.GetNumericValueAsDouble(_originalValue);

                    valueBefore = doubleValueBefore.ToString(CultureInfo.InvariantCulture);
                    // The after-text is the stored numeric string, not the formatted display.
                    valueAfter = this.StringValue;

                    break;

                case "X_PHONE":
                    valueBefore = this._originalValue as string;
                    valueAfter = this.StringValue;

                    break;

                case "X_SOCSEC":
                    uint socialSecurityNumberBefore = this._originalValue as uint? ?? 0;
                    // 123456789 prints as "123-45-6789", and 0 prints as "000-00-0000".
                    valueBefore = socialSecurityNumberBefore.ToString(@"000-00-0000", CultureInfo.InvariantCulture);
                    valueAfter = this.UIntValue.ToString(@"000-00-0000", CultureInfo.InvariantCulture);

                    break;

                case "X_TIME":
                    TimeSpan timeSpan;
                    int hours;

                    if (!this.ElapsedTime)
                    {
                        var timeBefore = this._originalValue as DateTime?;
                        // The before-text is printed as hh:mm:ss. The after-text uses TimeSpan's
                        // default text, which is empty when there is no value.
                        valueBefore = timeBefore.HasValue ? new TimeSpan(timeBefore.Value.Hour, timeBefore.Value.Minute, timeBefore.Value.Second).ToString() : string.Empty;

                        valueAfter = this.TimeSpanValue.ToString();
                        break;
                    }

                    var timeSpanBefore = this._originalValue as TimeSpan?;
                    // Elapsed before-text follows the same rule as FormattedTimeSpanValue, and a
                    // missing value shows as 00:00 or 00:00:00.
                    timeSpan = timeSpanBefore.GetValueOrDefault();

                    hours = (timeSpan.Days * 24) + timeSpan.Hours;
                    if (this.TimeEntryFormat == 1)
                    {
                        valueBefore = string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}", hours, timeSpan.Minutes);
                    }
                    else
                    {
                        valueBefore = string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}:{2:00}", hours, timeSpan.Minutes, timeSpan.Seconds);
                    }

                    // This can be the raw typed text if that property currently has an error.
                    valueAfter = this.FormattedTimeSpanValue;
                    break;

                default:
                    valueBefore = this._originalValue as string;
                    valueAfter = this.StringValue;

                    break;
            }

            return new Tuple<string, string, string>(this.Description, valueBefore, valueAfter);
        }

        /// <summary>
        /// Clears all validation errors for the viewmodel
        /// </summary>
        public void ClearErrors()
        {
            base.ClearErrors();
        }

        /// <summary>
        /// Extracts the current value of a NUMERIC custom field converting the value to a double type.
        /// Only custom fields of type NUMERIC should pass in to this method
        /// </summary>
        /// <param name="numericValue">The value to convert to double</param>
        /// <returns>A double equal to the numeric value, or 0 if the type is not supported.</returns>
        private double GetNumericValueAsDouble(object numericValue)
        {
            // A boxed nullable boxes as its underlying type, so each check matches a plain boxed
            // value. Types not listed, such as long or decimal, give 0.
            if (numericValue == null)
            {
                return 0;
            }

            if (numericValue is sbyte?)
            {
                return ((sbyte?)numericValue).GetValueOrDefault();
            }

            if (numericValue is short?)
            {
                return ((short?)numericValue).GetValueOrDefault();
            }

            if (numericValue is int?)
            {
                return ((int?)numericValue).GetValueOrDefault();
            }

            if (numericValue is byte?)
            {
                return ((byte?)numericValue).GetValueOrDefault();
            }

            if (numericValue is ushort?)
            {
                return ((ushort?)numericValue).GetValueOrDefault();
            }

            if (numericValue is uint?)
            {
                return ((uint?)numericValue).GetValueOrDefault();
            }
            
            if (numericValue is double?)
            {
                return ((double?)numericValue).GetValueOrDefault();
            }

            return 0;
        }

        /// <summary>
        /// Assigns the double value back on to the custom field input, converting it to the type of the value already stored
        /// </summary>
        /// <param name="value">The value to assign</param>
        private void SetNumericValueFromDouble(double value)
        {
            // Keeps the record's stored type, so the value goes back in the shape it was loaded.
            // Convert rounds half to even and throws OverflowException when the value does not
            // fit, such as 300 into a byte.
            if (this.source.CurrentValue is sbyte?)
            {
                this.source.CurrentValue = Convert.ToSByte(value);
                return;
            }

            if (this.source.CurrentValue is short?)
            {
                this.source.CurrentValue = Convert.ToInt16(value);
                return;
            }

            if (this.source.CurrentValue is int?)
            {
                this.source.CurrentValue = Convert.ToInt32(value);
                return;
            }

            if (this.source.CurrentValue is byte?)
            {
                this.source.CurrentValue = Convert.ToByte(value);
                return;
            }

            if (this.source.CurrentValue is uint?)
            {
                this.source.CurrentValue = Convert.ToUInt32(value);
                return;
            }

            if (this.source.CurrentValue is ushort?)
            {
                this.source.CurrentValue = Convert.ToUInt16(value);
                return;
            }

            if (this.source.CurrentValue is double?)
            {
                this.source.CurrentValue = value;
                return;
            }

            // No known numeric format, default to just setting as a double
            this.source.CurrentValue = value;
        }

        private void CreateNumericInputRegex()
        {
            // Fields that are not numeric accept any keystroke.
            if (this.Type != CustomFieldType.Numeric)
            {
                this.NumericFormatValidKeystrokePattern = new Regex(".*");
                return;
            }

            StringBuilder invalidCharacterRestrictions = new StringBuilder();
            // Builds a single character class, so the pattern tests one keystroke; with 2 decimals
            // and commas it becomes [0-9| \.\,]. The '|' and the space are literal members of the
            // class.
            invalidCharacterRestrictions.Append(@"[0-9| ");

            if (this.DecimalPlaces > 0)
            {
                invalidCharacterRestrictions.Append(@"\.");
            }

            if (this.Commas)
            {
                invalidCharacterRestrictions.Append(@"\,");
            }

            if (this.SignedNumber)
            {
                // Both signs are allowed as keystrokes, while FormattedNumericValue keeps only a
                // leading minus.
                invalidCharacterRestrictions.Append(@"\+\-");
            }

            invalidCharacterRestrictions.Append(@"]");
            this.NumericFormatValidKeystrokePattern = new Regex(invalidCharacterRestrictions.ToString());
        }
    }
}
