/*
 * Implements built-in script functions as one callable object whose name, set at construction,
 * picks the function. Bind compares that name against a chain of fixed strings, runs the matching
 * method and hands its result to the CallInfo. An unknown name throws ScopeException. Most
 * functions return EmptyValue.eldy or a neutral context value when called with no argument.
 * ParseInt and ParseFloat return a value RenderContext2 holds under a fixed key when they cannot
 * parse, rather than throwing.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

/// <summary>
/// Built-in global script functions, dispatched by the function's name.
/// </summary>
internal sealed class GlobalFunctions : PropertySpec
{
    private IRenderContext3 context;
    private CallInfo realm;
    /// <summary>
    /// EncodeUri restores these characters on top of componentKeptChars; Uri.EscapeDataString may
    /// percent-encode them, so each escaped form is replaced by the character itself.
    /// </summary>
    private static char[] encodeUriKeptChars = { ';', '/', '?', ':', '@', '&', '=', '+', '$', ',', '#' };
    /// <summary>
    /// Both encoders restore these characters after escaping, so the output keeps them literally.
    /// </summary>
    private static char[] componentKeptChars = { '-', '_', '.', '!', '~', '*', '\'', '(', ')' };

    /// <summary>
    /// Bind dispatches on this name; an instance built with a name outside its list throws on every
    /// call.
    /// </summary>
    public GlobalFunctions(IRenderContext3 context, CallInfo realm, string name, ScriptValue prototype) : base(prototype)
    {
        SetName(name);
        this.context = context;
        this.realm = realm;
    }

    public CallInfo GetRealm()
    {
        return realm;
    }

    public Operand EvalCode(Operand[] args)
    {
        if (args.Length < 1)
        {
            return EmptyValue.eldy;
        }

        // Only an argument whose label matches a fixed label is parsed and run; any other argument
        // is returned as it is.
        if (StringDecoder2.GetString(1581139911) != args[0].GetLabel())
        {
            return args[0];
        }

        VisitableNode6 program;
        // Parse errors are rethrown as ScopeException with a message from
        // context.GetNextSibling().eaby, and run-time errors with one from
        // context.GetLastChild().eaby, so callers see one exception type for both.
        try
        {
            program = ScriptContext2.ekfx(args[0].ToString(), false);
        }
        catch (Exception ex)
        {
            throw new ScopeException(context.GetNextSibling().eaby(ex.Message).ToString());
        }

        try
        {
            program.__n8434553e4cedd6c23429b2a2((IElementVisitor)(object)GetRealm());
        }
        catch (Exception ex)
        {
            throw new ScopeException(context.GetLastChild().eaby(ex.Message).ToString());
        }

        // The value is read from the realm after the program has run against it, not from the
        // visit call.
        return GetRealm().__n519ffedfc2637b01f4fcee41();
    }

    public Operand ParseInt(Operand[] args)
    {
        if (args.Length < 1 || args[0] is EmptyValue)
        {
            return EmptyValue.eldy;
        }

        string text = args[0].ToString().Trim();
        Operand result;
        int sign = 1;
        int radix = 10;

        // Whitespace-only input is empty after Trim and gets the same fallback value as
        // unparseable text.
        if (string.IsNullOrEmpty(text))
        {
            return (context as RenderContext2)[StringDecoder2.GetString(1580384108)];
        }

        // One leading prefix character is stripped: the first prefix flips the sign, and the
        // second is dropped with sign left at 1.
        if (text.StartsWith(StringDecoder2.GetString(1580698598)))
        {
            text = text.Substring(1);
            sign = -1;
        }
        else if (text.StartsWith(StringDecoder2.GetString(1580665414)))
        {
            text = text.Substring(1);
        }

        // A radix of 0, or a missing or empty second argument, means base 10; anything outside 2
        // to 36 returns the fallback value.
        if (args.Length >= 2 && !(args[1] is EmptyValue) && !args[1].Equals(0))
        {
            radix = Convert.ToInt32(args[1].GetValue());
        }

        if (radix == 0)
        {
            radix = 10;
        }
        else if (radix < 2 || radix > 36)
        {
            return (context as RenderContext2)[StringDecoder2.GetString(1580384108)];
        }

        // A fixed prefix on the text forces base 16, whatever radix was passed.
        if (text.ToLower().StartsWith(StringDecoder2.GetString(1580464499)))
        {
            radix = 16;
        }

        try
        {
            // Base 10 parses a double and floors it before applying sign, so -12.7 becomes 12.7,
            // floors to 12 and returns -12, truncating toward zero.
            if (radix == 10)
            {
                double value;
                if (double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out value))
                {
                    result = context.GetTextContent().CreateNumber(sign * Math.Floor(value));
                }
                else
                {
                    result = (context as RenderContext2)[StringDecoder2.GetString(1580384108)];
                }
            }
            else
            {
                // Convert.ToInt32 accepts only bases 2, 8, 10 and 16 and throws on overflow or bad
                // digits; every such exception is caught below and becomes the fallback value.
                result = context.GetTextContent().CreateNumber((double)(sign * Convert.ToInt32(text, radix)));
            }
        }
        catch
        {
            result = (context as RenderContext2)[StringDecoder2.GetString(1580384108)];
        }

        return result;
    }

    public Operand ParseFloat(Operand[] args)
    {
        if (args.Length < 1 || ReferenceEquals(args[0], EmptyValue.eldy))
        {
            return EmptyValue.eldy;
        }

        string text = args[0].ToString().Trim();
        // The regex is built from a fixed pattern on each call and matched case-insensitively. Its
        // first match is parsed under a fixed culture. No match or a failed parse gives the same
        // fallback as ParseInt.
        Regex numberPattern = new Regex(StringDecoder2.GetString(1580877058), RegexOptions.IgnoreCase);
        Match match = numberPattern.Match(text);
        if (match.Success)
        {
            double value;
            if (double.TryParse(match.Value, NumberStyles.Float, new CultureInfo(StringDecoder2.GetString(1580696624)), out value))
            {
                return context.GetTextContent().CreateNumber(value);
            }
        }

        return (context as RenderContext2)[StringDecoder2.GetString(1580384108)];
    }

    public Operand IsNaN(Operand[] args)
    {
        if (args.Length < 1 || ReferenceEquals(args[0], EmptyValue.eldy))
        {
            return context.GetStyleSheet().CreateSession(false);
        }

        SessionBinder booleans = context.GetStyleSheet();
        // double.NaN.Equals is used because it is true for a NaN argument, whereas NaN == NaN is
        // false.
        return booleans.CreateSession(double.NaN.Equals(args[0].AsDouble()));
    }

    public Operand IsFinite(Operand[] args)
    {
        if (args.Length < 1 || ReferenceEquals(args[0], EmptyValue.eldy))
        {
            return context.GetStyleSheet().GetPrimary();
        }

        Operand value = args[0];
        // Finiteness is decided by reference identity with three values the text content holds
        // under fixed keys, so an equal value held in a different instance counts as finite.
        return context.GetStyleSheet().CreateSession(
            !ReferenceEquals(value, context.GetTextContent()[StringDecoder2.GetString(1580384108)])
            && !ReferenceEquals(value, context.GetTextContent()[StringDecoder2.GetString(1580890332)])
            && !ReferenceEquals(value, context.GetTextContent()[StringDecoder2.GetString(1580890164)]));
    }

    public Operand DecodeUri(Operand[] args)
    {
        if (args.Length < 1 || ReferenceEquals(args[0], EmptyValue.eldy))
        {
            return context.GetDomImplementation().fwzv();
        }

        // Plus signs become spaces before unescaping, so a+b%20c decodes to "a b c", while %2B
        // still yields a literal plus.
        return context.GetDomImplementation().fwzv(Uri.UnescapeDataString(args[0].ToString().Replace('+', ' ')));
    }

    public Operand DecodeUriComponent(Operand[] args)
    {
        if (args.Length < 1 || ReferenceEquals(args[0], EmptyValue.eldy))
        {
            return context.GetDomImplementation().fwzv();
        }

        return context.GetDomImplementation().fwzv(Uri.UnescapeDataString(args[0].ToString().Replace('+', ' ')));
    }

    public Operand EncodeUriComponent(Operand[] args)
    {
        if (args.Length < 1 || ReferenceEquals(args[0], EmptyValue.eldy))
        {
            return context.GetDomImplementation().fwzv();
        }

        // Everything is escaped first and the kept characters are then restored: if '(' comes out
        // as %28, a(b c) ends up as a(b%20c).
        string encoded = Uri.EscapeDataString(args[0].ToString());
        foreach (char kept in componentKeptChars)
        {
            encoded = encoded.Replace(Uri.EscapeDataString(kept.ToString()), kept.ToString());
        }

        return context.GetDomImplementation().fwzv(encoded);
    }

    public Operand EncodeUri(Operand[] args)
    {
        if (args.Length < 1 || ReferenceEquals(args[0], EmptyValue.eldy))
        {
            return context.GetDomImplementation().fwzv();
        }

        // Both sets are restored, so reserved characters survive: a?b=c d becomes a?b=c%20d.
        string encoded = Uri.EscapeDataString(args[0].ToString());
        foreach (char kept in encodeUriKeptChars)
        {
            encoded = encoded.Replace(Uri.EscapeDataString(kept.ToString()), kept.ToString());
        }

        foreach (char kept in componentKeptChars)
        {
            encoded = encoded.Replace(Uri.EscapeDataString(kept.ToString()), kept.ToString());
        }

        return context.GetDomImplementation().fwzv(encoded);
    }

    public Operand ToNumberValue(VariableScope scope)
    {
        return context.GetTextContent().CreateNumber((double)scope.EntryCount());
    }

    /// <summary>
    /// Reads args[0] without a length check, so at least one argument is required; target must be a
    /// VariableScope, and Bind passes its scope.
    /// </summary>
    public Operand SetArrayLength(Operand target, Operand[] args)
    {
        // Negative, fractional, NaN, infinite or too-large lengths are rejected before the cast,
        // since casting them to int gives no meaningful count.
        double requested = args[0].AsDouble();
        if (requested < 0 || double.IsNaN(requested) || double.IsInfinity(requested) || requested > int.MaxValue || requested != Math.Floor(requested))
        {
            throw new ScopeException(context.GetParentNode().eaby(StringDecoder2.GetString(1580890625)).ToString());
        }

        // The original argument is returned unchanged.
        int length = (int)requested;
        ((VariableScope)(object)target).SetEntryCount(length);
        return args[0];
    }

    public static Operand ReturnUndefined()
    {
        return EmptyValue.eldy;
    }

    public override Operand Bind(CallInfo callInfo, VariableScope scope, Operand[] args)
    {
        Operand result;
        // Names are tested in order and the first match runs; ToNumberValue and SetArrayLength act
        // on the scope, the others only on args.
        if (GetName() == StringDecoder2.GetString(1580890557))
        {
            result = EvalCode(args);
        }
        else if (GetName() == StringDecoder2.GetString(1580890821))
        {
            result = ParseInt(args);
        }
        else if (GetName() == StringDecoder2.GetString(1580890842))
        {
            result = ParseFloat(args);
        }
        else if (GetName() == StringDecoder2.GetString(1580890853))
        {
            result = IsNaN(args);
        }
        else if (GetName() == StringDecoder2.GetString(1580890873))
        {
            result = IsFinite(args);
        }
        else if (GetName() == StringDecoder2.GetString(1580890766))
        {
            result = DecodeUri(args);
        }
        else if (GetName() == StringDecoder2.GetString(1580890782))
        {
            result = EncodeUri(args);
        }
        else if (GetName() == StringDecoder2.GetString(1580890798))
        {
            result = DecodeUriComponent(args);
        }
        else if (GetName() == StringDecoder2.GetString(1580890801))
        {
            result = EncodeUriComponent(args);
        }
        else if (GetName() == StringDecoder2.GetString(1580889783))
        {
            result = ToNumberValue(scope);
        }
        else if (GetName() == StringDecoder2.GetString(1580888505))
        {
            result = SetArrayLength(scope, args);
        }
        else if (GetName() == StringDecoder2.GetString(1580461430))
        {
            result = ReturnUndefined();
        }
        else
        {
            throw new ScopeException(StringDecoder2.GetString(1580877102));
        }

        // The result is handed to callInfo before being returned, so the caller and callInfo see
        // the same value.
        callInfo.__nd2a6476ea86c7374ef07e1ce(result);
        return result;
    }

    public override string ToString()
    {
        return string.Format(StringDecoder2.GetString(1580888175), GetName());
    }
}
