/*
 * Represents a time value whose text carries a two-digit year, keeping both that text and a UTC
 * DateTime. Text constructors pick a parse format by length and record the invariant calendar's
 * TwoDigitYearMax as the century window. DateTime constructors reject any year outside a 100-year
 * window that ends at the given maximum. GetDateTimeInWindow later moves a parsed year into
 * another window. The encoding methods turn the text into byte records, with class 0 and tag 23 or
 * with a caller's class and tag, and equality, hashing and descriptors all use the encoding-3
 * bytes so they agree with each other.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using Aspose.Cells;
#pragma warning disable CS1591, CS0419, CS1574, CS1580, CS0618
namespace Aspose.Cells;
internal class Asn1UtcTime : BinaryObject
{
    /// <summary>
    /// Singleton adapter that ties this type to tag 23; FromObject, FromAsn1 and FromAsn1Lenient
    /// route their conversions through Instance.
    /// </summary>
    internal sealed class UtcTimeType : ValueAdapter
    {
        internal static readonly ValueAdapter Instance = new UtcTimeType();
        private UtcTimeType()
            : base(typeof(Asn1UtcTime), 23)
        {
        }
    }
    /// <summary>
    /// Text as given or as formatted; ToString returns it unchanged, and GetEncodedBytes sends it
    /// except when encoding 3 needs the canonical form.
    /// </summary>
    private readonly string timeString;
    private readonly DateTime time;
    /// <summary>
    /// True for values built from a DateTime; GetDateTimeInWindow then refuses to move the year and
    /// throws instead.
    /// </summary>
    private readonly bool fromDateTime;
    private readonly int centuryWindow;
    /// <summary>
    /// A null string throws ArgumentNullException. A length other than 11, 13, 15 or 17, or text
    /// that does not match its format, surfaces as an ArgumentException wrapping the
    /// FormatException.
    /// </summary>
    public Asn1UtcTime(string value)
    {
        if (value == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301975401));
        }
        try
        {
            time = ParseTime(value, out centuryWindow);
            fromDateTime = false;
        }
        catch (FormatException innerException)
        {
            throw new ArgumentException(StringTable.xjd(-301975412), StringTable.xjd(-301975313), innerException);
        }
        timeString = value;
    }
    [Obsolete("Use `Asn1UtcTime(DateTime, int)' instead")]
    public Asn1UtcTime(DateTime value)
    {
        // Both the stored time and the formatted text come from this one normalized value, so
        // GetTime and the string describe the same instant.
        value = UnixTime.TruncateToSeconds(value.ToUniversalTime());
        time = value;
        fromDateTime = true;
        timeString = FormatWithDefaultWindow(value, out centuryWindow);
    }
    /// <summary>
    /// Example: with twoDigitYearMax 2049, years 1950 through 2049 are accepted, and 2050 throws
    /// ArgumentOutOfRangeException before any field is set.
    /// </summary>
    public Asn1UtcTime(DateTime value, int twoDigitYearMax)
    {
        value = UnixTime.TruncateToSeconds(value.ToUniversalTime());
        EnsureInWindow(value, twoDigitYearMax);
        time = value;
        fromDateTime = true;
        timeString = Format(value);
        centuryWindow = twoDigitYearMax;
    }
    internal Asn1UtcTime(byte[] contents)
        : this(Encoding.ASCII.GetString(contents))
    {
    }
    /// <summary>
    /// Null gives null, and an existing instance is returned as is. An IStreamBase that is not a
    /// BinaryObject is opened and used only if it yields this type. A byte array goes through the
    /// adapter, with IOException rewrapped as ArgumentException, and anything else throws an
    /// ArgumentException naming the value's type.
    /// </summary>
    public static Asn1UtcTime FromObject(object value)
    {
        if (value == null)
        {
            return null;
        }
        if (value is Asn1UtcTime result)
        {
            return result;
        }
        if (value is IStreamBase streamBase && !(value is BinaryObject) && streamBase.Open() is Asn1UtcTime opened)
        {
            return opened;
        }
        if (value is byte[] array)
        {
            try
            {
                return (Asn1UtcTime)UtcTimeType.Instance.CoerceValue(array);
            }
            catch (IOException innerException)
            {
                throw new ArgumentException(StringTable.xjd(-301975324), StringTable.xjd(-301975499), innerException);
            }
        }
        throw new ArgumentException(StringTable.xjd(-301979573) + StringHelpers.GetTypeName(value), StringTable.xjd(-301975518));
    }
    public static Asn1UtcTime FromAsn1(CellRangeExpression expression, bool declaredExplicit)
    {
        return (Asn1UtcTime)UtcTimeType.Instance.CoerceExpression(expression, declaredExplicit);
    }
    /// <summary>
    /// Unlike FromObject, a non-null value of another type gives null rather than an exception;
    /// only null input throws.
    /// </summary>
    public static Asn1UtcTime FromAny(WritableContent content)
    {
        if (content == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301975521));
        }
        if (content is Asn1UtcTime result)
        {
            return result;
        }
        return null;
    }
    public static Asn1UtcTime FromAsn1Lenient(CellRangeExpression expression, bool declaredExplicit)
    {
        return (Asn1UtcTime)UtcTimeType.Instance.RequireExpression(expression, declaredExplicit);
    }
    public string GetTimeString()
    {
        return timeString;
    }
    public DateTime GetTime()
    {
        return time;
    }
    /// <summary>
    /// Example: parsed year 1960 with window 2099 fails the window test; yearInCentury 60,
    /// maxYearInCentury 99, difference -39, so targetYear is 2060. Parsed year 2030 with window
    /// 2029 gives difference 1, targetYear 2030, then minus 100 gives 1930 via AddYears(-100).
    /// </summary>
    public DateTime GetDateTimeInWindow(int twoDigitYearMax)
    {
        if (IsInWindow(time, twoDigitYearMax))
        {
            return time;
        }
        if (fromDateTime)
        {
            throw new InvalidOperationException();
        }
        int yearInCentury = time.Year % 100;
        int maxYearInCentury = twoDigitYearMax % 100;
        int difference = yearInCentury - maxYearInCentury;
        int targetYear = twoDigitYearMax + difference;
        if (difference > 0)
        {
            targetYear -= 100;
        }
        return time.AddYears(targetYear - time.Year);
    }
    public DateTime GetDateTimeForCalendar(Calendar calendar)
    {
        return this.GetDateTimeInWindow(calendar.TwoDigitYearMax);
    }
    public DateTime GetDefaultWindowDateTime()
    {
        return this.GetDateTimeInWindow(2049);
    }
    public int GetCenturyWindow()
    {
        return centuryWindow;
    }
    /// <summary>
    /// For encoding 3, text of any length but 13 is re-formatted with the same format string
    /// ParseTime uses for 13-character input; every other encoding sends the stored text exactly.
    /// </summary>
    internal byte[] GetEncodedBytes(int encoding)
    {
        if (encoding == 3 && timeString.Length != 13)
        {
            string canonical = Format(time);
            return Encoding.ASCII.GetBytes(canonical);
        }
        return Encoding.ASCII.GetBytes(timeString);
    }
    internal override IAppendable ResolveTemplate(int encoding)
    {
        return new ByteBlockRecord(0, 23, this.GetEncodedBytes(encoding));
    }
    internal override IAppendable ResolveTemplateSpan(int encoding, int tagClass, int tagNo)
    {
        return new ByteBlockRecord(tagClass, tagNo, this.GetEncodedBytes(encoding));
    }
    /// <summary>
    /// Descriptors always use encoding 3, whatever encoding the value is later written with.
    /// </summary>
    internal sealed override ComparableEntry CreateDescriptor()
    {
        return new ByteArrayValue(0, 23, this.GetEncodedBytes(3));
    }
    internal sealed override ComparableEntry CreateDescriptorRange(int tagClass, int tagNo)
    {
        return new ByteArrayValue(tagClass, tagNo, this.GetEncodedBytes(3));
    }
    /// <summary>
    /// Values are equal when their encoding-3 bytes match, so a text of another length equals a
    /// 13-character text identical to its re-formatted form. GetHashCodeCore hashes the same bytes,
    /// so equal values share a hash.
    /// </summary>
    protected override bool EqualsCore(BinaryObject other)
    {
        if (!(other is Asn1UtcTime that))
        {
            return false;
        }
        return ArrayCopier.acro(this.GetEncodedBytes(3), that.GetEncodedBytes(3));
    }
    protected override int GetHashCodeCore()
    {
        return ArrayCopier.acro(this.GetEncodedBytes(3));
    }
    public override string ToString()
    {
        return timeString;
    }
    internal static Asn1UtcTime FromBytes3(byte[] contents)
    {
        return new Asn1UtcTime(contents);
    }
    /// <summary>
    /// Lengths 11 and 13 parse with AssumeUniversal, so text without a zone is read as UTC, while
    /// lengths 15 and 17 only adjust to universal. Any other length throws FormatException, which
    /// the string constructor wraps.
    /// </summary>
    private static DateTime ParseTime(string value, out int twoDigitYearMax)
    {
        DateTimeFormatInfo invariantInfo = DateTimeFormatInfo.InvariantInfo;
        twoDigitYearMax = invariantInfo.Calendar.TwoDigitYearMax;
        switch (value.Length)
        {
        case 11:
            return DateTime.ParseExact(value, StringTable.xjd(-301975532), invariantInfo, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        case 13:
            return DateTime.ParseExact(value, StringTable.xjd(-301975431), invariantInfo, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        case 15:
            return DateTime.ParseExact(value, StringTable.xjd(-301975444), invariantInfo, DateTimeStyles.AdjustToUniversal);
        case 17:
            return DateTime.ParseExact(value, StringTable.xjd(-301975472), invariantInfo, DateTimeStyles.AdjustToUniversal);
        default:
            throw new FormatException();
        }
    }
    /// <summary>
    /// The unsigned cast folds both bounds into one test. With max 2049, year 1950 gives 99 and
    /// passes, 1949 gives 100 and fails, and 2050 gives -1, which wraps to a huge value and fails.
    /// </summary>
    private static bool IsInWindow(DateTime value, int twoDigitYearMax)
    {
        return (uint)(twoDigitYearMax - value.Year) < 100u;
    }
    /// <summary>
    /// Throws before formatting when the year lies outside the invariant calendar's window, and
    /// reports that window through the out parameter.
    /// </summary>
    private static string FormatWithDefaultWindow(DateTime value, out int twoDigitYearMax)
    {
        DateTimeFormatInfo invariantInfo = DateTimeFormatInfo.InvariantInfo;
        twoDigitYearMax = invariantInfo.Calendar.TwoDigitYearMax;
        EnsureInWindow(value, twoDigitYearMax);
        return value.ToString(StringTable.xjd(-301975431), invariantInfo);
    }
    private static string Format(DateTime value)
    {
        return value.ToString(StringTable.xjd(-301975431), DateTimeFormatInfo.InvariantInfo);
    }
    private static void EnsureInWindow(DateTime value, int twoDigitYearMax)
    {
        if (!IsInWindow(value, twoDigitYearMax))
        {
            throw new ArgumentOutOfRangeException(StringTable.xjd(-301975110));
        }
    }
}
