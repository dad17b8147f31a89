using System.Collections.Generic;

namespace Sage.CRE300.AccountingCore.Entities.CustomFields
{
    /// <summary>
    /// One custom field of a record: its definition and its current value.
    /// </summary>
    public class CustomFieldData
    {
        public string FieldName { get; set; }

        public string FieldDescription { get; set; }

        /// <summary>
        /// X_ALPHA, X_CHECKBOX, X_DATE, X_COMBO, X_NUMERIC, X_PHONE, X_SOCSEC or X_TIME.
        /// </summary>
        public string FieldType { get; set; }

        public int DefaultWidth { get; set; }

        public int NumberOfDigits { get; set; }

        public int NumericDecimalPlaces { get; set; }

        public object CurrentValue { get; set; }

        public bool AllCaps { get; set; }

        public bool Required { get; set; }

        public bool RightJustify { get; set; }

        public bool NumericPercent { get; set; }

        public bool NumericCommas { get; set; }

        public bool NumericNonZero { get; set; }

        public bool NumericPrintZero { get; set; }

        public bool NumericSigned { get; set; }

        public bool ElapsedTime { get; set; }

        public IList<string> FieldListValues { get; set; }
    }
}
