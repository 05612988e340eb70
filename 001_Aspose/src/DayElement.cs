/*
 * Formats the day part of a date. The constructor picks a NumericFormatter by is1904, and outside
 * 1904 mode it sets appendLastOnly when the format language matches code 2052, using alkv() or,
 * when that is zero, alkr().xow(). AppendFormatted then appends either the whole formatted result
 * or only its last character.
 */
using System;
using System.Text;

internal sealed class DayElement : DateFormatBase
{
    private readonly NumericFormatter formatter;

    private readonly bool appendLastOnly;

    internal DayElement(FormatContext2 format, int i, string cat, string lang, bool is1904)
        : base(format, i, cat, lang)
    {
        formatter = new NumericFormatter(format, is1904 ? DateTimeHelper.GetFormatTertiary() : DateTimeHelper.GetFormatSecondary(), i | 0x400);
        if (!is1904)
        {
            if (LocaleCodeMapper.MatchesPrimaryLanguage(2052, (format.alkv() == 0) ? format.alkr().xow() : format.alkv()))
            {
                appendLastOnly = true;
            }
            else
            {
                appendLastOnly = false;
            }
        }
    }

    protected override void AppendFormatted(FormatContext cal, DateTime value, double serial, StringBuilder sb)
    {
        // Non-negative serials dated before LeapBugCutoff1900 are moved back one day before
        // formatting.
        if (serial >= 0.0 && value < WorkbookConstants.LeapBugCutoff1900)
        {
            value = value.AddDays(-1.0);
        }

        ConvertedValue dss = formatter.yzd(cal, value, serial, false, (FormatFlags)3);
        // An empty result appends nothing.
        if (dss.GetLength() < 1)
        {
            return;
        }

        if (appendLastOnly)
        {
            dss.brtt(sb, dss.GetLength() - 1, 1);
        }
        else
        {
            dss.brtt(sb);
        }
    }
}
