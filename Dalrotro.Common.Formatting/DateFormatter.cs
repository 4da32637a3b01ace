using System;
using System.Globalization;

namespace Dalrotro.Common.Formatting
{
    public static class DateFormatter
    {
        /// <summary>
        /// Encapsulates Formatting logic to convert DateTime value to string for displaying
        /// </summary>
        public static string DateToDisplay(DateTime value)
        {
            // InvariantCulture keeps "/" as the separator whatever the current culture is. Day and
            // month are always two digits.
            return value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }
    }
}
