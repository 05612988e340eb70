/*
 * Turns millisecond timestamps into text according to a map of formatting options. The constructor
 * wires the object to the given prototypes and an OptionsBinding. InitializeOptions copies
 * requested options into a map under its own keys, and ResolvedOptions reads that map back out.
 * FormatValue turns a timestamp into a UTC DateTime and hands it to FormatDate. FormatDate picks a
 * culture, tries two fixed patterns, and otherwise builds a .NET format pattern from separate date
 * and time pieces, ordered by the culture's short date pattern.
 */
using System;

internal sealed class FieldScriptFunctions : FunctionBase2 {
    /// <summary>
    /// Built once by the static constructor and passed to every instance's base constructor.
    /// </summary>
    private static readonly InternedText functionName;
    private OptionsBinding options;

    /// <summary>
    /// SetOptions must run before esxm is assigned, because GetContext returns the options field
    /// and would otherwise hand a null to the descriptor.
    /// </summary>
    public FieldScriptFunctions(Context6 context, ContextState state, FunctionPrototype functionPrototype, ObjectPrototype objectPrototype) : base(context, state, functionName) {
        fkmh = functionPrototype;
        SetOptions(new OptionsBinding(context, state, this, objectPrototype));
        esxn = new ValueDescriptor((ScriptValue2)CachedNumber.Zero, BindingFlags2.Configurable);
        esxm = new ValueDescriptor((ScriptValue2)GetContext(), BindingFlags2.Permanent);
    }

    static FieldScriptFunctions() {
        functionName = new InternedText(StringDecoder2.DecodeString(1579485395));
    }

    internal OptionsBinding GetContext() {
        return options;
    }

    private void SetOptions(OptionsBinding value) {
        options = value;
    }

    public override ScriptValue2 ReportError(ScriptValue2 thisValue, ScriptValue2[] arguments) {
        // thisValue is not used; only the arguments and ScriptValue2.dpwy reach Evaluate.
        return Evaluate(arguments, ScriptValue2.dpwy);
    }

    private ScriptValue2 FormatValue(ScriptValue2 thisValue, ScriptValue2[] arguments) {
        // No argument, or a first argument that BigNumberHelper.ewzz accepts, yields an empty
        // string rather than an error.
        if (arguments == null || arguments.Length == 0 || BigNumberHelper.ewzz(arguments[0])) return InternedText.FromString(string.Empty);
        double milliseconds = BigNumberHelper.exav(arguments[0]);
        // Non-finite numbers are echoed as the argument's own text, because no DateTimeOffset
        // exists for them.
        if (double.IsNaN(milliseconds) || double.IsInfinity(milliseconds)) return InternedText.FromString(arguments[0].ToString());
        System.DateTimeOffset offset;
        try {
            // The cast truncates toward zero, so 1.9 ms becomes 1 ms, and 86400000 gives
            // 1970-01-02T00:00:00Z.
            offset = System.DateTimeOffset.FromUnixTimeMilliseconds((long)milliseconds);
        } catch (System.ArgumentOutOfRangeException) {
            // Instants outside the range .NET can represent are echoed back as the argument's own text.
            return InternedText.FromString(arguments[0].ToString());
        }
        // Formatting starts from the UTC clock time; no time zone option is applied in this
        // method.
        System.DateTime date = offset.UtcDateTime;
        // The options come from thisValue, not from the arguments.
        ArrayObject formatOptions = BigNumberHelper.exar(thisValue);
        return InternedText.FromString(FormatDate(date, formatOptions));
    }

    private ScriptValue2 ResolvedOptions(ScriptValue2 thisValue, ScriptValue2[] arguments) {
        ArrayObject source = BigNumberHelper.exar(thisValue);
        // Builds a fresh map. The locale and one other stored entry are copied under new keys, two
        // entries get fixed text, and up to seven more are copied only when present.
        ScriptObjectMap result = new ScriptObjectMap(fkmi);
        // Reads the same locale key that InitializeOptions writes and GetCulture reads.
        result[(ScriptValue2)StringDecoder2.DecodeString(1580917577)] = source[(ScriptValue2)StringDecoder2.DecodeString(1579485316)];
        result[(ScriptValue2)StringDecoder2.DecodeString(1579485339)] = (ScriptValue2)StringDecoder2.DecodeString(1579485352);
        result[(ScriptValue2)StringDecoder2.DecodeString(1579485374)] = (ScriptValue2)StringDecoder2.DecodeString(1580480166);
        // The key read here is the one InitializeOptions first fills with a fixed default and may
        // then overwrite from the requested options.
        result[(ScriptValue2)StringDecoder2.DecodeString(1579486020)] = source[(ScriptValue2)StringDecoder2.DecodeString(1579486037)];
        CopyCapitalizedOption(source, result, StringDecoder2.DecodeString(1579486058));
        CopyCapitalizedOption(source, result, StringDecoder2.DecodeString(1580659044));
        CopyCapitalizedOption(source, result, StringDecoder2.DecodeString(1580360826));
        CopyCapitalizedOption(source, result, StringDecoder2.DecodeString(1579589547));
        CopyCapitalizedOption(source, result, StringDecoder2.DecodeString(1579486072));
        CopyCapitalizedOption(source, result, StringDecoder2.DecodeString(1580596609));
        CopyCapitalizedOption(source, result, StringDecoder2.DecodeString(1580596421));
        return result;
    }

    private static void CopyCapitalizedOption(ArrayObject source, ArrayObject target, string key) {
        // The key must be non-empty, since key[0] is read. The lookup uses the key with its first
        // letter upper-cased, so "foo" is looked up as "Foo", while the result is stored under the
        // key as given.
        char first = char.ToUpperInvariant(key[0]);
        string sourceKey = string.Concat(first.ToString(), key.Substring(1));
        ScriptValue2 value = source[(ScriptValue2)sourceKey];
        // Values for which ewzz or exam returns true are skipped, so the result has no entry at
        // all for them.
        if (!BigNumberHelper.ewzz(value)) {
            if (!BigNumberHelper.exam(value)) {
                target[(ScriptValue2)key] = value;
            }
        }
    }

    private void InitializeOptions(ScriptObjectMap target, ScriptValue2 locales, ScriptValue2 requested) {
        // When locales is accepted by ewzz, the locale falls back to a fixed name. Otherwise its
        // text is stored as is and is only checked later, by GetCulture.
        string locale = BigNumberHelper.ewzz(locales) ? StringDecoder2.DecodeString(1580696624) : locales.ToString();
        target[(ScriptValue2)StringDecoder2.DecodeString(1579485316)] = (ScriptValue2)locale;
        // This default is written before the early return, so every initialized map has it; the
        // last CopyOption below can replace it.
        target[(ScriptValue2)StringDecoder2.DecodeString(1579486037)] = (ScriptValue2)StringDecoder2.DecodeString(1580888915);
        // When exag rejects the requested value, only the locale and that default are set.
        if (!BigNumberHelper.exag(requested)) return;
        ArrayObject source = BigNumberHelper.exar(requested);
        // Unlike CopyCapitalizedOption, CopyOption takes the target map first and maps between two
        // different keys: the first key names the target entry and the second the entry read from
        // the requested options.
        CopyOption(target, source, StringDecoder2.DecodeString(1579485965), StringDecoder2.DecodeString(1579486058));
        CopyOption(target, source, StringDecoder2.DecodeString(1581209120), StringDecoder2.DecodeString(1580659044));
        CopyOption(target, source, StringDecoder2.DecodeString(1579485955), StringDecoder2.DecodeString(1580360826));
        CopyOption(target, source, StringDecoder2.DecodeString(1579485975), StringDecoder2.DecodeString(1579589547));
        CopyOption(target, source, StringDecoder2.DecodeString(1579485992), StringDecoder2.DecodeString(1579486072));
        CopyOption(target, source, StringDecoder2.DecodeString(1579486013), StringDecoder2.DecodeString(1580596609));
        CopyOption(target, source, StringDecoder2.DecodeString(1579486000), StringDecoder2.DecodeString(1580596421));
        CopyOption(target, source, StringDecoder2.DecodeString(1579486037), StringDecoder2.DecodeString(1579486020));
    }

    private static void CopyOption(ScriptObjectMap target, ArrayObject source, string targetKey, string sourceKey) {
        // Looks the key up with dpxl rather than the indexer. The same ewzz and exam filter as in
        // CopyCapitalizedOption decides whether anything is written.
        ScriptValue2 value = source.dpxl((ScriptValue2)sourceKey);
        if (!BigNumberHelper.ewzz(value)) {
            if (!BigNumberHelper.exam(value)) {
                target[(ScriptValue2)targetKey] = value;
            }
        }
    }

    private static System.Globalization.CultureInfo GetCulture(ArrayObject formatOptions) {
        ScriptValue2 locale = formatOptions[(ScriptValue2)StringDecoder2.DecodeString(1579485316)];
        // Missing or blank locales, and names that raise CultureNotFoundException, all give
        // InvariantCulture, so a bad locale name raises no error here.
        if (BigNumberHelper.ewzz(locale) || BigNumberHelper.exam(locale)) return System.Globalization.CultureInfo.InvariantCulture;
        string cultureName = locale.ToString();
        if (string.IsNullOrWhiteSpace(cultureName)) return System.Globalization.CultureInfo.InvariantCulture;
        try {
            return System.Globalization.CultureInfo.GetCultureInfo(cultureName);
        }
        catch (System.Globalization.CultureNotFoundException) {
            return System.Globalization.CultureInfo.InvariantCulture;
        }
    }

    private static string FormatDate(System.DateTime date, ArrayObject formatOptions) {
        System.Globalization.CultureInfo culture = GetCulture(formatOptions);
        // The checks run in a fixed order. First comes a month-only case, which uses the month
        // value also tested by IsDayWithLongMonth and applies only when neither the day nor the
        // year option is present. Then comes that day-and-month combination, and last a composed
        // pattern.
        if (OptionEquals(formatOptions, StringDecoder2.DecodeString(1579485955), StringDecoder2.DecodeString(1580922191))) {
            if (!HasOption(formatOptions, StringDecoder2.DecodeString(1581209120)) && !HasOption(formatOptions, StringDecoder2.DecodeString(1579485975))) {
                return date.ToString(StringDecoder2.DecodeString(1581206750), culture);
            }
        }
        if (IsDayWithLongMonth(formatOptions)) {
            return date.ToString(StringDecoder2.DecodeString(1579486151), culture);
        }
        string pattern = BuildPattern(formatOptions, culture);
        // When no option produced a pattern piece, the date is formatted with a fixed pattern and
        // InvariantCulture rather than the requested culture.
        if (string.IsNullOrEmpty(pattern)) {
            return date.ToString(StringDecoder2.DecodeString(1579486171), System.Globalization.CultureInfo.InvariantCulture);
        }
        string text = date.ToString(pattern, culture);
        // The marker that GetWeekdayPattern emits for its third weekday value is replaced after
        // formatting with the first letter of the culture's abbreviated day name.
        if (text.Contains(StringDecoder2.DecodeString(1579486179))) {
            text = text.Replace(StringDecoder2.DecodeString(1579486179), GetNarrowDayName(date, culture));
        }
        return text;
    }

    private static string BuildPattern(ArrayObject formatOptions, System.Globalization.CultureInfo culture) {
        string datePattern = BuildDatePattern(formatOptions, culture);
        string timePattern = BuildTimePattern(formatOptions, culture);
        // When both pieces exist, they are joined by the same separator BuildDatePattern puts
        // after the weekday. When only one exists, it is used alone. When neither exists, the
        // empty result makes FormatDate use its fallback.
        if (!string.IsNullOrEmpty(datePattern)) {
            if (!string.IsNullOrEmpty(timePattern)) {
                return string.Concat(datePattern, StringDecoder2.DecodeString(1580704150), timePattern);
            }
        }
        if (!string.IsNullOrEmpty(datePattern)) return datePattern;
        return timePattern;
    }

    private static string BuildDatePattern(ArrayObject formatOptions, System.Globalization.CultureInfo culture) {
        // The short date pattern decides only the order of day, month and year, while the widths
        // come from the options. en-US "M/d/yyyy" gives month, day, year; de-DE "dd.MM.yyyy" gives
        // day, month, year.
        string shortPattern = culture.DateTimeFormat.ShortDatePattern;
        System.Collections.Generic.Dictionary<char, string> parts = new System.Collections.Generic.Dictionary<char, string>();
        parts.Add('d', GetDayPattern(formatOptions));
        parts.Add('M', GetMonthPattern(formatOptions));
        parts.Add('y', GetYearPattern(formatOptions));
        string pattern = ArrangeDateParts(shortPattern, parts, culture);
        string weekday = GetWeekdayPattern(formatOptions);
        if (!string.IsNullOrEmpty(weekday)) {
            // A weekday piece is placed before the date parts, or stands alone when no date part
            // is set.
            pattern = string.IsNullOrEmpty(pattern) ? weekday : string.Concat(weekday, StringDecoder2.DecodeString(1580704150), pattern);
        }
        return pattern;
    }

    private static string ArrangeDateParts(string shortPattern, System.Collections.Generic.IDictionary<char, string> parts, System.Globalization.CultureInfo culture) {
        System.Collections.Generic.List<string> ordered = new System.Collections.Generic.List<string>();
        // Characters other than d, M and y are skipped, and a run of one symbol counts once, so
        // "dd.MM.yyyy" yields the symbols d, M, y. Symbols whose part is empty are left out.
        for (int index = 0; index < shortPattern.Length;) {
            char symbol = shortPattern[index];
            if (symbol != 'd' && symbol != 'M' && symbol != 'y') { index++; continue; }
            while (index < shortPattern.Length && shortPattern[index] == symbol) index++;
            string part;
            if (!parts.TryGetValue(symbol, out part) || string.IsNullOrEmpty(part)) continue;
            ordered.Add(part);
        }
        if (ordered.Count == 0) return string.Empty;
        // The parts are joined with the fixed string when the short pattern contains it, and with
        // the culture's DateSeparator otherwise.
        return string.Join(shortPattern.Contains(StringDecoder2.DecodeString(1580711127)) ? StringDecoder2.DecodeString(1580711127) : culture.DateTimeFormat.DateSeparator, ordered.ToArray());
    }

    private static string BuildTimePattern(ArrayObject formatOptions, System.Globalization.CultureInfo culture) {
        System.Collections.Generic.List<string> parts = new System.Collections.Generic.List<string>();
        string pattern;
        string hour = GetHourPattern(formatOptions);
        if (!string.IsNullOrEmpty(hour)) parts.Add(hour);
        string minute = GetMinutePattern(formatOptions);
        if (!string.IsNullOrEmpty(minute)) parts.Add(minute);
        string second = GetSecondPattern(formatOptions);
        if (!string.IsNullOrEmpty(second)) parts.Add(second);
        pattern = string.Join(StringDecoder2.DecodeString(1580706436), parts.ToArray());
        // The 12-hour suffix is added only when an hour part exists. With only minutes and seconds
        // it is left off, even in 12-hour mode.
        if (!string.IsNullOrEmpty(pattern) && !string.IsNullOrEmpty(hour) && IsHour12(formatOptions)) pattern += StringDecoder2.DecodeString(1579486090);
        return pattern;
    }

    private static string GetHourPattern(ArrayObject formatOptions) {
        bool hour12 = IsHour12(formatOptions);
        // Each of the two accepted hour styles has a 24-hour and a 12-hour pattern, chosen by
        // IsHour12. An unrecognised or missing value drops the hour entirely.
        if (OptionEquals(formatOptions, StringDecoder2.DecodeString(1579485992), StringDecoder2.DecodeString(1579486108))) {
            if (!hour12) return StringDecoder2.DecodeString(1581206591);
            return StringDecoder2.DecodeString(1579486098);
        }
        if (OptionEquals(formatOptions, StringDecoder2.DecodeString(1579485992), StringDecoder2.DecodeString(1580410535))) {
            if (!hour12) return StringDecoder2.DecodeString(1580565810);
            return StringDecoder2.DecodeString(1580719636);
        }
        return string.Empty;
    }

    private static bool IsHour12(ArrayObject formatOptions) {
        ScriptValue2 value = formatOptions[(ScriptValue2)StringDecoder2.DecodeString(1579486117)];
        if (!BigNumberHelper.ewzz(value)) {
            if (!BigNumberHelper.exam(value)) {
                // exau turns the stored value into a boolean; a missing or exam value means
                // 24-hour patterns.
                return BigNumberHelper.exau(value);
            }
        }
        return false;
    }

    private static string GetMinutePattern(ArrayObject formatOptions) {
        // Minutes and seconds accept the same two style values as hour, day and year; any other
        // value omits the part.
        if (OptionEquals(formatOptions, StringDecoder2.DecodeString(1579486013), StringDecoder2.DecodeString(1579486108))) {
            return StringDecoder2.DecodeString(1580723045);
        }
        if (OptionEquals(formatOptions, StringDecoder2.DecodeString(1579486013), StringDecoder2.DecodeString(1580410535))) {
            return StringDecoder2.DecodeString(1580711584);
        }
        return string.Empty;
    }

    private static string GetSecondPattern(ArrayObject formatOptions) {
        if (OptionEquals(formatOptions, StringDecoder2.DecodeString(1579486000), StringDecoder2.DecodeString(1579486108))) {
            return StringDecoder2.DecodeString(1580630025);
        }
        if (OptionEquals(formatOptions, StringDecoder2.DecodeString(1579486000), StringDecoder2.DecodeString(1580410535))) {
            return StringDecoder2.DecodeString(1580565707);
        }
        return string.Empty;
    }

    private static string GetWeekdayPattern(ArrayObject formatOptions) {
        if (OptionEquals(formatOptions, StringDecoder2.DecodeString(1579485965), StringDecoder2.DecodeString(1581229856))) {
            return StringDecoder2.DecodeString(1581182931);
        }
        if (OptionEquals(formatOptions, StringDecoder2.DecodeString(1579485965), StringDecoder2.DecodeString(1580922191))) {
            return StringDecoder2.DecodeString(1581182974);
        }
        if (OptionEquals(formatOptions, StringDecoder2.DecodeString(1579485965), StringDecoder2.DecodeString(1579486136))) {
            return string.Concat(StringDecoder2.DecodeString(1580704890), StringDecoder2.DecodeString(1579486179), StringDecoder2.DecodeString(1580704890));
        }
        return string.Empty;
    }

    private static string GetDayPattern(ArrayObject formatOptions) {
        if (OptionEquals(formatOptions, StringDecoder2.DecodeString(1581209120), StringDecoder2.DecodeString(1579486108))) {
            return StringDecoder2.DecodeString(1580441663);
        }
        if (OptionEquals(formatOptions, StringDecoder2.DecodeString(1581209120), StringDecoder2.DecodeString(1580410535))) {
            return StringDecoder2.DecodeString(1580565523);
        }
        return string.Empty;
    }

    private static string GetMonthPattern(ArrayObject formatOptions) {
        // Five values are recognised. The second and third share one pattern, which is also the
        // one FormatDate uses for its month-only case.
        if (OptionEquals(formatOptions, StringDecoder2.DecodeString(1579485955), StringDecoder2.DecodeString(1581229856))) {
            return StringDecoder2.DecodeString(1581206736);
        }
        if (OptionEquals(formatOptions, StringDecoder2.DecodeString(1579485955), StringDecoder2.DecodeString(1580922191))) {
            return StringDecoder2.DecodeString(1581206750);
        }
        if (OptionEquals(formatOptions, StringDecoder2.DecodeString(1579485955), StringDecoder2.DecodeString(1579486136))) {
            return StringDecoder2.DecodeString(1581206750);
        }
        if (OptionEquals(formatOptions, StringDecoder2.DecodeString(1579485955), StringDecoder2.DecodeString(1579486108))) {
            return StringDecoder2.DecodeString(1580394843);
        }
        if (OptionEquals(formatOptions, StringDecoder2.DecodeString(1579485955), StringDecoder2.DecodeString(1580410535))) {
            return StringDecoder2.DecodeString(1580565970);
        }
        return string.Empty;
    }

    private static string GetYearPattern(ArrayObject formatOptions) {
        if (OptionEquals(formatOptions, StringDecoder2.DecodeString(1579485975), StringDecoder2.DecodeString(1579486108))) {
            return StringDecoder2.DecodeString(1581206564);
        }
        if (OptionEquals(formatOptions, StringDecoder2.DecodeString(1579485975), StringDecoder2.DecodeString(1580410535))) {
            return StringDecoder2.DecodeString(1581206582);
        }
        return string.Empty;
    }

    private static bool IsDayWithLongMonth(ArrayObject formatOptions) {
        // True only when the day option has its second style and the month option has the value
        // tested second. FormatDate then uses a fixed pattern instead of composing one.
        if (!OptionEquals(formatOptions, StringDecoder2.DecodeString(1581209120), StringDecoder2.DecodeString(1580410535))) {
            return false;
        }
        return OptionEquals(formatOptions, StringDecoder2.DecodeString(1579485955), StringDecoder2.DecodeString(1580922191));
    }

    private static bool HasOption(ArrayObject formatOptions, string key) {
        ScriptValue2 value = formatOptions[(ScriptValue2)key];
        // Presence excludes both ewzz and exam values. That is stricter than OptionEquals, which
        // excludes only ewzz values and compares ToString with OrdinalIgnoreCase.
        return !BigNumberHelper.ewzz(value) && !BigNumberHelper.exam(value);
    }

    private static bool OptionEquals(ArrayObject formatOptions, string key, string expected) {
        ScriptValue2 value = formatOptions[(ScriptValue2)key];
        return !BigNumberHelper.ewzz(value) && string.Equals(value.ToString(), expected, System.StringComparison.OrdinalIgnoreCase);
    }

    private static string GetNarrowDayName(System.DateTime date, System.Globalization.CultureInfo culture) {
        // Takes the first character of the abbreviated name: "Mon" under InvariantCulture gives
        // "M", and an empty name gives an empty string.
        string dayName = culture.DateTimeFormat.GetAbbreviatedDayName(date.DayOfWeek);
        if (string.IsNullOrEmpty(dayName)) return string.Empty;
        return dayName.Substring(0, 1);
    }

    private static ArrayObject GetPrototype(ServiceFactory4 factory) {
        return factory.GetMetricsService().GetContext();
    }

    private static ScriptObjectMap CreateOptionsObject(Context6 context, ContextState state, object source) {
        return new ScriptObjectMap(context);
    }
}
