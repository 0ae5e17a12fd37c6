// Stand-in for DevExpress (DevExpress.Utils): a display format (format type + format string) that turns a value into its text.
using System;

namespace DevExpress.Utils
{
    public class FormatInfo
    {
        private FormatType formatType = FormatType.None;
        private string formatString = string.Empty;

        public event EventHandler Changed;

        public FormatType FormatType
        {
            get { return formatType; }
            set { formatType = value; OnChanged(); }
        }

        public string FormatString
        {
            get { return formatString; }
            set { formatString = value ?? string.Empty; OnChanged(); }
        }

        /// <summary>True when no format is set that changes the text of a value.</summary>
        public bool IsEmpty
        {
            get { return formatType == FormatType.None || formatString.Length == 0; }
        }

        /// <summary>The value's text under this format; "{0:…}" patterns and plain format strings ("n2") both work.</summary>
        public string GetDisplayText(object value)
        {
            if (value == null || value is DBNull)
            {
                return string.Empty;
            }
            if (IsEmpty)
            {
                return Convert.ToString(value);
            }
            if (formatString.Contains("{0"))
            {
                return string.Format(formatString, value);
            }
            IFormattable formattable = value as IFormattable;
            return formattable != null ? formattable.ToString(formatString, null) : Convert.ToString(value);
        }

        private void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
