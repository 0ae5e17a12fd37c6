using System.Globalization;
using System.Text;

namespace LORVAVEX.PROCNASA.BusinessLayer
{
    public static class CLS_DateTime
    {
        /// <summary>
        /// The order of day, month and year in the current culture's short date, written as DD, MM
        /// and YYYY: "DDMMYYYY" for dd/MM/yyyy, "MMDDYYYY" for M/d/yyyy, "YYYYMMDD" for yyyy-MM-dd.
        /// </summary>
        public static string GetCurrentDateFormatsCustom()
        {
            string pattern = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            StringBuilder order = new StringBuilder();
            foreach (char ch in pattern)
            {
                string part = ch == 'd' ? "DD" : ch == 'M' ? "MM" : ch == 'y' ? "YYYY" : null;
                if (part != null && order.ToString().IndexOf(part) < 0)
                {
                    order.Append(part);
                }
            }
            return order.ToString();
        }
    }
}
