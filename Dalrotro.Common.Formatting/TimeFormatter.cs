/*
 * Converts a minute count into decimal hours or an "H:MM" string; the two methods are independent.
 */
using System;

namespace Dalrotro.Common.Formatting
{
    public static class TimeFormatter
    {
        public static decimal ConvertToHours(int timeValueInMinutes)
        {
            int hour = timeValueInMinutes / 60;

            int minutes = timeValueInMinutes % 60;

            // The fraction is rounded on its own and added to whole hours, so 125 becomes 2 + 0.08
            // = 2.08.
            return hour + Math.Round((Convert.ToDecimal(minutes) / 60), 2);
        }

        public static string ConvertToHHMMFormat(int timeValueInMinutes)
        {
            // Negative input is clamped to zero and yields "0:00"; 125 gives "2:05".
            timeValueInMinutes = timeValueInMinutes > 0 ? timeValueInMinutes : 0;

            int hour = timeValueInMinutes / 60;

            int minutes = timeValueInMinutes % 60;

            return string.Format("{0}:{1}", hour, minutes.ToString().PadLeft(2, '0'));
        }
    }
}
