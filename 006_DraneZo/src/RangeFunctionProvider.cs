/*
 * Provides a script-callable constructor whose main work is InitializeOptions, which turns a
 * locales value and an options value into entries on an EvaluationScope. Every option is read
 * through GetOption. GetOption returns a fallback when ValueChecker.frya flags the read value,
 * converts the value by ArgumentKind and checks it against an allowed list. ApplyStyleOptions must
 * run before the digit limits are chosen, because it stores the kind entry they depend on. It also
 * checks the code and measure options with IsThreeLetterCode and IsValidCompoundName, which uses
 * the static KnownFunctionNames set. Calling the function without new forwards to Construct with
 * ScriptValue.eovj as the new target.
 */
using System;
internal sealed partial class RangeFunctionProvider : ComponentBase
{
    public RangeFunctionProvider(BindingContext context, Scope scope, CallContext callContext, FunctionTable functionTable)
        : base(context, scope, FunctionName)
    {
        sourceModel = callContext;
        // The evaluation context is set before the bindings are built, because dwup wraps whatever
        // GetEvaluationContext returns at that moment and would otherwise hold the field's default
        // value.
        SetEvaluationContext(new EvaluationContext(context, scope, this, functionTable)); dwuq = new Binding((ScriptValue)CoreNames.fqas, (ValueFlags)16); dwup = new Binding((ScriptValue)GetEvaluationContext(), (ValueFlags)42);
    }
    static RangeFunctionProvider()
    {
        FunctionName = new Descriptor(StringTable.Lookup(-1427646647));
        // The set uses ordinal comparison, so IsKnownName, and through it IsValidCompoundName,
        // accepts only exact, case-sensitive matches of these entries.
        KnownFunctionNames = new System.Collections.Generic.HashSet<string>(System.StringComparer.Ordinal)
        {
            StringTable.Lookup(-1426221371), StringTable.Lookup(-1426221368), StringTable.Lookup(-1427976496), StringTable.Lookup(-1426221326), StringTable.Lookup(-1426221344), StringTable.Lookup(-1427215299),
            StringTable.Lookup(-1427301031), StringTable.Lookup(-1427244394), StringTable.Lookup(-1426221295), StringTable.Lookup(-1426221309), StringTable.Lookup(-1426221258), StringTable.Lookup(-1426221253),
            StringTable.Lookup(-1426221271), StringTable.Lookup(-1426221224), StringTable.Lookup(-1426221245), StringTable.Lookup(-1426221787), StringTable.Lookup(-1428015088), StringTable.Lookup(-1426221199),
            StringTable.Lookup(-1426221209), StringTable.Lookup(-1426221162), StringTable.Lookup(-1426221179), StringTable.Lookup(-1426221131), StringTable.Lookup(-1426221127), StringTable.Lookup(-1426221137),
            StringTable.Lookup(-1427504203), StringTable.Lookup(-1426221090), StringTable.Lookup(-1426221112), StringTable.Lookup(-1426221069), StringTable.Lookup(-1426221077), StringTable.Lookup(-1426225148),
            StringTable.Lookup(-1426225099), StringTable.Lookup(-1427283752), StringTable.Lookup(-1427441373), StringTable.Lookup(-1426225113), StringTable.Lookup(-1426225072), StringTable.Lookup(-1427298531),
            StringTable.Lookup(-1426225084), StringTable.Lookup(-1427569436), StringTable.Lookup(-1427283556), StringTable.Lookup(-1426225077), StringTable.Lookup(-1426225025), StringTable.Lookup(-1426225043),
            StringTable.Lookup(-1427441321), StringTable.Lookup(-1426224996), StringTable.Lookup(-1426193762)
        };
    }
    internal EvaluationContext GetEvaluationContext()
    {
        return evaluationContext;
    }
    private void SetEvaluationContext(EvaluationContext value)
    {
        evaluationContext = value;
    }
    internal object GetStateToken()
    {
        return StateToken;
    }
    private void SetStateToken(object value)
    {
        StateToken = value;
    }
    internal object GetValueToken()
    {
        return ValueToken;
    }
    private void SetValueToken(object value)
    {
        ValueToken = value;
    }
    internal object GetErrorToken()
    {
        return ErrorToken;
    }
    private void SetErrorToken(object value)
    {
        ErrorToken = value;
    }
    protected override void CreateDescriptors()
    {
        // Each token is a fresh object that is compared only by identity. InitializeOptions takes
        // the state token from this instance, but it takes the value and error tokens from the
        // instance reached through agnb.arcg().dwso().fdsl().
        SetStateToken(new object());
        SetValueToken(new object());
        SetErrorToken(new object());
    }
    public override ScriptValue Call(ScriptValue thisValue, ScriptValue[] arguments)
    {
        // A plain call behaves like construction with ScriptValue.eovj as the new target.
        return Construct(arguments, ScriptValue.eovj);
    }
    private static EvaluationScope CreateScope(BindingContext context, Scope scope, object state)
    {
        return new EvaluationScope(context);
    }
    private static ScriptObject GetEvaluationContextOf(CallTarget2 target)
    {
        return target.fdsl().GetEvaluationContext();
    }
    /// <summary>
    /// Fills result in a fixed order: locale entries, style entries, digit limits, notation,
    /// display, grouping and sign display. Every option goes through GetOption, so a disallowed
    /// value reports an error even for an option whose value is not stored afterwards.
    /// </summary>
    private EvaluationScope InitializeOptions(EvaluationScope result, ScriptValue locales, ScriptValue optionsValue)
    {
        CellPosition requestedLocales;
        ScriptObject options;
        EvaluationScope localeOptions, resolved;
        ScriptValue kind, resolvedLocale, resolvedDataLocale, resolvedNumbering;
        int minimumDigits, maximumDigits;
        requestedLocales = CreatePosition(locales);
        options = ToOptionsObject(optionsValue);
        // localeOptions collects only the matcher and numbering options, and it is passed to
        // ResolveScope together with the requested locales and the three tokens.
        localeOptions = new EvaluationScope(agnb);
        // The matcher option allows two values and defaults to the second of them.
        var matcher = GetOption<ScriptValue>
        (
            options,
            StringTable.Lookup(-1426225017),
            ArgumentKind.String,
            new[] { (ScriptValue)StringTable.Lookup(-1426224973), (ScriptValue)StringTable.Lookup(-1426224992) },
            (ScriptValue)StringTable.Lookup(-1426224992)
        );
        localeOptions[(ScriptValue)StringTable.Lookup(-1426225017)] = matcher;
        // An empty allowed list lets any string through. The value is stored under a key that
        // differs from the option name it was read by, and resolved is later read by that same
        // key.
        var numbering = GetOption<ScriptValue>
        (
            options,
            StringTable.Lookup(-1426221829),
            ArgumentKind.String,
            Array.Empty<ScriptValue>(),
            ScriptValue.eovj
        ); ValueChecker.frya(numbering);
        localeOptions[(ScriptValue)StringTable.Lookup(-1427283917)] = numbering;
        object stateToken = GetStateToken();
        resolved = ResolveScope(agnb.arcg().dwso().fdsl().GetValueToken(), requestedLocales, localeOptions, agnb.arcg().dwso().fdsl().GetErrorToken(), stateToken);
        resolvedLocale = resolved[(ScriptValue)StringTable.Lookup(-1427997183)];
        resolvedDataLocale = resolved[(ScriptValue)StringTable.Lookup(-1426224960)];
        resolvedNumbering = resolved[(ScriptValue)StringTable.Lookup(-1427283917)];
        // Three entries from the resolved scope are copied onto result, each under its own key.
        result[(ScriptValue)StringTable.Lookup(-1426221871)] = resolvedLocale;
        result[(ScriptValue)StringTable.Lookup(-1426224937)] = resolvedDataLocale;
        result[(ScriptValue)StringTable.Lookup(-1426224911)] = resolvedNumbering;
        // This call has to come before the kind read on the next line, since ApplyStyleOptions is
        // what stores the kind entry.
        ApplyStyleOptions(result, options);
        kind = result[(ScriptValue)StringTable.Lookup(-1427146760)];
        // For the kind whose string matches the code option's name, both limits come from
        // GetDefaultDigits of the stored code entry. For any other kind the minimum is 0, and the
        // maximum is 0 for one kind and 3 for the rest. For example, the default kind from
        // ApplyStyleOptions gives a minimum of 0 and a maximum of 3.
        if (kind == (ScriptValue)StringTable.Lookup(-1427301875))
        {
            maximumDigits = minimumDigits =
            GetDefaultDigits(result[(ScriptValue)StringTable.Lookup(-1426224913)]);
        }
        else
        {
            minimumDigits = 0;
            maximumDigits =
                kind == (ScriptValue)StringTable.Lookup(-1427298531)
                ? 0
                : 3;
        }
        // Notation allows four values and defaults to the first. Only the fourth value also causes
        // display to be stored below.
        ScriptValue notation = GetOption<ScriptValue>
        (
            options,
            StringTable.Lookup(-1426224866),
            ArgumentKind.String,
            new[] { (ScriptValue)StringTable.Lookup(-1426224883), (ScriptValue)StringTable.Lookup(-1426224836), (ScriptValue)StringTable.Lookup(-1426224851), (ScriptValue)StringTable.Lookup(-1427410521) },
            (ScriptValue)StringTable.Lookup(-1426224883)
        );
        result[(ScriptValue)StringTable.Lookup(-1427407318)] = notation;
        ApplyDigitOptions(result, options, minimumDigits, maximumDigits, notation.ToString());
        // Display is read and validated for every notation, but it is stored only when notation is
        // the fourth allowed value.
        ScriptValue display = GetOption<ScriptValue>
        (
            options,
            StringTable.Lookup(-1426224801),
            ArgumentKind.String,
            new[] { (ScriptValue)StringTable.Lookup(-1428002809), (ScriptValue)StringTable.Lookup(-1427686793) },
            (ScriptValue)StringTable.Lookup(-1428002809)
        );
        if (notation == (ScriptValue)StringTable.Lookup(-1427410521))
        {
            result[(ScriptValue)StringTable.Lookup(-1426224780)] = display;
        }
        // As a Boolean option, this value is converted with KeyResolver.bxss. The allowed-list
        // check is skipped because the list is empty, and Arguments.hbao is the fallback.
        ScriptValue grouping = GetOption<ScriptValue>
        (
            options,
            StringTable.Lookup(-1426224799),
            ArgumentKind.Boolean,
            Array.Empty<ScriptValue>(),
            (ScriptValue)Arguments.hbao
        );
        result[(ScriptValue)StringTable.Lookup(-1426224749)] = grouping;
        // Sign display allows four values and defaults to the first.
        ScriptValue signDisplay = GetOption<ScriptValue>
        (
            options,
            StringTable.Lookup(-1426224755),
            ArgumentKind.String,
            new[] { (ScriptValue)StringTable.Lookup(-1427147274), (ScriptValue)StringTable.Lookup(-1427140480), (ScriptValue)StringTable.Lookup(-1427129908), (ScriptValue)StringTable.Lookup(-1426224705) },
            (ScriptValue)StringTable.Lookup(-1427147274)
        );
        result[(ScriptValue)StringTable.Lookup(-1426224728)] = signDisplay;
        return result;
    }
    private EvaluationScope ResolveScope(object valueToken, CellPosition requestedLocales, EvaluationScope localeOptions, object errorToken, object stateToken)
    {
        return new EvaluationScope(agnb);
    }
    private static void ApplyDigitOptions(EvaluationScope options, ScriptObject source, int minimumDigits, int maximumDigits, string notation)
    {
    }
    private static int GetDefaultDigits(ScriptValue code)
    {
        return 2;
    }
    /// <summary>
    /// Stores kind first, then reads the code, code display, code sign, measure and measure display
    /// options whatever the kind. Each of them is therefore validated even when the kind later
    /// leaves it unstored.
    /// </summary>
    private void ApplyStyleOptions(EvaluationScope options, ScriptValue source)
    {
        var kind = GetOption<ScriptValue>
        (
            source,
            StringTable.Lookup(-1427172977),
            ArgumentKind.String,
            new[] { (ScriptValue)StringTable.Lookup(-1427430551), (ScriptValue)StringTable.Lookup(-1427298531), (ScriptValue)StringTable.Lookup(-1427301875), (ScriptValue)StringTable.Lookup(-1426224678) },
            (ScriptValue)StringTable.Lookup(-1427430551)
        );
        options[(ScriptValue)StringTable.Lookup(-1427146760)] = kind;
        // The code option's name is the same string as the third allowed kind value, and only that
        // kind requires the option.
        var code = GetOption<ScriptValue>
        (
            source,
            StringTable.Lookup(-1427301875),
            ArgumentKind.String,
            Array.Empty<ScriptValue>(),
            ScriptValue.eovj
        );
        // A missing code is an error only for that kind. A code that is present must pass
        // IsThreeLetterCode whatever the kind. The two cases report through different
        // ErrorReporter calls.
        if (ValueChecker.frya(code))
        {
            if (kind == (ScriptValue)StringTable.Lookup(-1427301875))
            {
                ErrorReporter.haot(dwux, StringTable.Lookup(-1426224691));
            }
        }
        else if (!IsThreeLetterCode(code))
        {
            ErrorReporter.haou(dwux, StringTable.Lookup(-1426224613));
        }
        var codeDisplay = GetOption<ScriptValue>
        (
            source,
            StringTable.Lookup(-1426224577),
            ArgumentKind.String,
            new[] { (ScriptValue)StringTable.Lookup(-1427129186), (ScriptValue)StringTable.Lookup(-1427138838), (ScriptValue)StringTable.Lookup(-1426224555), (ScriptValue)StringTable.Lookup(-1427170825) },
            (ScriptValue)StringTable.Lookup(-1427138838)
        );
        var codeSign = GetOption<ScriptValue>
        (
            source,
            StringTable.Lookup(-1426224576),
            ArgumentKind.String,
            new[] { (ScriptValue)StringTable.Lookup(-1426224883), (ScriptValue)StringTable.Lookup(-1426224525) },
            (ScriptValue)StringTable.Lookup(-1426224883)
        );
        // The measure option's name is the same string as the fourth allowed kind value, and it
        // follows the same missing-or-present rules as the code option.
        var measure
                = GetOption<ScriptValue>
                (
                    source,
                    StringTable.Lookup(-1426224678),
                    ArgumentKind.String,
                    Array.Empty<ScriptValue>(),
                    ScriptValue.eovj
        ); if (ValueChecker.frya(measure))
        {
            if (kind == (ScriptValue)StringTable.Lookup(-1426224678))
            {
                ErrorReporter.haot(dwux, StringTable.Lookup(-1426224532));
            }
        }
        else if (!IsValidCompoundName(measure))
        {
            // Reached when a measure is present but is neither a known name nor a valid pair as
            // judged by IsValidCompoundName.
            ErrorReporter.haou(dwux, StringTable.Lookup(-1426224462));
        }
        var measureDisplay = GetOption<ScriptValue>
        (
            source,
            StringTable.Lookup(-1426224467),
            ArgumentKind.String,
            new[] { (ScriptValue)StringTable.Lookup(-1428002809), (ScriptValue)StringTable.Lookup(-1426221595), (ScriptValue)StringTable.Lookup(-1427686793) },
            (ScriptValue)StringTable.Lookup(-1428002809)
        );
        if (kind == (ScriptValue)StringTable.Lookup(-1427301875))
        {
            // The code is stored in upper case, so a code read as abc becomes ABC.
            options[(ScriptValue)StringTable.Lookup(-1426224913)] = (ScriptValue)code.ToString().ToUpperInvariant();
            options[(ScriptValue)StringTable.Lookup(-1426224417)] = codeDisplay;
            options[(ScriptValue)StringTable.Lookup(-1426224395)] = codeSign;
        }
        // Measure and its display are stored only for the fourth kind. For other kinds they are
        // validated and then dropped.
        if (kind == (ScriptValue)StringTable.Lookup(-1426224678))
        {
            options[(ScriptValue)StringTable.Lookup(-1426224416)] = measure;
            options[(ScriptValue)StringTable.Lookup(-1426224405)] = measureDisplay;
        }
    }
    /// <summary>
    /// Accepts a whole-string match in KnownFunctionNames. Otherwise the string needs exactly one
    /// occurrence of the separator, with a known name before it and a known name after it. A second
    /// occurrence of the separator rejects the value.
    /// </summary>
    private static bool IsValidCompoundName(ScriptValue value)
    {
        var str = value.ToString();
        if (IsKnownName(str))
        {
            return true;
        }
        var parenIndex = str.IndexOf(StringTable.Lookup(-1426224379), StringComparison.Ordinal);
        if (parenIndex == -1 || str.IndexOf(StringTable.Lookup(-1426224379), parenIndex + 1, StringComparison.Ordinal) != -1)
        {
            return false;
        }
        var head = str.Substring(0, parenIndex);
        // The tail starts five characters past the start of the separator.
        var tail = str.Substring(parenIndex + 5);
        if (IsKnownName(head))
        {
            if (IsKnownName(tail))
            {
                return true;
            }
        }
        return false;
    }
    private static bool IsKnownName(string str)
    {
        return (KnownFunctionNames).Contains(str);
    }
    /// <summary>
    /// Returns true only for exactly three characters that char.IsLetter accepts, which includes
    /// non-ASCII letters. For example, abc passes, while ab1 and abcd fail.
    /// </summary>
    private static bool IsThreeLetterCode(ScriptValue value)
    {
        var str = value.ToString();
        if (str.Length == 3)
        {
            if (char.IsLetter(str[0]) && char.IsLetter(str[1]))
            {
                return char.IsLetter(str[2]);
            }
        }
        return false;
    }
    /// <summary>
    /// When ValueChecker.frya flags the value, a new object from ScriptObject.agom is returned.
    /// Otherwise KeyResolver.bxub converts the value, reporting through dwux.
    /// </summary>
    private ScriptObject ToOptionsObject(ScriptValue optionsValue)
    {
        if (ValueChecker.frya(optionsValue))
        {
            return ScriptObject.agom(agnb, null);
        }
        return KeyResolver.bxub(dwux, optionsValue);
    }
    private CellPosition CreatePosition(ScriptValue locales)
    {
        return new CellPosition(agnb, 0u, 0u);
    }
    /// <summary>
    /// Reads the property called name from source. When ValueChecker.frya flags the result,
    /// fallback is returned without conversion or the allowed-list check. If fallback equals one
    /// particular looked-up string, an error is reported before it is returned.
    /// </summary>
    private ScriptValue GetOption<T>(ScriptValue source, string name, ArgumentKind kind, T[] allowedValues, T fallback) where T : ScriptValue
    {
        ScriptValue value = source.eovw((ScriptValue)name);
        if (ValueChecker.frya(value))
        {
            if ((ScriptValue)fallback == (ScriptValue)StringTable.Lookup(-1427493155))
            {
                ErrorReporter.haou(dwux, StringTable.Lookup(-1426224375));
            }
            return (ScriptValue)fallback;
        }
        // Present values are converted by kind: Boolean through bxss, Number through bxsu with NaN
        // reported as an error, and String through bxtv. Any other kind reports an error and keeps
        // the raw value.
        switch (kind)
        {
            case ArgumentKind.Boolean:
                value = (ScriptValue)KeyResolver.bxss(value);
                break;
            case ArgumentKind.Number:
                var number = KeyResolver.bxsu(value);
                if (double.IsNaN(number))
                {
                    ErrorReporter.haou(dwux, StringTable.Lookup(-1426224338));
                }
                value = (ScriptValue)number;
                break;
            case ArgumentKind.String:
                value = (ScriptValue)KeyResolver.bxtv(value);
                break;
            default:
                ErrorReporter.haoy(StringTable.Lookup(-1427172896), StringTable.Lookup(-1426224319));
                break;
        }
        // An empty allowedValues array turns the membership check off. Otherwise Array.IndexOf
        // looks for the converted value using Equals.
        if (allowedValues.Length != 0)
        {
            ScriptValue[] allowed = allowedValues;
            if (Array.IndexOf(allowed, value) == -1)
            {
                ErrorReporter.haou(dwux, StringTable.Lookup(-1426224260));
            }
        }
        return value;
    }
    [Serializable]
    private sealed class TextArgumentParser
    {
        internal static readonly RangeFunctionProvider.TextArgumentParser Instance = new RangeFunctionProvider.TextArgumentParser();
        /// <summary>
        /// Builds a descriptor from the first argument's string form, or from an empty string when
        /// there are no arguments.
        /// </summary>
        internal ScriptValue ParseNameArguments(ScriptValue thisValue, ScriptValue[] arguments)
        {
            if (arguments.Length == 0) { return Descriptor.fcsw(string.Empty); }
            return Descriptor.fcsw(arguments[0].ToString());
        }
    }
}
