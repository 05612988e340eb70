/*
 * Holds a time as a whole count of seconds in an Asn1Integer, encodes it as that integer itself,
 * and converts it to and from DateTime through UnixTime.
 */
using System;

internal sealed class DateTimeValue2 : WritableContent {

    private readonly Asn1Integer value;
    /// <summary>
    /// Milliseconds from UnixTime are divided by 1000, which drops any sub-second part, so 1500 ms
    /// becomes 1 second.
    /// </summary>
    public DateTimeValue2(DateTime time) :
        this(UnixTime.UnixMilliseconds(time) / 1000L) {
    }

    public DateTimeValue2(long seconds) :

        this(Asn1Integer.axft(seconds)) {
    }

    public DateTimeValue2(Asn1Integer c) {

        if (c == null) {
            throw new ArgumentNullException(StringTable.xjd(-301986281));
        }

        // Any input for which axga() is true is rejected before the value is stored.
        if (c.axga()) {
            throw new ArgumentOutOfRangeException(StringTable.xjd(-301986292), StringTable.xjd(-301986183));
        }

        this.value = c;
    }

    public static DateTimeValue2 FromObject(object c) {
        if (c == null) {
            return null;
        }

        DateTimeValue2 e = c as DateTimeValue2;
        if (e != null) {
            return e;
        }

        return new DateTimeValue2(Asn1Integer.axft(c));
    }

    public static DateTimeValue2 FromReader(CellRangeExpression c, bool e) {
        return new DateTimeValue2(Asn1Integer.axft(c, e));
    }

    public static DateTimeValue2 FromReaderLenient(CellRangeExpression c, bool e) {
        return new DateTimeValue2(Asn1Integer.axfu(c, e));
    }

    public Asn1Integer GetUnderlying() {
        return value;
    }

    public DateTime ToDateTime() {
        DateTime result;
        if (this.TryGetDateTime(out result)) {
            return result;
        }

        throw new ArithmeticException(StringTable.xjd(-301986208));
    }

    public bool TryGetDateTime(out DateTime result) {

        long seconds;
        // 9223372036854775 is long.MaxValue / 1000, the largest second count whose product with
        // 1000 still fits in a long. A larger count, or an integer that axfu cannot read as a
        // long, gives false.
        if (this.value.axfu(out seconds) == false || seconds > 9223372036854775L) {
            result = default(DateTime);

            return false;
        }

        result = UnixTime.UnixMilliseconds(seconds * 1000L);

        return true;
    }

    public override BinaryObject Open() {
        return this.value;
    }
}
