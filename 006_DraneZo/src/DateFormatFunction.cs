/*
 * Turns script numbers, taken as Unix milliseconds, into date and time text driven by an options
 * object, and reports that object back. InitializeOptions writes the option keys that the pattern
 * helpers later read. Format takes the options from the this value and calls FormatDateTime.
 * FormatDateTime uses a fixed pattern for two option combinations. Otherwise it builds a .NET
 * custom format string from per-field helpers, with date parts ordered by the culture's short date
 * pattern. ResolvedOptions reads the same keys and copies them out under the request-side names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

internal sealed partial class DateFormatFunction : ComponentBase
{
    public DateFormatFunction(BindingContext context, Scope scope, CallContext callContext, FunctionTable functions) : base(context, scope, FunctionDescriptor)
    {
        sourceModel = callContext;
        // The provider must be set before the prototype binding is built, because that binding
        // reads it back through GetProvider.
        this.SetProvider(new DateFormatProvider(context, scope, this, functions));
        nameBinding = new Binding((ScriptValue)CoreNames.Empty, ValueFlags.Constant);
        prototypeBinding = new Binding((ScriptValue)this.GetProvider(), ValueFlags.Prototype);
    }

    static DateFormatFunction()
    {
        FunctionDescriptor = new Descriptor(StringTable.Lookup(-1426221938));
    }

    internal DateFormatProvider GetProvider()
    {
        return this.provider;
    }

    private void SetProvider(DateFormatProvider value)
    {
        provider = value;
    }

    /// <summary>
    /// A plain call is handled exactly like construction, with undefined passed as the second
    /// argument to Construct.
    /// </summary>
    public override ScriptValue Evaluate(ScriptValue thisValue, ScriptValue[] arguments)
    {
        return this.Construct(arguments, ScriptValue.Undefined);
    }

    /// <summary>
    /// Returns text for the instant given as the first argument, using the options taken from
    /// thisValue.
    /// </summary>
    private ScriptValue Format(ScriptValue thisValue, ScriptValue[] arguments)
    {
        ScriptObject options;
        // A missing or undefined argument gives an empty string rather than an error.
        if (arguments == null || arguments.Length == 0 || ValueChecker.IsUndefined(arguments[0]))
        {
            return Descriptor.FromString(string.Empty);
        }

        // NaN or infinite numbers are returned as the argument's own text, not as a date.
        double milliseconds = ValueChecker.ToNumber(arguments[0]);
        if (double.IsNaN(milliseconds) || double.IsInfinity(milliseconds))
        {
            return Descriptor.FromString(arguments[0].ToString());
        }

        DateTimeOffset offset;
        try
        {
            // The cast truncates toward zero, so 1.9 becomes 1 ms, and 86400000 becomes 1970-01-02
            // 00:00.
            offset = DateTimeOffset.FromUnixTimeMilliseconds((long)milliseconds);
        }
        catch (ArgumentOutOfRangeException)
        {
            // Instants outside the range .NET can represent are echoed back as the argument's own text.
            return Descriptor.FromString(arguments[0].ToString());
        }
        // Formatting always works on the UTC value, with no local time zone conversion.
        DateTime date = offset.UtcDateTime;
        options = ValueChecker.ToObject(thisValue);
        return Descriptor.FromString(FormatDateTime(date, options));
    }

    /// <summary>
    /// Builds a fresh object that mirrors the stored options. The locale entry and the entry read
    /// from the second looked-up key are copied even when undefined. The CopyOption entries are
    /// skipped when undefined or null, and two entries are fixed strings.
    /// </summary>
    private ScriptValue ResolvedOptions(ScriptValue thisValue, ScriptValue[] arguments)
    {
        ScriptObject options = ValueChecker.ToObject(thisValue);
        EvaluationScope result = new EvaluationScope(bindingContext);
        result[(ScriptValue)StringTable.Lookup(-1427997183)] = options[(ScriptValue)StringTable.Lookup(-1426221871)];
        result[(ScriptValue)StringTable.Lookup(-1426221882)] = (ScriptValue)StringTable.Lookup(-1426221835);
        result[(ScriptValue)StringTable.Lookup(-1426221829)] = (ScriptValue)StringTable.Lookup(-1427330049);
        result[(ScriptValue)StringTable.Lookup(-1426221807)] = options[(ScriptValue)StringTable.Lookup(-1426221824)];
        CopyOption(options, result, StringTable.Lookup(-1426221769));
        CopyOption(options, result, StringTable.Lookup(-1427215299));
        CopyOption(options, result, StringTable.Lookup(-1427441373));
        CopyOption(options, result, StringTable.Lookup(-1426193762));
        CopyOption(options, result, StringTable.Lookup(-1426221787));
        CopyOption(options, result, StringTable.Lookup(-1427283752));
        CopyOption(options, result, StringTable.Lookup(-1427283556));
        return result;
    }

    /// <summary>
    /// Reads from source under the name with its first character upper-cased (invariant), and
    /// writes to target under the name as given. For example, "abc" is read as "Abc". Undefined and
    /// null values leave target untouched. The read uses the indexer, so inherited values count
    /// too.
    /// </summary>
    private static void CopyOption(ScriptObject source, ScriptObject target, string name)
    {
        char first = char.ToUpperInvariant(name[0]);
        string sourceName = string.Concat(first.ToString(), name.Substring(1));
        ScriptValue value = source[(ScriptValue)sourceName];
        if (ValueChecker.IsUndefined(value))
            return;
        if (ValueChecker.IsNull(value))
            return;
        target[(ScriptValue)name] = value;
    }

    /// <summary>
    /// Undefined locales fall back to a looked-up default name; any other value is stored as its
    /// ToString text. The second key always gets a default first.
    /// </summary>
    private void InitializeOptions(EvaluationScope options, ScriptValue locales, ScriptValue requested)
    {
        string locale = ValueChecker.IsUndefined(locales) ? StringTable.Lookup(-1427170967) : locales.ToString();
        options[(ScriptValue)StringTable.Lookup(-1426221871)] = (ScriptValue)locale;
        options[(ScriptValue)StringTable.Lookup(-1426221824)] = (ScriptValue)StringTable.Lookup(-1427968475);
        if (!ValueChecker.IsObject(requested))
            return;
        // Each call maps a request name (the fourth argument) to the stored key (the third) that
        // the Get*Pattern helpers read. The last call can overwrite the default written just
        // above, but only if the request supplies that value.
        ScriptObject source = ValueChecker.ToObject(requested);
        CopyOptionValue(options, source, StringTable.Lookup(-1426221784), StringTable.Lookup(-1426221769));
        CopyOptionValue(options, source, StringTable.Lookup(-1427649673), StringTable.Lookup(-1427215299));
        CopyOptionValue(options, source, StringTable.Lookup(-1426221730), StringTable.Lookup(-1427441373));
        CopyOptionValue(options, source, StringTable.Lookup(-1426221758), StringTable.Lookup(-1426193762));
        CopyOptionValue(options, source, StringTable.Lookup(-1426221707), StringTable.Lookup(-1426221787));
        CopyOptionValue(options, source, StringTable.Lookup(-1426221704), StringTable.Lookup(-1427283752));
        CopyOptionValue(options, source, StringTable.Lookup(-1426221715), StringTable.Lookup(-1427283556));
        CopyOptionValue(options, source, StringTable.Lookup(-1426221824), StringTable.Lookup(-1426221807));
    }

    /// <summary>
    /// Only own properties of source are considered, unlike CopyOption, which uses the indexer.
    /// Undefined or null leaves any existing target value, including a default, in place.
    /// </summary>
    private static void CopyOptionValue(EvaluationScope target, ScriptObject source, string targetName, string sourceName)
    {
        ScriptValue value = source.GetOwn((ScriptValue)sourceName);
        if (ValueChecker.IsUndefined(value))
            return;
        if (ValueChecker.IsNull(value))
            return;
        target[(ScriptValue)targetName] = value;
    }

    /// <summary>
    /// Undefined, null, blank or unknown locale names all fall back to the invariant culture, so
    /// formatting never fails on a bad locale.
    /// </summary>
    private static CultureInfo GetCulture(ScriptObject options)
    {
        ScriptValue locale = options[(ScriptValue)StringTable.Lookup(-1426221871)];
        if (ValueChecker.IsUndefined(locale) || ValueChecker.IsNull(locale))
        {
            return CultureInfo.InvariantCulture;
        }

        string name = locale.ToString();
        if (string.IsNullOrWhiteSpace(name))
        {
            return CultureInfo.InvariantCulture;
        }

        CultureInfo culture;
        try
        {
            culture = CultureInfo.GetCultureInfo(name);
        }
        catch (CultureNotFoundException)
        {
            culture = CultureInfo.InvariantCulture;
        }

        return culture;
    }

    private static string FormatDateTime(DateTime date, ScriptObject options)
    {
        CultureInfo culture = GetCulture(options);
        // First special case: the month option alone equals a particular value, with no day or
        // year option set. It formats with the same pattern GetMonthPattern returns for that
        // value, skipping the date and time joining.
        if (OptionEquals(options, StringTable.Lookup(-1426221730), StringTable.Lookup(-1428002809)) && !HasOption(options, StringTable.Lookup(-1427649673)) &&
            !HasOption(options, StringTable.Lookup(-1426221758)))
        {
            return date.ToString(StringTable.Lookup(-1427648099), culture);
        }

        // Second special case: the day and month options hold the values that UsesMonthDayPattern
        // checks.
        if (UsesMonthDayPattern(options))
        {
            return date.ToString(StringTable.Lookup(-1426221678), culture);
        }

        string pattern = BuildPattern(options, culture);
        // With no field options at all, a fixed pattern is used with the invariant culture,
        // ignoring the requested locale.
        if (string.IsNullOrEmpty(pattern))
        {
            return date.ToString(StringTable.Lookup(-1426221690), CultureInfo.InvariantCulture);
        }

        string text = date.ToString(pattern, culture);
        // Every occurrence of the marker that GetWeekdayPattern may emit is replaced with the
        // one-character day name. The replacement works on the finished text.
        if (text.Contains(StringTable.Lookup(-1426221634)))
        {
            text = text.Replace(StringTable.Lookup(-1426221634), GetNarrowDayName(date, culture));
        }

        return text;
    }

    /// <summary>
    /// Joins the date and time halves with a separator when both are present; otherwise it returns
    /// whichever one is non-empty, or an empty string.
    /// </summary>
    private static string BuildPattern(ScriptObject options, CultureInfo culture)
    {
        string datePattern = BuildDatePattern(options, culture);
        string timePattern = BuildTimePattern(options, culture);
        if (!string.IsNullOrEmpty(datePattern) && !string.IsNullOrEmpty(timePattern))
        {
            return string.Concat(datePattern, StringTable.Lookup(-1427161694), timePattern);
        }

        if (!string.IsNullOrEmpty(datePattern))
        {
            return datePattern;
        }

        return timePattern;
    }

    /// <summary>
    /// Each of the three letters maps to that field's pattern or to an empty string. The weekday
    /// pattern, if any, is put in front of the ordered date parts.
    /// </summary>
    private static string BuildDatePattern(ScriptObject options, CultureInfo culture)
    {
        string shortPattern = culture.DateTimeFormat.ShortDatePattern;
        Dictionary<char, string> parts = new Dictionary<char, string>
        {
            { 'd', GetDayPattern(options) },
            { 'M', GetMonthPattern(options) },
            { 'y', GetYearPattern(options) }
        };
        string pattern = ArrangeDateParts(shortPattern, parts, culture);
        string weekday = GetWeekdayPattern(options);
        if (!string.IsNullOrEmpty(weekday))
        {
            pattern = string.IsNullOrEmpty(pattern) ? weekday : string.Concat(weekday, StringTable.Lookup(-1427161694), pattern);
        }

        return pattern;
    }

    /// <summary>
    /// Scans shortPattern for runs of 'd', 'M' or 'y', and emits the matching part once per run in
    /// order of appearance. For example, "M/d/yyyy" yields the month, day and year parts in that
    /// order. Runs whose part is empty are skipped. A letter appearing in two separate runs is
    /// emitted twice.
    /// </summary>
    private static string ArrangeDateParts(string shortPattern, IDictionary<char, string> parts, CultureInfo culture)
    {
        List<string> ordered = new List<string>();
        int index = 0;
        while (index < shortPattern.Length)
        {
            char current = shortPattern[index];
            if (current != 'd' && current != 'M' && current != 'y')
            {
                index++;
                continue;
            }

            while (index < shortPattern.Length && shortPattern[index] == current)
            {
                index++;
            }

            string part;
            if (!parts.TryGetValue(current, out part) || string.IsNullOrEmpty(part))
            {
                continue;
            }

            ordered.Add(part);
        }

        if (ordered.Count == 0)
        {
            return string.Empty;
        }

        // The separator is a looked-up string when shortPattern contains it; otherwise it is the
        // culture's DateSeparator.
        return string.Join(shortPattern.Contains(StringTable.Lookup(-1427168882)) ? StringTable.Lookup(-1427168882) : culture.DateTimeFormat.DateSeparator,
            ordered.ToArray());
    }

    /// <summary>
    /// Hour, minute and second are always in that order, regardless of culture. The suffix is added
    /// only when an hour part exists and UsesHour12 is true.
    /// </summary>
    private static string BuildTimePattern(ScriptObject options, CultureInfo culture)
    {
        List<string> parts = new List<string>();

        string hour = GetHourPattern(options);
        if (!string.IsNullOrEmpty(hour))
        {
            parts.Add(hour);
        }

        string minute = GetMinutePattern(options);
        if (!string.IsNullOrEmpty(minute))
        {
            parts.Add(minute);
        }

        string second = GetSecondPattern(options);
        if (!string.IsNullOrEmpty(second))
        {
            parts.Add(second);
        }

        string pattern = string.Join(StringTable.Lookup(-1427163171), parts.ToArray());
        if (!string.IsNullOrEmpty(pattern) && !string.IsNullOrEmpty(hour) && UsesHour12(options))
        {
            pattern += StringTable.Lookup(-1426221609);
        }

        return pattern;
    }

    /// <summary>
    /// Returns one of two patterns for each of two option values, chosen by UsesHour12. Any other
    /// value gives an empty string, so no hour is shown.
    /// </summary>
    private static string GetHourPattern(ScriptObject options)
    {
        bool hour12 = UsesHour12(options);
        if (OptionEquals(options, StringTable.Lookup(-1426221707), StringTable.Lookup(-1426221607)))
        {
            return hour12 ? StringTable.Lookup(-1426221617) : StringTable.Lookup(-1427648132);
        }

        if (OptionEquals(options, StringTable.Lookup(-1426221707), StringTable.Lookup(-1427391490)))
        {
            return hour12 ? StringTable.Lookup(-1427160243) : StringTable.Lookup(-1427302293);
        }

        return string.Empty;
    }

    /// <summary>
    /// Undefined and null count as false; anything else goes through ToBoolean.
    /// </summary>
    private static bool UsesHour12(ScriptObject options)
    {
        ScriptValue value = options[(ScriptValue)StringTable.Lookup(-1426221584)];
        if (ValueChecker.IsUndefined(value))
            return false;
        if (ValueChecker.IsNull(value))
            return false;
        return ValueChecker.ToBoolean(value);
    }

    private static string GetMinutePattern(ScriptObject options)
    {
        if (OptionEquals(options, StringTable.Lookup(-1426221704), StringTable.Lookup(-1426221607)))
            return StringTable.Lookup(-1427147204);
        if (OptionEquals(options, StringTable.Lookup(-1426221704), StringTable.Lookup(-1427391490)))
            return StringTable.Lookup(-1427168263);
        return string.Empty;
    }

    private static string GetSecondPattern(ScriptObject options)
    {
        if (OptionEquals(options, StringTable.Lookup(-1426221715), StringTable.Lookup(-1426221607)))
            return StringTable.Lookup(-1427235504);
        if (OptionEquals(options, StringTable.Lookup(-1426221715), StringTable.Lookup(-1427391490)))
            return StringTable.Lookup(-1427301998);
        return string.Empty;
    }

    private static string GetWeekdayPattern(ScriptObject options)
    {
        if (OptionEquals(options, StringTable.Lookup(-1426221784), StringTable.Lookup(-1427686793)))
            return StringTable.Lookup(-1427737984);
        if (OptionEquals(options, StringTable.Lookup(-1426221784), StringTable.Lookup(-1428002809)))
            return StringTable.Lookup(-1427737923);
        // The marker is wrapped on both sides by the same string. FormatDateTime later swaps the
        // marker for the narrow day name.
        if (OptionEquals(options, StringTable.Lookup(-1426221784), StringTable.Lookup(-1426221595)))
            return StringTable.Lookup(-1427162700) + StringTable.Lookup(-1426221634) + StringTable.Lookup(-1427162700);
        return string.Empty;
    }

    private static string GetDayPattern(ScriptObject options)
    {
        if (OptionEquals(options, StringTable.Lookup(-1427649673), StringTable.Lookup(-1426221607)))
            return StringTable.Lookup(-1427423898);
        if (OptionEquals(options, StringTable.Lookup(-1427649673), StringTable.Lookup(-1427391490)))
            return StringTable.Lookup(-1427302070);
        return string.Empty;
    }

    private static string GetMonthPattern(ScriptObject options)
    {
        if (OptionEquals(options, StringTable.Lookup(-1426221730), StringTable.Lookup(-1427686793)))
            return StringTable.Lookup(-1427648121);
        if (OptionEquals(options, StringTable.Lookup(-1426221730), StringTable.Lookup(-1428002809)))
            return StringTable.Lookup(-1427648099);
        if (OptionEquals(options, StringTable.Lookup(-1426221730), StringTable.Lookup(-1426221595)))
            return StringTable.Lookup(-1427648099);
        if (OptionEquals(options, StringTable.Lookup(-1426221730), StringTable.Lookup(-1426221607)))
            return StringTable.Lookup(-1427475454);
        if (OptionEquals(options, StringTable.Lookup(-1426221730), StringTable.Lookup(-1427391490)))
            return StringTable.Lookup(-1427302261);
        return string.Empty;
    }

    private static string GetYearPattern(ScriptObject options)
    {
        if (OptionEquals(options, StringTable.Lookup(-1426221758), StringTable.Lookup(-1426221607)))
            return StringTable.Lookup(-1427648181);
        if (OptionEquals(options, StringTable.Lookup(-1426221758), StringTable.Lookup(-1427391490)))
            return StringTable.Lookup(-1427648155);
        return string.Empty;
    }

    /// <summary>
    /// True only when both the day option and the month option hold the specific values tested.
    /// </summary>
    private static bool UsesMonthDayPattern(ScriptObject options)
    {
        if (!OptionEquals(options, StringTable.Lookup(-1427649673), StringTable.Lookup(-1427391490)))
        {
            return false;
        }

        return OptionEquals(options, StringTable.Lookup(-1426221730), StringTable.Lookup(-1428002809));
    }

    private static bool HasOption(ScriptObject options, string name)
    {
        ScriptValue value = options[(ScriptValue)name];
        return !ValueChecker.IsUndefined(value) && !ValueChecker.IsNull(value);
    }

    /// <summary>
    /// Comparison is ordinal and case-insensitive on the value's ToString text. Undefined never
    /// matches.
    /// </summary>
    private static bool OptionEquals(ScriptObject options, string name, string expected)
    {
        ScriptValue value = options[(ScriptValue)name];
        return !ValueChecker.IsUndefined(value) && string.Equals(value.ToString(), expected, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Takes the first UTF-16 character of the culture's abbreviated day name. If the culture gives
    /// an empty name, the result is empty.
    /// </summary>
    private static string GetNarrowDayName(DateTime date, CultureInfo culture)
    {
        string dayName = culture.DateTimeFormat.GetAbbreviatedDayName(date.DayOfWeek);
        if (string.IsNullOrEmpty(dayName))
        {
            return string.Empty;
        }

        return dayName.Substring(0, 1);
    }

    private static ScriptObject GetProviderOf(CallTarget2 target)
    {
        return target.GetFunction().GetProvider();
    }

    /// <summary>
    /// The scope and state arguments are ignored; only the binding context is used.
    /// </summary>
    private static EvaluationScope CreateScope(BindingContext context, Scope scope, object state)
    {
        return new EvaluationScope(context);
    }
}
