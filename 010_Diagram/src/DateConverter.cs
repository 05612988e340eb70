/*
 * Converts a DateTime to a serial day count, either on the 1904 system or on the 1900 system, and
 * returns -1 for dates before the chosen epoch.
 */
using System;
using System.Drawing.Imaging;

internal sealed class DateConverter {

    public DateConverter() {
    }

    public static double ToExcelSerial(DateTime date, bool use1904) {
        if (use1904) {
            double totalDays = (date - new DateTime(1904, 1, 1)).TotalDays;
            double result;
            if (totalDays < 0.0) {
                result = -1.0;
            } else {
                result = totalDays;
            }
            return result;
        }
        if ((DateTime.MaxValue - date).TotalDays < 0.0) {
            return -1.0;
        }
        TimeSpan span;
        // On the 1900 system the boundary day counts from the later epoch and gives 60, which
        // becomes 61 after the extra day below. The day before gives 59 and the day after gives
        // 62, so 60 is never produced. Any time of day carries into the fraction.
        if ((date - new DateTime(1900, 3, 1)).TotalDays > 0.0) {
            span = date - new DateTime(1899, 12, 30);
        } else {
            span = date - new DateTime(1899, 12, 31);
        }
        if (span.TotalDays < 0.0) {
            return -1.0;
        }
        double days = span.TotalDays;
        if (date.Year == 1900 && date.Month == 3 && date.Day == 1) {
            days += 1.0;
        }
        return days;
    }
}
