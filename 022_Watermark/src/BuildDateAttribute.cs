/*
 * Assembly attribute that records a build date, either parsed from a string with an exact
 * invariant-culture format or built from year, month and day.
 */
using System;
using System.Globalization;

[AttributeUsage(AttributeTargets.Assembly)]
internal sealed partial class BuildDateAttribute : Attribute
{
    private DateTime buildDate;

    public BuildDateAttribute(string value)
    {
        DateTime date;
        // The parse result is ignored, so on failure the out value is DateTime.MinValue and that
        // value is passed to bqq.
        DateTime.TryParseExact(value, StringLookup.aix(1145205590), DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out date);
        bqq(date);
    }

    public BuildDateAttribute(int year, int month, int day)
    {
        try
        {
            bqq(new DateTime(year, month, day));
        }
        catch (ArgumentException)
        {
            // Out-of-range parts, such as month 13, raise an ArgumentException subtype, so
            // DateTime.MaxValue is used instead.
            bqq(DateTime.MaxValue);
        }
    }
}
