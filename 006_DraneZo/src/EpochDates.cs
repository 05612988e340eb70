/*
 * Provides a callable date object with Parse, Utc and Now callbacks. It also converts .NET
 * DateTime and DateTimeOffset values into Timestamp2 millisecond counts measured from Epoch in
 * UTC. The constructor creates a teg wrapper tied to this instance and publishes it through esxm.
 * The same wrapper later adjusts unspecified-kind times and handles ReportError. Parsing and the
 * current time both come from an ITimeZoneSource that is taken from the context once, at
 * construction.
 */
using System;

internal sealed partial class EpochDates : FunctionBase2
{
    private static readonly DateTime Epoch;
    private static readonly InternedText FunctionName;
    private readonly ITimeZoneSource timeSource;
    private teg calendarWrapper;

    internal EpochDates(Context6 context, ContextState state, FunctionPrototype functionPrototype, ObjectPrototype objectPrototype) : base(context, state, EpochDates.FunctionName)
    {
        this.fkmh = functionPrototype;
        // The wrapper must be created before esxm is set, because esxm reads it through
        // GetCalendarWrapper; swapping the two steps would store null there. esxn holds the number
        // 7.
        this.SetCalendarWrapper(new teg(context, this, objectPrototype));
        this.esxn = new ValueDescriptor((ScriptValue2)7, BindingFlags2.Configurable);
        this.esxm = new ValueDescriptor((ScriptValue2)this.GetCalendarWrapper(), BindingFlags2.AllForbidden);
        this.timeSource = context.fiuj().dots();
    }

    static EpochDates()
    {
        EpochDates.Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        EpochDates.FunctionName = new InternedText(StringDecoder2.GetString(1580676530));
    }

    internal teg GetCalendarWrapper()
    {
        return this.calendarWrapper;
    }

    private void SetCalendarWrapper(teg value)
    {
        this.calendarWrapper = value;
    }

    protected override void RegisterTimeFunctions()
    {
        ArgumentList properties = new ArgumentList(3, false);
        // The declared lengths are 1 for Parse, 7 for Utc (matching its seven positional
        // arguments) and 0 for Now.
        properties[(CachedString)StringDecoder2.GetString(1580888909)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(this.fkmm(), StringDecoder2.GetString(1580888909), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.Parse), 1, BindingFlags2.Configurable), BindingFlags2.Configurable | BindingFlags2.Writable);
        properties[(CachedString)StringDecoder2.GetString(1580888915)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(this.fkmm(), StringDecoder2.GetString(1580888915), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(EpochDates.Utc), 7, BindingFlags2.Configurable), BindingFlags2.Configurable | BindingFlags2.Writable);
        properties[(CachedString)StringDecoder2.GetString(1579483587)] = new ValueDescriptor((ScriptValue2)new CallbackFunction(this.fkmm(), StringDecoder2.GetString(1579483587), new Func<ScriptValue2, ScriptValue2[], ScriptValue2>(this.Now), 0, BindingFlags2.Configurable), BindingFlags2.Configurable | BindingFlags2.Writable);
        this.fkmv(properties);
    }

    private ScriptValue2 Parse(ScriptValue2 thisObject, ScriptValue2[] args)
    {
        string text = Checks.gapq(MfnArrayExtensions.ElementAt(args, 0));
        return this.ParseTimestamp(text).ToTimeSpan();
    }

    /// <summary>
    /// Text that the time source cannot parse yields Timestamp2.cdic instead of an exception; a
    /// parsed tick count is cast straight to Timestamp2.
    /// </summary>
    private Timestamp2 ParseTimestamp(string text)
    {
        if (this.timeSource.TryParse(text, out long ticks))
        {
            return (Timestamp2)ticks;
        }
        return Timestamp2.cdic;
    }

    private static ScriptValue2 Utc(ScriptValue2 thisObject, ScriptValue2[] args)
    {
        double year = Checks.gaop(MfnArrayExtensions.ElementAt(args, 0));
        // Only the year is required: month, hours, minutes, seconds and milliseconds default to 0,
        // and day defaults to 1. The month stays zero-based, as in ToInternalValue, which passes
        // DateTime.Month - 1 to the same ffnt.
        double month = Checks.gaop(MfnArrayExtensions.ElementAtOrDefault(args, 1, (ScriptValue2)CachedNumber.Zero));
        double day = Checks.gaop(MfnArrayExtensions.ElementAtOrDefault(args, 2, (ScriptValue2)CachedNumber.One));
        double hours = Checks.gaop(MfnArrayExtensions.ElementAtOrDefault(args, 3, (ScriptValue2)CachedNumber.Zero));
        double minutes = Checks.gaop(MfnArrayExtensions.ElementAtOrDefault(args, 4, (ScriptValue2)CachedNumber.Zero));
        double seconds = Checks.gaop(MfnArrayExtensions.ElementAtOrDefault(args, 5, (ScriptValue2)CachedNumber.Zero));
        double milliseconds = Checks.gaop(MfnArrayExtensions.ElementAtOrDefault(args, 6, (ScriptValue2)CachedNumber.Zero));
        double integerYear = Checks.gaov(year);
        // The year is remapped only when it is not NaN and Checks.gaov gives a value in 0..99. A
        // result of 99 makes the year 1999, while 100 leaves the year as given.
        if (!double.IsNaN(year) && 0.0 <= integerYear && integerYear <= 99.0)
        {
            year = integerYear + 1900.0;
        }
        return teg.ffnu(teg.ffnt(year, month, day), teg.ffns(hours, minutes, seconds, milliseconds)).Validate().ToTimeSpan();
    }

    private ScriptValue2 Now(ScriptValue2 thisObject, ScriptValue2[] args)
    {
        // Milliseconds since Epoch, taken from the time source's current UTC time; the cast to
        // long drops any fraction, so 1500.7 becomes 1500.
        return (ScriptValue2)(long)(this.timeSource.GetUtcNow().DateTime - EpochDates.Epoch).TotalMilliseconds;
    }

    public override ScriptValue2 ReportError(ScriptValue2 thisObject, ScriptValue2[] args)
    {
        return this.GetCalendarWrapper().ffli(this.Evaluate(MfnArrayExtensions.chwy, thisObject), MfnArrayExtensions.chwy);
    }

    /// <summary>
    /// Both overloads end in ToInternalValue with negateYear false and then in the Timestamp2
    /// overload. The offset form first takes UtcDateTime, so the offset is already applied.
    /// </summary>
    public DateTimeValue ToDateValue(DateTimeOffset value)
    {
        return this.ToDateValue(value.UtcDateTime);
    }

    public DateTimeValue ToDateValue(DateTime value)
    {
        return this.ToDateValue(this.ToInternalValue(value, negateYear: false));
    }

    /// <summary>
    /// With negateYear false, counts whole milliseconds from Epoch, so a value one day after Epoch
    /// gives 86,400,000. With negateYear true, rebuilds the timestamp through teg from the negated
    /// year, the zero-based month and the time fields.
    /// </summary>
    internal Timestamp2 ToInternalValue(DateTime value, bool negateYear)
    {
        // DateTime.MinValue and DateTime.MaxValue map to Timestamp2.cdid and cdie before any
        // conversion, so they never go through ToUniversalTime or the subtraction.
        if (value == DateTime.MinValue)
        {
            return Timestamp2.cdid;
        }
        if (value == DateTime.MaxValue)
        {
            return Timestamp2.cdie;
        }
        // Kind is read before SpecifyKind replaces it. Local values are converted to UTC, while
        // Utc and Unspecified values keep their clock time and are only labelled UTC.
        bool isUnspecified = value.Kind == DateTimeKind.Unspecified;
        DateTime dateTime = ((value.Kind == DateTimeKind.Local) ? value.ToUniversalTime() : DateTime.SpecifyKind(value, DateTimeKind.Utc));
        Timestamp2 timestamp = ((!negateYear) ? ((Timestamp2)(long)(dateTime - EpochDates.Epoch).TotalMilliseconds) : teg.ffnu(teg.ffnt(-1 * dateTime.Year, dateTime.Month - 1, dateTime.Day), teg.ffns(dateTime.Hour, dateTime.Minute, dateTime.Second, dateTime.Millisecond)));
        // Only Unspecified inputs, already read as UTC above, are then passed through the
        // wrapper's ffnn.
        if (isUnspecified)
        {
            timestamp = this.GetCalendarWrapper().ffnn(timestamp);
        }
        return timestamp;
    }

    /// <summary>
    /// Each DateTimeValue factory builds from the context and the value. CreateFromDouble casts the
    /// double to Timestamp2 first, while CreateFromTicks passes the long straight to DateTimeValue.
    /// </summary>
    private static class Factories
    {
        public static DateTimeValue CreateFromValue(Context6 context, ContextState state, Timestamp2 value)
        {
            return new DateTimeValue(context, value);
        }

        public static DateTimeValue CreateFromTicks(Context6 context, ContextState state, long value)
        {
            return new DateTimeValue(context, value);
        }

        public static DateTimeValue CreateFromDouble(Context6 context, ContextState state, double value)
        {
            return new DateTimeValue(context, (Timestamp2)value);
        }

        public static ArrayObject GetCalendar(ServiceFactory4 factory)
        {
            return factory.GetShareService().GetCalendarWrapper();
        }
    }
}
