/// <summary>
/// Produces escaped and formatted text. EscapeText puts a backslash before each '(', ')' and '\',
/// so a(b becomes a\(b, and WriteEscapedByte does the same per byte, writing 92 to the sink before
/// 40, 41 or 92. FormatDouble uses a format string from the table and the number format of a
/// culture built once in a static field. FormatTimestamp takes the local UTC offset of the time in
/// milliseconds: zero selects a fixed suffix, and otherwise the sign picks a prefix and the
/// absolute hours and minutes follow. For -19800000 ms, truncating division gives hours 5 and
/// minutes 30.
/// </summary>
internal sealed class FormatHelpers : BaseWriter {
    private static readonly System.Globalization.NumberFormatInfo numberFormat = System.Globalization.CultureInfo.CreateSpecificCulture(StringTable2.GetString2(2122315853)).NumberFormat;
    private static readonly string doubleFormat = StringTable2.GetString2(2121811893);

    public static string EscapeText(string text)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        for (int i=0;i<text.Length;i+=1) {
            char c = text[i];
            if (c == '(' || (c == ')' || c == '\\')) {
                builder.Append('\\');
                builder.Append(c);
            } else {
                builder.Append(c);
            }
        }
        return builder.ToString();
    }

    public static void WriteEscapedByte(byte value, TextSink sink)
    {
        if (value == 40 || value == 41) {
            sink.eikj(92);
            sink.eikj(value);
        } else if (value == 92) {
            sink.eikj(92);
            sink.eikj(value);
        } else {
            sink.eikj(value);
        }
    }

    public static string FormatTimestamp(System.DateTime time)
    {
        int offset = ((int)System.TimeZone.CurrentTimeZone.GetUtcOffset(time).TotalMilliseconds);
        string suffix;
        if (offset == 0) {
            suffix = StringTable2.GetString2(2122171695);
        } else {
            System.Globalization.NumberFormatInfo provider = System.Globalization.CultureInfo.CreateSpecificCulture(StringTable2.GetString2(2122315853)).NumberFormat;
            string format = StringTable2.GetString2(2122287188);
            int hours = System.Math.Abs(offset / 3600000);
            int minutes = System.Math.Abs(offset % 3600000 / 60000);
            if (offset > 0) {
                suffix = StringTable2.GetString2(2122282886) + hours.ToString(format, provider) + StringTable2.GetString2(2122309350) + minutes.ToString(format, provider) + StringTable2.GetString2(2122309350);
            } else {
                suffix = StringTable2.GetString2(2122315585) + hours.ToString(format, provider) + StringTable2.GetString2(2122309350) + minutes.ToString(format, provider) + StringTable2.GetString2(2122309350);
            }
        }
        return StringTable2.GetString2(2121822159) + time.ToString(StringTable2.GetString2(2121821753), mmh.dkbi) + suffix + StringTable2.GetString2(2122308153);
    }

    public static string FormatDouble(double value)
    {
        return value.ToString(doubleFormat, numberFormat);
    }
}
