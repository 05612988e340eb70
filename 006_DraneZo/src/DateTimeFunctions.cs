/*
 * Provides the script-facing date object: it holds shared parsing formats, registers three native
 * functions (the parse, UTC and now entries) and builds date values. Text, component numbers and
 * .NET DateTime or DateTimeOffset values all become a count of milliseconds since the Unix epoch.
 * That count is floored and passed through ClipTime before it is stored in a JsDate. A CalcEngine
 * created in the constructor is shared by Evaluate, by the date values it creates and by
 * local-time adjustment, so it must exist before anything else reads GetEngine.
 */
using System;

internal sealed partial class DateTimeFunctions : FunctionBase, IPathCombiner
{
    // --- Field Declarations ---

    internal static readonly System.DateTime UnixEpoch;

    /// <summary>
    /// Formats tried first by Parse; a match is read as UTC because of AssumeUniversal.
    /// </summary>
    private static readonly string[] universalFormats;

    /// <summary>
    /// Formats tried second by Parse, without assuming a zone, so text without an offset keeps
    /// Unspecified kind.
    /// </summary>
    private static readonly string[] localFormats;

    private static readonly StringValue functionName;

    private readonly CalcEngine engine;

    // --- Method Implementations ---

    internal DateTimeFunctions
    (
        EvaluationContext2 context,
        CellReference cell,
        ExpressionFunctionLibrary library,
        ObjectPrototype prototype)
    : base(context, cell, functionName)
    {
        doqz = library;
        // The engine must be assigned here, before the next two lines, because dgxc wraps the
        // value returned by GetEngine.
        engine = new CalcEngine(context, cell, this, prototype);
        dgxd = new ValueWrapper2((ScriptValue)7, (ValueKind2)16);
        dgxc = new ValueWrapper2((ScriptValue)GetEngine(), (ValueKind2)42);
    }

    static DateTimeFunctions()
    {
        // Static initialisation runs once per process, so the format arrays and the function name
        // are shared by every instance.
        UnixEpoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        string[] universal =
        [
            StringTable2.GetString2(2121929182),
            StringTable2.GetString2(2121929167),
            StringTable2.GetString2(2121757743)
        ];
        string[] local =
        [
            StringTable2.GetString2(2121928888),
            StringTable2.GetString2(2122025255),
            StringTable2.GetString2(2121105564),
            StringTable2.GetString2(2121105651),
            StringTable2.GetString2(2121105625),
            StringTable2.GetString2(2121105615),
            StringTable2.GetString2(2121106213),
            StringTable2.GetString2(2121106207),
            StringTable2.GetString2(2121106297),
            StringTable2.GetString2(2121106287),
            StringTable2.GetString2(2121106245),
            StringTable2.GetString2(2121106361),
            StringTable2.GetString2(2121106349),
            StringTable2.GetString2(2121106311),
            StringTable2.GetString2(2121106401),
            StringTable2.GetString2(2121106391),
            StringTable2.GetString2(2121106381),
            StringTable2.GetString2(2121105953),
            StringTable2.GetString2(2121105941),
            StringTable2.GetString2(2121105925),
            StringTable2.GetString2(2121106037),
            StringTable2.GetString2(2121106019),
            StringTable2.GetString2(2121106001),
            StringTable2.GetString2(2121106013),
            StringTable2.GetString2(2121106098),
            StringTable2.GetString2(2121106083),
            StringTable2.GetString2(2121106065)
        ];
        universalFormats = universal;
        localFormats = local;
        functionName = new StringValue(StringTable2.GetString2(2122271221));
    }

    public CalcEngine GetEngine()
    {
        return this.engine;
    }

    /// <summary>
    /// Builds the function table this object exposes. The counts 1, 7 and 0 given to each
    /// NativeFunction match how many arguments Parse, Utc and Now read; the result is handed over
    /// through dork.
    /// </summary>
    protected override void RegisterFunctions()
    {
        FunctionTable functions = new FunctionTable(3, false);
        SymbolKey parseKey = (SymbolKey)StringTable2.GetString2(2121422674);
        functions[parseKey] = new ValueWrapper2(
            (ScriptValue)new NativeFunction(
                this.dorc(),
                StringTable2.GetString2(2121422674),
                new Func<ScriptValue, ScriptValue[], ScriptValue>(this.Parse),
                1,
                (ValueKind2)16),
            (ValueKind2)20);
        SymbolKey utcKey = (SymbolKey)StringTable2.GetString2(2121422768);
        functions[utcKey] = new ValueWrapper2(
            (ScriptValue)new NativeFunction(
                this.dorc(),
                StringTable2.GetString2(2121422768),
                new Func<ScriptValue, ScriptValue[], ScriptValue>(Utc),
                7,
                (ValueKind2)16),
            (ValueKind2)20);
        SymbolKey nowKey = (SymbolKey)StringTable2.GetString2(2121106076);
        functions[nowKey] = new ValueWrapper2(
            (ScriptValue)new NativeFunction(
                this.dorc(),
                StringTable2.GetString2(2121106076),
                new Func<ScriptValue, ScriptValue[], ScriptValue>(Now),
                0,
                (ValueKind2)16),
            (ValueKind2)20);
        this.dork(functions);
    }

    /// <summary>
    /// Parses date text into a millisecond value, or returns NumberValue.chen when no strategy
    /// succeeds.
    /// </summary>
    private ScriptValue Parse
    (
        ScriptValue thisValue,
        ScriptValue[] args)
    {
        string text = ValueConverter.crgc(ValueArrayExtensions.GetOrDefault(args, 0));
        // A recognised leading prefix is removed (one character) and remembered, because it
        // selects the tick-based path in ToTimeValue.
        bool hasPrefix = text.StartsWith(StringTable2.GetString2(2122315585));
        if (hasPrefix)
        {
            text = text.Substring(1);
        }

        // Everything from the first '(' onward is dropped before parsing, so a trailing
        // parenthesised comment never reaches the parsers.
        int parenthesisIndex = text.IndexOf('(');
        if (parenthesisIndex != -1)
        {
            text = text.Substring(0, parenthesisIndex);
        }

        text = text.Trim();
        // Four attempts run in order and stop at the first success: universal formats, then local
        // formats, then the culture returned by dorc().fvoa().gjpl(), then the invariant culture.
        // Each attempt uses AdjustToUniversal, so zoned input comes back converted to UTC.
        if (!System.DateTime.TryParseExact(
            text,
            universalFormats,
            (System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture,
            System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal,
            out System.DateTime date) &&
            !System.DateTime.TryParseExact(
                text,
                localFormats,
                (System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.AdjustToUniversal,
                out date) &&
            !System.DateTime.TryParse(
                text,
                (System.IFormatProvider)this.dorc().fvoa().gjpl(),
                System.Globalization.DateTimeStyles.AdjustToUniversal,
                out date) &&
            !System.DateTime.TryParse(
                text,
                (System.IFormatProvider)System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.AdjustToUniversal,
                out date))
        {
            return NumberValue.chen;
        }

        return this.ToTimeValue(date, hasPrefix);
    }

    /// <summary>
    /// Builds a time value from up to seven numeric parts; missing parts take NumberValue.chet,
    /// except the day, which takes NumberValue.cheu.
    /// </summary>
    private static ScriptValue Utc
    (
        ScriptValue thisValue,
        ScriptValue[] args)
    {
        double year = ValueConverter.crff(ValueArrayExtensions.GetOrDefault(args, 0));
        double month = ValueConverter.crff(ValueArrayExtensions.GetOrDefault(args, 1, NumberValue.chet));
        double day = ValueConverter.crff(ValueArrayExtensions.GetOrDefault(args, 2, NumberValue.cheu));
        double hours = ValueConverter.crff(ValueArrayExtensions.GetOrDefault(args, 3, NumberValue.chet));
        double minutes = ValueConverter.crff(ValueArrayExtensions.GetOrDefault(args, 4, NumberValue.chet));
        double seconds = ValueConverter.crff(ValueArrayExtensions.GetOrDefault(args, 5, NumberValue.chet));
        double milliseconds = ValueConverter.crff(ValueArrayExtensions.GetOrDefault(args, 6, NumberValue.chet));
        double integerYear = ValueConverter.crfj(year);
        // Two-digit years are moved into the twentieth century: if crfj turns 95 into 95, the year
        // becomes 1995. A NaN year is left as NaN.
        if (!double.IsNaN(year) && integerYear is >= 0.0 and <= 99.0)
        {
            year = integerYear + 1900.0;
        }

        return ClipTime(CalcEngine.crca(CalcEngine.crbz(year, month, day), CalcEngine.crby(hours, minutes, seconds, milliseconds)));
    }

    private static ScriptValue Now
    (
        ScriptValue thisValue,
        ScriptValue[] args)
    {
        // The current UTC time as whole milliseconds since the epoch, floored so that fractional
        // ticks are dropped.
        return System.Math.Floor((System.DateTime.UtcNow - DateTimeFunctions.UnixEpoch).TotalMilliseconds);
    }

    /// <summary>
    /// A plain call constructs a date with no arguments and passes that object to the engine's cqzn
    /// with no arguments; whatever cqzn returns is the result.
    /// </summary>
    public override ScriptValue Evaluate(
        ScriptValue thisValue,
        ScriptValue[] args)
    {
        CalcEngine calcEngine = this.GetEngine();
        return calcEngine.cqzn(this.Construct(ValueArrayExtensions.EmptyValues, thisValue), ValueArrayExtensions.EmptyValues);
    }

    /// <summary>
    /// The construct path forwards the caller's arguments and newTarget unchanged to Construct.
    /// </summary>
    ResultValue2 IPathCombiner.Combine(
        ScriptValue[] args,
        ScriptValue newTarget)
    {
        return this.Construct(args, newTarget);
    }

    /// <summary>
    /// The offset is removed first by taking UtcDateTime, so the value then has UTC kind and is
    /// never shifted again for the local zone.
    /// </summary>
    public JsDate ToValueFromOffset(System.DateTimeOffset value)
    {
        return ToValueFromDateTime(value.UtcDateTime);
    }

    public JsDate ToValueFromDateTime(System.DateTime value)
    {
        return ToValueFromSerial(ToTimeValue(value, prefixed: false));
    }

    public JsDate ToValueFromSerial(double value)
    {
        JsDate obj = new(dora, ClipTime(value))
        {
            doqz = GetEngine()
        };
        return obj;
    }

    /// <summary>
    /// Returns NaN for NaN, infinity or any magnitude above 8.64E+15 ms, which is 100,000,000 days
    /// of 86,400,000 ms. Otherwise it returns crfj of the value.
    /// </summary>
    private static double ClipTime(double value)
    {
        if (double.IsInfinity(value) || double.IsNaN(value))
        {
            return double.NaN;
        }

        if (System.Math.Abs(value) > 8.64E+15)
        {
            return double.NaN;
        }

        return ValueConverter.crfj(value);
    }

    private double ToTimeValue(
        System.DateTime value,
        bool prefixed)
    {
        // Only Local kind is converted to UTC. Unspecified and Utc are relabelled as UTC without
        // changing the clock reading; Unspecified is corrected later through the engine.
        System.DateTime dateTime = ((value.Kind != System.DateTimeKind.Local) ? System.DateTime.SpecifyKind(value, System.DateTimeKind.Utc) : value.ToUniversalTime());
        double milliseconds;
        System.TimeSpan timeSpan;
        if (!prefixed)
        {
            timeSpan = dateTime - DateTimeFunctions.UnixEpoch;
            milliseconds = timeSpan.TotalMilliseconds;
        }
        else
        {
            // Prefixed input is measured from DateTime.MinValue in ticks. In exact arithmetic it
            // is the epoch's offset from MinValue minus the value's, negated, which equals the
            // value minus the epoch, worked out as doubles.
            timeSpan = DateTimeFunctions.UnixEpoch - System.DateTime.MinValue;
            TimeSpan epochOffset = timeSpan;
            timeSpan = System.TimeSpan.FromTicks(dateTime.Ticks);
            milliseconds = epochOffset.TotalMilliseconds - timeSpan.TotalMilliseconds;
            milliseconds *= -1.0;
        }

        // Unspecified kind means no zone was known, so the engine's crbt adjusts the milliseconds
        // before flooring.
        if (value.Kind == System.DateTimeKind.Unspecified)
        {
            milliseconds = this.GetEngine().crbt(milliseconds);
        }

        return System.Math.Floor(milliseconds);
    }
}
