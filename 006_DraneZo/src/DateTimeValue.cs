/*
 * Wraps a script Date value as a Timestamp2 counted in milliseconds from the EpochDates.egse
 * epoch, and converts between it and a .NET DateTime. The public constructor converts the DateTime
 * through the context, then tags exact DateTime.MinValue or MaxValue inputs with a DateKind so
 * that ToDateTime can return those extremes unchanged. ToDateTime adds the stored count to the
 * epoch and converts to local time only when the host is configured for Local. Out-of-range values
 * go to a helper, and DateTime.MinValue is returned after it.
 */
using System;

/// <summary>
/// Internal wrapper class for holding a value of a Date type
/// </summary>
internal sealed class DateTimeValue : ArrayObject
{
    /// <summary>
    /// Milliseconds from the epoch to DateTime.MaxValue, computed once in the static constructor.
    /// </summary>
    internal static readonly long MaxMilliseconds;
    /// <summary>
    /// Negated distance from DateTime.MinValue to the epoch, so this is negative whenever the epoch
    /// is later than MinValue.
    /// </summary>
    internal static readonly long MinMilliseconds;
    internal Timestamp2 Value;

    public DateTimeValue(Context6 context, DateTime dateTime)
        : this(context, context.fiuc().dasf().gmag().egsp(dateTime, false))
    {
        if (dateTime == DateTime.MinValue)
        {
            // Tags the value instead of relying on its millisecond count, so ToDateTime returns
            // exactly DateTime.MinValue and not a value rebuilt from the epoch.
            Value = Timestamp2.Transform(Value, (value) =>
            {
                value.SetKind(DateKind.MinValue);
                return value;
            });
            // Returning here skips the MaxValue check, which cannot match once the input equals
            // MinValue.
            return;
        }
        if (dateTime == DateTime.MaxValue)
        {
            Value = Timestamp2.Transform(Value, (value) =>
            {
                value.SetKind(DateKind.MaxValue);
                return value;
            });
        }
    }

    internal DateTimeValue(Context6 context, Timestamp2 value)
        : base(context, ScriptValueType.Date, ValueKind4.Object | ValueKind4.PlainObject)
    {
        fkmh = context.fiuc().dasf().gmag().egsi();
        // The passed timestamp is stored only after Validate, so the public constructor's kind
        // tagging works on the validated value.
        Value = value.Validate();
    }

    static DateTimeValue()
    {
        MaxMilliseconds = (long)(DateTime.MaxValue - EpochDates.egse).TotalMilliseconds;
        MinMilliseconds = (long)-(EpochDates.egse - DateTime.MinValue).TotalMilliseconds;
    }

    /// <summary>
    /// Gets managed implementation of the value of a Date type
    /// </summary>
    public DateTime ToDateTime()
    {
        // Tagged extremes are checked before the range test, so they round-trip even if their
        // millisecond count falls outside IsInRange.
        if (Value.GetKind() == DateKind.MinValue)
        {
            return DateTime.MinValue;
        }
        if (Value.GetKind() == DateKind.MaxValue)
        {
            return DateTime.MaxValue;
        }
        if (Value.IsInRange())
        {
            DateTime dt = EpochDates.egse;
            // GetTicks is used as a millisecond count here; for example, 86400000 gives the epoch
            // plus one day.
            DateTime result = dt.AddMilliseconds(Value.GetTicks());

            // When the configured kind is not Local, the result stays as AddMilliseconds produced
            // it, keeping the epoch value's kind.
            if (AppHost.fiuj().dotg().dowm() == DateTimeKind.Local)
            {
                result = TimeZoneInfo.ConvertTimeFromUtc(result, AppHost.fiuj().dots().__n7f7667cb7f52a3df4bd2c492());
                result = DateTime.SpecifyKind(result, DateTimeKind.Local);
            }
            return result;
        }
        // The MinValue return after the helper call only satisfies the compiler's need for a
        // return on this path.
        ThrowHelper2.ThrowNotAvailable(AppHost.fiuc(), null);
        return DateTime.MinValue;
    }

    internal double ToMilliseconds()
    {
        // Non-finite timestamps report NaN; finite ones return the same millisecond count that
        // ToDateTime adds to the epoch.
        return !Value.IsFinite() ? double.NaN : Value.GetTicks();
    }

    internal bool IsDateTime()
    {
        return Value.IsInRange();
    }

    public override string ToString()
    {
        // NaN and infinite dates get fixed decoded strings; only other values go through the
        // general formatter.
        if (Value.IsNaN())
        {
            return StringDecoder2.GetString(1580384108);
        }
        else if (Value.IsInfinity())
        {
            return StringDecoder2.GetString(1581152204);
        }
        return Checks.gapq((ScriptValue2)this);
    }
}
