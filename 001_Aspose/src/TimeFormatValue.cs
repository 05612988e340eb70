/*
 * Form control whose Value holds a time as text. It parses the text into hours, minutes and
 * seconds, clamps the result between the minimum and maximum values, and formats it with the
 * number format pattern when one is set.
 */
using System;
using System.Runtime.CompilerServices;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;

using Aspose.Cells;

internal sealed class TimeFormatValue : FormControl
{
    public TimeFormatValue()
    {
        this.DataType = StringTable.Get(-301406203);
    }
    
    internal override string GetDisplayText()
    {
        if (string.IsNullOrEmpty(Value))
        {
            return string.Empty;
        }
        DateTime time = ParseIsoTime(Value);
        // Clamping compares seconds since midnight; a time below the minimum is raised to it, and
        // the maximum is then not checked.
        bool clamped = false;
        if (!string.IsNullOrEmpty(MinValue))
        {
            DateTime minimum = ParseIsoTime(MinValue);
            if (time.Hour * 3600 + time.Minute * 60 + time.Second < minimum.Hour * 3600 + minimum.Minute * 60 + minimum.Second)
            {
                time = minimum;
                clamped = true;
            }
        }
        if (!clamped && !string.IsNullOrEmpty(MaxValue))
        {
            DateTime maximum = ParseIsoTime(MaxValue);
            if (time.Hour * 3600 + time.Minute * 60 + time.Second > maximum.Hour * 3600 + maximum.Minute * 60 + maximum.Second)
            {
                time = maximum;
            }
        }
        if (Format != null)
        {
            string pattern = Format.NumberFormat == null ? null : Format.NumberFormat.Pattern;
            if (!string.IsNullOrEmpty(pattern))
            {
                // For a pattern with this ending, the last five characters are dropped, the rest
                // formats the time, and one of two suffixes is added depending on whether the hour
                // is before 12.
                if (pattern.EndsWith(StringTable.Get(-301320035)))
                {
                    return time.ToString(pattern.Substring(0, pattern.Length - 5).Trim()) + (time.Hour < 12 ? StringTable.Get(-301453405) : StringTable.Get(-301331752));
                }
                return time.ToString(Format.NumberFormat.Pattern);
            }
        }
        return time.ToString(StringTable.Get(-301331753));
    }
    
    /// <summary>
    /// Returns the default DateTime for empty text or text without the expected prefix. From the
    /// third character on, each number ends at H, M or S, so 13H5M30S gives 13:05:30 on 1 January
    /// 2000. A missing unit stays 0, and values out of range, such as 25 hours, make the
    /// constructor throw.
    /// </summary>
    internal static DateTime ParseIsoTime(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return default(DateTime);
        }
        if (!text.StartsWith(StringTable.Get(-301456789)))
        {
            return default(DateTime);
        }
        int hours = 0;
        int minutes = 0;
        int seconds = 0;
        int length = 0;
        for (int index = 2; index < text.Length; index++)
        {
            switch (text[index])
            {
                case 'H':
                    hours = (int)NumberFormatter.ParseNumber(text.Substring(index - length, length));
                    length = 0;
                    continue;
                case 'M':
                    minutes = (int)NumberFormatter.ParseNumber(text.Substring(index - length, length));
                    length = 0;
                    continue;
                case 'S':
                    seconds = (int)NumberFormatter.ParseNumber(text.Substring(index - length, length));
                    length = 0;
                    continue;
            }
            // Digits and '.' extend the current number; any other character is skipped without
            // resetting it.
            if (text[index] >= '0' && text[index] <= '9' || text[index] == '.')
            {
                length++;
            }
        }
        return new DateTime(2000, 1, 1, hours, minutes, seconds);
    }
}
