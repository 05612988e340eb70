/*
 * Wraps a TimeSpan in a value type that forwards component and total getters, arithmetic,
 * comparisons, equality, hashing and text to the wrapped span. A default instance holds zero ticks
 * and equals Zero.
 */
using System;

internal struct TimeSpanValue : IComparable, IComparable<TimeSpan>, IEquatable<TimeSpan>
{
    private TimeSpan span;


    public static readonly TimeSpanValue Zero = new TimeSpanValue(0L);

    public TimeSpanValue(long ticks)
    {
        span = new TimeSpan(ticks);
    }

    public TimeSpanValue(TimeSpan timeSpan)
    {
        span = timeSpan;
    }

    internal long GetTicks()
    {
        return span.Ticks;
    }

    /// <summary>
    /// These return parts, not totals. For FromSeconds(90061), Days, Hours, Minutes and Seconds are
    /// each 1, while GetTotalHours gives about 25.017. A negative span gives negative parts.
    /// </summary>
    internal int GetDays()
    {
        return span.Days;
    }

    internal int GetHours()
    {
        return span.Hours;
    }

    internal int GetMilliseconds()
    {
        return span.Milliseconds;
    }

    internal int GetMinutes()
    {
        return span.Minutes;
    }

    internal int GetSeconds()
    {
        return span.Seconds;
    }

    internal double GetTotalDays()
    {
        return span.TotalDays;
    }

    internal double GetTotalHours()
    {
        return span.TotalHours;
    }

    internal double GetTotalMilliseconds()
    {
        return span.TotalMilliseconds;
    }

    internal double GetTotalMinutes()
    {
        return span.TotalMinutes;
    }

    internal double GetTotalSeconds()
    {
        return span.TotalSeconds;
    }

    /// <summary>
    /// TimeSpan.FromSeconds throws OverflowException for out-of-range or infinite values and
    /// ArgumentException for NaN.
    /// </summary>
    public static TimeSpanValue FromSeconds(double value)
    {
        double timeSpanValue = value;
        TimeSpanValue result = new TimeSpanValue(TimeSpan.FromSeconds(timeSpanValue));
        return result;
    }

    /// <summary>
    /// Subtract and Add throw OverflowException when the result leaves the TimeSpan range.
    /// </summary>
    public static TimeSpanValue operator -(TimeSpanValue time1, TimeSpanValue time2)
    {
        TimeSpanValue other = time2;
        TimeSpanValue result = new TimeSpanValue(time1.span.Subtract(other.span));
        return result;
    }

    public static TimeSpanValue operator +(TimeSpanValue time1, TimeSpanValue time2)
    {
        TimeSpanValue other = time2;
        TimeSpanValue result = new TimeSpanValue(time1.span.Add(other.span));
        return result;
    }

    public static bool operator ==(TimeSpanValue time1, TimeSpanValue time2)
    {
        return time1.span == time2.span;
    }

    public static bool operator !=(TimeSpanValue time1, TimeSpanValue time2)
    {
        return time1.span != time2.span;
    }

    public static bool operator <(TimeSpanValue time1, TimeSpanValue time2)
    {
        return time1.span < time2.span;
    }

    public static bool operator <=(TimeSpanValue time1, TimeSpanValue time2)
    {
        return time1.span <= time2.span;
    }

    public static bool operator >(TimeSpanValue time1, TimeSpanValue time2)
    {
        return time1.span > time2.span;
    }

    public static bool operator >=(TimeSpanValue time1, TimeSpanValue time2)
    {
        return time1.span >= time2.span;
    }

    /// <summary>
    /// A boxed TimeSpanValue compares by its span. Any other object goes to
    /// TimeSpan.CompareTo(object), which ranks null below every value and throws ArgumentException
    /// for types other than TimeSpan.
    /// </summary>
    public int CompareTo(object value)
    {
        if (value is TimeSpanValue)
        {
            return span.CompareTo(((TimeSpanValue)value).span);
        }
        return span.CompareTo(value);
    }

    public int CompareTo(TimeSpan value)
    {
        return span.CompareTo(value);
    }

    public bool IsEqualTo(TimeSpanValue other)
    {
        return span.Equals(other.span);
    }

    /// <summary>
    /// Only a boxed TimeSpanValue can be equal here. A boxed TimeSpan with the same ticks returns
    /// false, even though Equals(TimeSpan) would return true.
    /// </summary>
    public override bool Equals(object value)
    {
        if (value == null)
        {
            return false;
        }
        if (value is TimeSpanValue)
        {
            TimeSpanValue time = (TimeSpanValue)value;
            return IsEqualTo(time);
        }
        return false;
    }

    public bool Equals(TimeSpan value)
    {
        return span.Equals(value);
    }

    public override int GetHashCode()
    {
        return span.GetHashCode();
    }

    /// <summary>
    /// Uses TimeSpan's constant format, so 90061 seconds prints as 1.01:01:01.
    /// </summary>
    public override string ToString()
    {
        string result = span.ToString();
        return result;
    }
}
