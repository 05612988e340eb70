/*
 * Represents a time value as a whole number of milliseconds plus TimeFlags that mark NaN, infinity
 * or the range ends. Values come in through the constructor or the implicit conversions from long
 * and double. Arithmetic passes NaN through. Clamp and ToTimeSpan reject anything non-finite or
 * beyond ±8,640,000,000,000,000 ms, and ToDateTime offsets DateTimeConstants.ejaf.
 */
using System.Runtime.InteropServices;
using System;

[StructLayout(LayoutKind.Auto)]
internal struct JsTime
{
    /// <summary>
    /// NaN stores zero milliseconds, so only its flag sets it apart; test with IsNaN rather than
    /// comparing milliseconds.
    /// </summary>
    public static readonly JsTime NaN = new JsTime(0L, TimeFlags.NaN);
    public static readonly JsTime MinValue = new JsTime(TimeConstants.dyev, TimeFlags.Minimum);
    public static readonly JsTime MaxValue = new JsTime(TimeConstants.dyeu, TimeFlags.Maximum);
    private long milliseconds;
    private TimeFlags flags;

    public JsTime(long a, TimeFlags b)
    {
        // Assigning default first gives both fields a value before the setters, which are instance
        // methods, run inside the struct constructor.
        this = default(JsTime);
        SetMilliseconds(a);
        SetFlags(b);
    }

    /// <summary>
    /// Hands b a fresh copy built from a's milliseconds and flags, and returns whatever b produces.
    /// </summary>
    public static JsTime Transform(JsTime a, Func<JsTime, JsTime> b)
    {
        JsTime a2 = new JsTime(a.GetMilliseconds(), a.GetFlags());
        return b(a2);
    }

    internal bool IsInRange()
    {
        // Non-finite values are never in range even though they store zero; finite ones must lie
        // within dyev..dyeu inclusive.
        if (IsFinite())
        {
            if (GetMilliseconds() > TimeConstants.dyeu)
            {
                return false;
            }

            return GetMilliseconds() >= TimeConstants.dyev;
        }

        return false;
    }

    internal bool IsNaN()
    {
        return (GetFlags() & TimeFlags.NaN) != 0;
    }

    internal bool IsInfinity()
    {
        return (GetFlags() & TimeFlags.Infinity) != 0;
    }

    internal bool IsFinite()
    {
        // Only NaN and Infinity make a value non-finite; Minimum and Maximum do not.
        return (GetFlags() & (TimeFlags.NaN | TimeFlags.Infinity)) == 0;
    }

    internal long GetMilliseconds()
    {
        return milliseconds;
    }

    private void SetMilliseconds(long a)
    {
        milliseconds = a;
    }

    internal TimeFlags GetFlags()
    {
        return flags;
    }

    internal void SetFlags(TimeFlags a)
    {
        flags = a;
    }

    public DateTime ToDateTime()
    {
        // Flags are ignored, so NaN or Infinity (zero milliseconds) yield ejaf itself;
        // AddMilliseconds throws ArgumentOutOfRangeException when the result leaves the DateTime
        // range.
        return DateTimeConstants.ejaf.AddMilliseconds(GetMilliseconds());
    }

    public static implicit operator JsTime(long a)
    {
        return new JsTime(a, TimeFlags.None);
    }

    public static implicit operator JsTime(double a)
    {
        // Both infinities map to the same Infinity flag with zero milliseconds, so the sign is not
        // kept.
        if (double.IsInfinity(a))
        {
            return new JsTime(0L, TimeFlags.Infinity);
        }

        if (double.IsNaN(a))
        {
            return new JsTime(0L, TimeFlags.NaN);
        }

        // The cast truncates toward zero: 1.9 becomes 1 and -1.9 becomes -1.
        return new JsTime((long)a, TimeFlags.None);
    }

    public static JsTime operator +(JsTime a, JsTime b)
    {
        // Only NaN propagates; otherwise the result always has TimeFlags.None, so an Infinity,
        // Minimum or Maximum operand adds just its stored milliseconds.
        if (a.IsNaN() || b.IsNaN())
        {
            return NaN;
        }

        return new JsTime(a.GetMilliseconds() + b.GetMilliseconds(), TimeFlags.None);
    }

    public static JsTime operator -(JsTime a, JsTime b)
    {
        return a + -b;
    }

    public static JsTime operator +(JsTime a)
    {
        return a;
    }

    public static JsTime operator -(JsTime a)
    {
        // Negation flips the milliseconds and keeps every flag: 500 becomes -500, and NaN stays
        // NaN.
        return Transform(a, (JsTime r) => new JsTime(-r.GetMilliseconds(), r.GetFlags()));
    }

    internal JsTime Clamp()
    {
        if ((GetFlags() & (TimeFlags.NaN | TimeFlags.Infinity)) != 0)
        {
            return NaN;
        }

        // Values exactly on ±8,640,000,000,000,000 ms (100,000,000 days) pass. An in-range value
        // comes back with its flags unchanged.
        if (((GetMilliseconds() < -8640000000000000L) || (GetMilliseconds() > 8640000000000000L)))
        {
            return NaN;
        }

        return this;
    }

    internal DoubleNumber ToTimeSpan()
    {
        // Same tests as Clamp, but failure yields DoubleNumber.ggan and success the milliseconds
        // as a DoubleNumber.
        if (!IsFinite() || GetMilliseconds() < -8640000000000000L || GetMilliseconds() > 8640000000000000L)
        {
            return DoubleNumber.ggan;
        }

        return DoubleNumber.Create(GetMilliseconds());
    }

    public void Deconstruct(out long a, out TimeFlags b)
    {
        a = GetMilliseconds();
        b = GetFlags();
    }
}
