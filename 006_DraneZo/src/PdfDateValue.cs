/*
 * Keeps a date and UTC offset as text in an ITextCursor. SetDate and SetOffset build that text
 * from year, month, day, hour, minute and second digits, a '+', '-' or 'Z' sign, and offset hours
 * and minutes, then write it back to the cursor. GetDate does not read a field; it re-parses the
 * cursor's token on every call. SetOffset rewrites the text by parsing the current text first, so
 * the cursor must already hold parseable text. The static helpers expose the same parser without
 * an instance.
 */
using System;
using System.Text;

internal sealed class PdfDateValue : ITimestamped, IDisposable
{
    private DateTime date;
    private ITextCursor source;
    /// <summary>
    /// Until SetOffset runs, GetOffset falls back to the machine's current UTC offset.
    /// </summary>
    private bool hasOffset;
    private TimeSpan offset;

    internal PdfDateValue(ITextCursor source)
    {
        if (source == null)
            throw new ArgumentNullException(StringDecoder2.GetString(1581159282));
        this.source = source;
        bool flag = source.__nc60cc3f67e48acf5ebd0111e() != null && source.__nc60cc3f67e48acf5ebd0111e().__na7e613431acabb5d6db50da7();
        // Blank text is first overwritten with a formatted DateTime.MinValue, before the offset is
        // parsed and the text rewritten.
        if (string.IsNullOrWhiteSpace(source.GetText()))
            this.SetDate(DateTime.MinValue);
        // Stores the offset found in the text, and through SetOffset rewrites the text from the
        // parsed date.
        this.SetOffset(this.ParseOffset());
        if (this.source.__nc60cc3f67e48acf5ebd0111e() == null || flag)
            return;
        this.source.__nc60cc3f67e48acf5ebd0111e().__nbf4de1c10f1baece75e16c6f().__n926dca741a8e52bf50eede3d(this.source.__nc60cc3f67e48acf5ebd0111e(), false);
    }

    internal PdfDateValue(DateTime date, ITextCursor source)
    {
        if (source == null)
            throw new ArgumentNullException(StringDecoder2.GetString(1581159175));
        this.source = source;
        bool flag = source.__nc60cc3f67e48acf5ebd0111e() != null && source.__nc60cc3f67e48acf5ebd0111e().__na7e613431acabb5d6db50da7();
        // No offset has been set yet, so the text is written with the machine's current UTC
        // offset.
        this.SetDate(date);
        if (this.source.__nc60cc3f67e48acf5ebd0111e() == null)
            return;
        if (flag)
            return;
        this.source.__nc60cc3f67e48acf5ebd0111e().__nbf4de1c10f1baece75e16c6f().__n926dca741a8e52bf50eede3d(this.source.__nc60cc3f67e48acf5ebd0111e(), false);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public DateTime GetDate()
    {
        DateTime parsed = PdfDateValue.ParseDate(this.source);
        return parsed;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetDate(DateTime date) => this.WriteDate(date);
    [System.Runtime.CompilerServices.SpecialName]
    public TimeSpan GetOffset()
    {
        TimeSpan utcOffset = !this.hasOffset ? TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now) : this.offset;
        return utcOffset;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetOffset(TimeSpan offset)
    {
        this.offset = offset;
        this.hasOffset = true;
        // Re-parses the current text and writes it back so the new offset appears in it; the date
        // digits are kept as parsed, not shifted by the change of offset.
        this.WriteDate(this.GetDate());
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ITextCursor GetSource()
    {
        return this.source;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetSource(ITextCursor source) => this.source = source;
    private void WriteDate(DateTime time)
    {
        // The builder starts with the same leading text that ParseDate removes before reading
        // digits.
        StringBuilder stringBuilder = new StringBuilder(StringDecoder2.GetString(1581155203));
        stringBuilder.Append(string.Format(StringDecoder2.GetString(1581206757), time.Year));
        stringBuilder.Append(string.Format(StringDecoder2.GetString(1581206731), time.Month));
        stringBuilder.Append(string.Format(StringDecoder2.GetString(1581206731), time.Day));
        stringBuilder.Append(string.Format(StringDecoder2.GetString(1581206731), time.Hour));
        stringBuilder.Append(string.Format(StringDecoder2.GetString(1581206731), time.Minute));
        stringBuilder.Append(string.Format(StringDecoder2.GetString(1581206731), time.Second));
        // The sign is chosen from the whole offset. An offset of -0:30 is written as '-' followed
        // by 00 and 30.
        if (this.GetOffset() > TimeSpan.Zero)
            stringBuilder.Append('+');
        else if (this.GetOffset() < TimeSpan.Zero)
            stringBuilder.Append('-');
        else
            stringBuilder.Append('Z');
        // Hours and Minutes of a negative TimeSpan are both negative, so Abs keeps only the
        // digits: -5:30 gives -5 and -30, written as 5 and 30.
        stringBuilder.Append(string.Format(StringDecoder2.GetString(1581159192), Math.Abs(this.GetOffset().Hours)));
        stringBuilder.Append(string.Format(StringDecoder2.GetString(1581159192), Math.Abs(this.GetOffset().Minutes)));
        this.date = time;
        // The cursor's text is replaced, and that text is what GetDate parses next.
        this.source.SetText(stringBuilder.ToString());
    }

    private TimeSpan ParseOffset()
    {
        TimeSpan timeSpan = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
        string text = this.source.ReadToken();
        try
        {
            // Looks for one marker, then for another; whichever is found at a position above zero
            // starts the offset, and a '-' there negates it.
            int num2 = text.IndexOf(StringDecoder2.GetString(1580698598));
            if (num2 < 0)
                num2 = text.IndexOf(StringDecoder2.GetString(1580665414));
            if (num2 > 0)
            {
                // Two hour digits follow the marker; minutes come from marker+4 and marker+5,
                // skipping one separator, and are read only if the text reaches that far. A marker
                // at 14 gives hours from 15–16 and minutes from 18–19, which needs a length of 20.
                int num3 = int.Parse(text.Substring(num2 + 1, 2));
                int num4 = text.Length >= num2 + 6 ? int.Parse(text.Substring(num2 + 4, 2)) : 0;
                timeSpan = new TimeSpan(num3, num4, 0);
                if (text[num2] == '-')
                    timeSpan = timeSpan.Negate();
            }
            else
            {
                // A third marker past the start means a zero offset.
                int num3 = text.IndexOf(StringDecoder2.GetString(1580565946));
                if (num3 > 0)
                    timeSpan = new TimeSpan(0, 0, 0);
            }
        }
        catch (Exception)
        {
            // Any failure, such as a Substring past the end or non-digit hour text, is reported as
            // an invalid format.
            throw new DraneZo.InvalidValueFormatException(StringDecoder2.GetString(1581159214));
        }
        return timeSpan;
    }

    private static DateTime ParseDate(ITextCursor source)
    {
        string text = source.ReadToken();
        if (text.StartsWith(StringDecoder2.GetString(1581155203)))
            text = text.Substring(2);
        // Defaults for absent fields are month and day 1 and time 00:00:00, so '2023' alone gives
        // 1 January 2023 at midnight.
        byte num1 = 1;
        byte num2 = 1;
        byte num3 = 0;
        byte num4 = 0;
        byte num5 = 0;
        try
        {
            // Text shorter than four characters throws ArgumentOutOfRangeException here, which
            // skips the culture fallback below.
            ushort year = ushort.Parse(text.Substring(0, 4));
            try
            {
                // Fields are read two digits at a time only while the text is long enough; a
                // non-numeric pair stops the reading but keeps the fields parsed so far.
                if (text.Length >= 6)
                {
                    num1 = byte.Parse(text.Substring(4, 2));
                    if (text.Length >= 8)
                    {
                        num2 = byte.Parse(text.Substring(6, 2));
                        if (text.Length >= 10)
                        {
                            num3 = byte.Parse(text.Substring(8, 2));
                            if (text.Length >= 12)
                            {
                                num4 = byte.Parse(text.Substring(10, 2));
                                if (text.Length >= 14)
                                    num5 = byte.Parse(text.Substring(12, 2));
                            }
                        }
                    }
                }
            }
            catch (FormatException)
            {
            }
            // Month is capped at 12; a month of 00 makes the index below -1, which throws and ends
            // as an invalid format.
            int num6 = num1 <= 12 ? num1 : 12;
            int[] numArray = new int[12] { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
            if (DateTime.IsLeapYear(year))
            {
                numArray[1] = 29;
            }
            // Day is capped at the month's length, with 29 for February in leap years: 20230231
            // gives 28 February 2023.
            int num7 = numArray[num6 - 1];
            ushort num8 = year;
            int num9 = num6;
            int num10 = num2 > num7 ? num7 : num2;
            int num11;
            // Hour is capped at 23, and minute and second at 59; a day of 00 still reaches the
            // DateTime constructor and throws there.
            if (num3 <= 23)
                num11 = num3;
            else
                num11 = 23;
            int num12;
            if (num4 <= 59)
                num12 = num4;
            else
                num12 = 59;
            int num13;
            if (num5 <= 59)
                num13 = num5;
            else
                num13 = 59;
            return new DateTime(num8, num9, num10, num11, num12, num13);
        }
        catch (Exception ex)
        {
            // Only a FormatException, which can come only from the year digits, gets a second
            // attempt: the cursor's token is read again, without stripping, and parsed with a
            // fixed culture.
            if (ex is FormatException)
            {
                try
                {
                    return DateTime.Parse(source.ReadToken(), new System.Globalization.CultureInfo(StringDecoder2.GetString(1581159363)));
                }
                catch (FormatException)
                {
                    throw new DraneZo.InvalidValueFormatException(StringDecoder2.GetString(1581159383) + text + StringDecoder2.GetString(1580700880));
                }
            }
            // Every other failure, such as short text or an out-of-range day, becomes an invalid
            // format error quoting the text.
            throw new DraneZo.InvalidValueFormatException(StringDecoder2.GetString(1581159383) + text + StringDecoder2.GetString(1580700880));
        }
    }

    /// <summary>
    /// Catches every exception from ParseDate, so false covers short, non-numeric and out-of-range
    /// input alike.
    /// </summary>
    internal static bool IsValidDate(ITextCursor source)
    {
        try
        {
            PdfDateValue.ParseDate(source);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    internal static bool TryParseDate(ITextCursor source, out DateTime date)
    {
        try
        {
            date = PdfDateValue.ParseDate(source);
            return true;
        }
        catch (Exception)
        {
            date = DateTime.MinValue;
            return false;
        }
    }

    /// <summary>
    /// After this, GetDate, SetDate and SetOffset dereference a null cursor and throw.
    /// </summary>
    public void Dispose() => this.source = null;
}
