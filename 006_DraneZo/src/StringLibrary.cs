/*
 * Implements a script string type: the constructor sets up the object itself,
 * Bind(IRenderContext3) fills the node returned by GetValueNode with named StringFunctionLibrary
 * entries, and the remaining public methods work on the receiver's ToString() text. Results come
 * back as new wrapped strings from GetDomImplementation().WrapString, as numbers from
 * GetTextContent().CreateNumber, or as arrays from GetCanvas().dtzc(). Only the Bind overload that
 * takes a CallInfo writes text into a receiver, while ReplaceValues writes match positions back
 * into a pattern object. Regex work goes through PatternFilter2, and replacement strings pass
 * through ExpandDollarTokens.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

[Serializable]
internal sealed class StringLibrary : DescriptorBase
{
    /// <summary>
    /// The entry keyed by PropertySpec.cfty is added read-only, hidden from enumeration and
    /// undeletable, and one StringFunctionLibrary is placed on this object itself rather than on
    /// the value node that Bind fills.
    /// </summary>
    public StringLibrary(IRenderContext3 context) : base(context)
    {
        AddWithFlags(PropertySpec.cfty, context.GetNamespaces().frgq(this), Descriptor.ReadOnly | Descriptor.DontEnum | Descriptor.DontDelete);
        SetName(StringDecoder2.GetString(1581139911));
        this[StringDecoder2.GetString(1580838702)] = new StringFunctionLibrary(context, StringDecoder2.GetString(1580838702), GetValueNode());
    }

    /// <summary>
    /// Registers twenty StringFunctionLibrary entries on the value node, each built with the same
    /// name it is stored under and bound to that node, all flagged DontEnum so they stay out of
    /// enumeration, followed by one ControlWrapper entry.
    /// </summary>
    public override void Bind(IRenderContext3 context)
    {
        // WrapString passes the node from this same GetValueNode call to each StringValue6 it
        // creates.
        var prototype = GetValueNode();

        prototype.AddWithFlags(StringDecoder2.GetString(1580838715), new StringFunctionLibrary(context, StringDecoder2.GetString(1580838715), prototype), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580436775), new StringFunctionLibrary(context, StringDecoder2.GetString(1580436775), prototype), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580888417), new StringFunctionLibrary(context, StringDecoder2.GetString(1580888417), prototype), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580888438), new StringFunctionLibrary(context, StringDecoder2.GetString(1580888438), prototype), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1581031278), new StringFunctionLibrary(context, StringDecoder2.GetString(1581031278), prototype), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580838863), new StringFunctionLibrary(context, StringDecoder2.GetString(1580838863), prototype), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580838875), new StringFunctionLibrary(context, StringDecoder2.GetString(1580838875), prototype), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580838891), new StringFunctionLibrary(context, StringDecoder2.GetString(1580838891), prototype), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580438456), new StringFunctionLibrary(context, StringDecoder2.GetString(1580438456), prototype), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580889037), new StringFunctionLibrary(context, StringDecoder2.GetString(1580889037), prototype), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580236791), new StringFunctionLibrary(context, StringDecoder2.GetString(1580236791), prototype), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580838910), new StringFunctionLibrary(context, StringDecoder2.GetString(1580838910), prototype), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580838797), new StringFunctionLibrary(context, StringDecoder2.GetString(1580838797), prototype), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580888520), new StringFunctionLibrary(context, StringDecoder2.GetString(1580888520), prototype), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580888378), new StringFunctionLibrary(context, StringDecoder2.GetString(1580888378), prototype), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580838812), new StringFunctionLibrary(context, StringDecoder2.GetString(1580838812), prototype), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580838830), new StringFunctionLibrary(context, StringDecoder2.GetString(1580838830), prototype), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580838838), new StringFunctionLibrary(context, StringDecoder2.GetString(1580838838), prototype), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580838464), new StringFunctionLibrary(context, StringDecoder2.GetString(1580838464), prototype), Descriptor.DontEnum);
        prototype.AddWithFlags(StringDecoder2.GetString(1580448251), new StringFunctionLibrary(context, StringDecoder2.GetString(1580448251), prototype), Descriptor.DontEnum);
        prototype.AddEntry(new ControlWrapper(context, prototype, StringDecoder2.GetString(1580726757)));
    }

    /// <summary>
    /// With no text, wraps an empty string.
    /// </summary>
    public StringValue6 WrapString() => WrapString(string.Empty);
    /// <summary>
    /// Each call creates a new StringValue6 over the given text; most methods below reach this
    /// through GetSource().GetDomImplementation() instead of calling it directly.
    /// </summary>
    public StringValue6 WrapString(string value)
    {
        var text = value;

        return new StringValue6(text, GetValueNode());
    }

    /// <summary>
    /// Works both as a call and as an initializer: with no receiver, or with the receiver equal to
    /// call.__n3d10cfcd31aeb7b96c559e3f(), it returns a new wrapped string from the first
    /// argument's text (empty without arguments); otherwise it stores that text into the receiver
    /// with SetValue and returns the receiver itself, in both cases through
    /// call.__nd2a6476ea86c7374ef07e1ce.
    /// </summary>
    public override Operand Bind(CallInfo call, VariableScope thisObject, Operand[] args)
    {
        if (thisObject == null || thisObject as IRenderContext3 == call.__n3d10cfcd31aeb7b96c559e3f())
        {
            if (args.Length > 0)
                return call.__nd2a6476ea86c7374ef07e1ce(GetSource().GetDomImplementation().WrapString(args[0].ToString()));
            return call.__nd2a6476ea86c7374ef07e1ce(GetSource().GetDomImplementation().WrapString(string.Empty));
        }

        if (args.Length > 0)
            thisObject.SetValue(args[0].ToString());
        else
            thisObject.SetValue(string.Empty);

        return call.__nd2a6476ea86c7374ef07e1ce(thisObject);
    }

    /// <summary>
    /// When the replacement lacks the marker text it is returned untouched; otherwise each regex
    /// match inside it is swapped for the marker text itself, the matched text, the text before or
    /// after the match, or a group value. The fixed tokens are compared first, and only the rest
    /// are parsed as a number after their first character.
    /// </summary>
    private static string ExpandDollarTokens(string matched, string before, string after, string replacement, GroupCollection groups)
    {
        return replacement.Contains(StringDecoder2.GetString(1580711834))
            ? new Regex(
                    StringDecoder2.GetString(1580838504), RegexOptions.Compiled)
                .Replace(replacement, m =>
                {
                    // A group-number token whose number is 0, or any such token when there are no
                    // groups, is kept as literal text. Group lookup
                    // uses the groups argument, which is null on the plain-text path in
                    // ReplaceValues.
                    return m.Value == StringDecoder2.GetString(1580838770) ? StringDecoder2.GetString(1580711834) :
                            m.Value == StringDecoder2.GetString(1580838661) ? matched :
                            m.Value == StringDecoder2.GetString(1580838684) ? before :
                            m.Value == StringDecoder2.GetString(1580838679) ? after :
                            groups == null || int.Parse(m.Value.Substring(1)) == 0
                                ? m.Value
                                : groups[int.Parse(m.Value.Substring(1))].Value;
                })
            : replacement;
    }

    /// <summary>
    /// Returns a new wrapped copy of the receiver's text, not the receiver itself.
    /// </summary>
    public Operand WrapReceiver(VariableScope thisObject, Operand[] args) =>
        GetSource().GetDomImplementation().WrapString(thisObject.ToString());

    /// <summary>
    /// Same as WrapReceiver but for a StringValue6 argument; args is not read.
    /// </summary>
    public Operand WrapStringValue(StringValue6 value, Operand[] args) =>
        GetSource().GetDomImplementation().WrapString(value.ToString());

    /// <summary>
    /// Returns the one character at args[0] by calling Substring with the range [n, n + 1]; for
    /// "abc" and 1 the range is [1, 2] and the result is "b". A position past the end gives an
    /// empty string through Substring's clamping.
    /// </summary>
    public Operand SubstringAfter(VariableScope thisObject, Operand[] args)
    {
        var range = new Operand[2];
        range[0] = args[0];
        range[1] = GetSource().GetTextContent().CreateNumber(args[0].AsDouble() + 1);
        return Substring(thisObject, range);
    }

    /// <summary>
    /// The cast truncates the index, so 1.9 reads position 1; for "abc" and 1 the result is 98.
    /// Empty text or an index outside [0, Length - 1] returns GetSource().GetRange() instead of a
    /// number.
    /// </summary>
    public Operand CharCodeAt(VariableScope thisObject, Operand[] args)
    {
        string text = thisObject.ToString();
        int index = (int)args[0].AsDouble();
        if (text == string.Empty || index < 0 || index > text.Length - 1)
            return GetSource().GetRange();
        return GetSource().GetTextContent().CreateNumber(Convert.ToInt32(text[index]));
    }

    /// <summary>
    /// Each argument is rounded by Convert.ToUInt32 and turned into one UTF-16 char, so 72 and 105
    /// give "Hi"; no arguments give an empty string. Convert throws OverflowException for a
    /// negative value or one above 65535.
    /// </summary>
    public Operand FromCharCodes(VariableScope thisObject, Operand[] args)
    {
        string text = string.Empty;
        foreach (Operand code in args)
            text += Convert.ToChar(Convert.ToUInt32(code.AsDouble()));
        return GetSource().GetDomImplementation().WrapString(text);
    }

    /// <summary>
    /// Appends the receiver text and then each argument's text in order, so "a" with "b" and "c"
    /// gives "abc".
    /// </summary>
    public Operand ConcatValues(VariableScope thisObject, Operand[] args)
    {
        var builder = new StringBuilder();
        builder.Append(thisObject.ToString());
        for (int index = 0; index < args.Length; index++)
            builder.Append(args[index].ToString());
        return GetSource().GetDomImplementation().WrapString(builder.ToString());
    }

    /// <summary>
    /// A negative start is clamped to 0 and a fractional one truncated; an empty search returns the
    /// start clamped to Length (or 0 without a start), so "abc" with "" and 5 gives 3; a start at
    /// or past the end returns -1; otherwise String.IndexOf(string, int) searches with
    /// current-culture comparison, so "hello", "l", 3 gives 3.
    /// </summary>
    public Operand IndexOfValue(VariableScope thisObject, Operand[] args)
    {
        string text = thisObject.ToString();
        string search = args[0].ToString();
        int startIndex = args.Length > 1 ? Math.Max(0, (int)args[1].AsDouble()) : 0;
        return search == string.Empty
            ? (args.Length > 1
                ? GetSource().GetTextContent().CreateNumber(Math.Min(text.Length, startIndex))
                : GetSource().GetTextContent().CreateNumber(0))
            : (startIndex >= text.Length
                ? GetSource().GetTextContent().CreateNumber(-1)
                : GetSource().GetTextContent().CreateNumber(text.IndexOf(search, startIndex)));
    }

    public Operand LastIndexOfValue(VariableScope thisObject, Operand[] args)
    {
        string text = thisObject.ToString();
        string search = args[0].ToString();
        // Without a position the whole text is searched; the cut is the position clamped to
        // [0, Length] plus the search length, so an occurrence starting at the position still counts.
        int num = args.Length > 1 ? (int)args[1].AsDouble() : text.Length;
        // For "hello", "l" and position 2 the cut length is min(2 + 1, 5) = 3, so "hel" is
        // searched and the result is 2; position 0 cuts to "h" and gives -1.
        int length = Math.Min(Math.Min(Math.Max(num, 0), text.Length) + search.Length, text.Length);
        return GetSource().GetTextContent().CreateNumber(
            text.Substring(0, length).LastIndexOf(search));
    }

    /// <summary>
    /// String.CompareTo orders by the current culture, so only the sign is dependable: negative
    /// when the receiver sorts first, zero when equal, positive otherwise.
    /// </summary>
    public Operand CompareValues(VariableScope thisObject, Operand[] args)
    {
        return GetSource().GetTextContent().CreateNumber(thisObject.ToString().CompareTo(args[0].ToString()));
    }

    /// <summary>
    /// An argument carrying the same label the constructor gives to SetName is turned into a
    /// PatternFilter2 by gcaa with three false flags; any other argument must already be a
    /// PatternFilter2, or the cast throws InvalidCastException.
    /// </summary>
    public Operand MatchAll(VariableScope thisObject, Operand[] args)
    {
        PatternFilter2 pattern = args[0].GetLabel() == StringDecoder2.GetString(1581139911)
            ? GetSource().__naed06b7a787c5096e9898898().gcaa(args[0].ToString(), false, false, false)
            : (PatternFilter2)args[0];
        // A pattern whose IsEmpty() is false is handed to gcab with the receiver as the only
        // argument, and that result is returned as is.
        if (!pattern.IsEmpty())
            return GetSource().__naed06b7a787c5096e9898898().gcab(pattern, new Operand[1] { thisObject });
        // Otherwise each match's text is stored under keys 0, 1, 2 and so on, so "a1b2" with a
        // digit pattern gives "1" and "2"; with no match NullSource.bvon is returned instead of an
        // empty array.
        SparseArray matches = GetSource().GetCanvas().dtzc();
        MatchCollection matchCollection = Regex.Matches(thisObject.ToString(), pattern.GetPattern(), pattern.GetOptions());
        if (matchCollection.Count > 0)
        {
            int num = 0;
            foreach (Match m in matchCollection)
                matches[GetSource().GetTextContent().CreateNumber(num++)] = GetSource().GetDomImplementation().WrapString(m.Value);
            return matches;
        }

        return NullSource.bvon;
    }

    /// <summary>
    /// With no arguments the receiver text comes back unchanged; a missing replacement defaults to
    /// EmptyValue.eldy, and a replacement that is a PropertySpec is called for each match instead
    /// of being expanded as text.
    /// </summary>
    public Operand ReplaceValues(VariableScope thisObject, Operand[] args)
    {
        if (args.Length == 0)
            return GetSource().GetDomImplementation().WrapString(thisObject.ToString());

        var searchValue = args[0];

        Operand replaceValue = EmptyValue.eldy;
        if (args.Length > 1)
            replaceValue = args[1];

        var input = thisObject.ToString();
        var function = replaceValue as PropertySpec;

        // The pattern branch is chosen by the argument's label, the same label SplitValue tests.
        if (searchValue.GetLabel() == StringDecoder2.GetString(1580890685))
        {
            // When IsEmpty() is true every match is replaced from index 0 and the pattern's
            // position entry is reset to 0; otherwise one match is replaced, starting one before
            // the stored position and clamped at 0, so a stored 5 starts the search at index 4.
            int maxCount = ((PatternFilter2)args[0]).IsEmpty() ? int.MaxValue : 1;
            PatternFilter2 pattern = (PatternFilter2)args[0];
            int startAt = pattern.IsEmpty() ? 0 : Math.Max(0, (int)pattern[StringDecoder2.GetString(1580838723)].AsDouble() - 1);
            if (pattern.IsEmpty())
                pattern[StringDecoder2.GetString(1580838723)] = GetSource().GetTextContent().CreateNumber(0);
            // The callback receives the match text, each capture group (EmptyValue.eldy for a
            // group that did not take part), the match index and the whole input; its result is
            // read back through __nb451b400941a4cd64ab1d736() and used as the replacement text.
            if (function != null)
                return GetSource().GetDomImplementation().WrapString(((PatternFilter2)args[0]).ToRegex().Replace(
                    input,
                    m =>
                    {
                        var callArgs = new List<Operand>();
                        // Stores the match index plus one, so the next single-match replace with
                        // this pattern starts its search at this match's index.
                        if (!pattern.IsEmpty())
                            pattern[StringDecoder2.GetString(1580838723)] =
                                GetSource().GetTextContent()
                                    .CreateNumber(m.Index + 1);
                        callArgs.Add(GetSource().GetDomImplementation().WrapString(m.Value));
                        for (int index = 1; index < m.Groups.Count; ++index)
                            callArgs.Add(m.Groups[index].Success
                                ? GetSource().GetDomImplementation()
                                    .WrapString(m.Groups[index].Value)
                                : EmptyValue.eldy);
                        callArgs.Add(GetSource().GetTextContent().CreateNumber(m.Index));
                        callArgs.Add(GetSource().GetDomImplementation().WrapString(input));
                        GetSource().GetDocumentType()
                            .__n28ee4c80d8a147d1df36f80d(function, (Operand[])null,
                                callArgs.ToArray());
                        return GetSource().GetDocumentType().__nb451b400941a4cd64ab1d736()
                            .ToString();
                    },
                    maxCount,
                    startAt));
            // Each match is expanded by ExpandDollarTokens with the text before and after it and
            // its groups; Math.Min keeps the after slice within the input.
            var replacement = replaceValue.ToString();
            return GetSource().GetDomImplementation().WrapString(((PatternFilter2)args[0])
                .ToRegex().Replace(thisObject.ToString(),
                    m =>
                    {
                        if (!pattern.IsEmpty())
                            pattern[StringDecoder2.GetString(1580838723)] =
                                GetSource().GetTextContent()
                                    .CreateNumber(m.Index + 1);
                        return StringLibrary.ExpandDollarTokens(m.Value, input.Substring(0, m.Index),
                            input.Substring(Math.Min(input.Length, m.Index + m.Length)), replacement: replacement,
                            groups: m.Groups);
                    },
                    maxCount,
                    startAt));
        }

        // A non-pattern search value is found ordinally, and only its first occurrence is
        // replaced; with no occurrence the input comes back unchanged.
        var search = searchValue.ToString();
        var position = input.IndexOf(search, StringComparison.Ordinal);
        if (position != -1)
        {
            // The function here gets only the search text, its position and the input, with no
            // groups, and its result is read through __n519ffedfc2637b01f4fcee41().
            if (function != null)
            {
                var callArgs = new List<Operand>();
                callArgs.Add(GetSource().GetDomImplementation().WrapString(search));
                callArgs.Add(GetSource().GetTextContent().CreateNumber(position));
                callArgs.Add(GetSource().GetDomImplementation().WrapString(input));
                GetSource().GetDocumentType()
                    .__n28ee4c80d8a147d1df36f80d(function, (Operand[])null,
                        callArgs.ToArray());
                replaceValue = GetSource().GetDocumentType().__n519ffedfc2637b01f4fcee41();
                return GetSource().GetDomImplementation().WrapString(
                    input.Substring(0, position) +
                    replaceValue.ToString() +
                    input.Substring(position + search.Length));
            }

            // For "a-b-c" with "-" and "+", position is 1, giving "a" + "+" + "b-c" = "a+b-c".
            // Null groups make ExpandDollarTokens keep numbered tokens as literal text.
            var before = input.Substring(0, position);
            var after = input.Substring(position + search.Length);
            return GetSource().GetDomImplementation().WrapString(before + ExpandDollarTokens(search, before, after, replaceValue.ToString(), null) +
                                                             after);
        }

        return GetSource().GetDomImplementation().WrapString(input);
    }

    /// <summary>
    /// A text argument is turned into a PatternFilter2 by gcaa and written back into args[0], so
    /// the caller's array holds the pattern afterwards. The result is the index of the first match
    /// from the start of the text, or -1.
    /// </summary>
    public Operand SearchPattern(VariableScope thisObject, Operand[] args)
    {
        if (args[0].GetLabel() == StringDecoder2.GetString(1581139911))
            args[0] = GetSource().__naed06b7a787c5096e9898898()
                .gcaa(args[0].ToString(), false, false, false);
        var match = ((PatternFilter2)args[0]).ToRegex().Match(thisObject.ToString());
        return match == null || !match.Success
            ? GetSource().GetTextContent().CreateNumber(-1)
            : GetSource().GetTextContent().CreateNumber(match.Index);
    }

    /// <summary>
    /// A negative start or end counts from the end, both are clamped to [0, Length], fractions are
    /// truncated, and an end before the start gives an empty string: for "hello", (-3) gives start
    /// 2 and "llo", (1, -1) gives end 4 and "ell", and (3, 1) gives "".
    /// </summary>
    public Operand SliceValue(VariableScope thisObject, Operand[] args)
    {
        string input = thisObject.ToString();
        int startIndex = (int)args[0].AsDouble();
        int num = input.Length;
        if (args.Length > 1)
        {
            num = (int)args[1].AsDouble();
            if (num < 0)
                num = input.Length + num;
        }

        if (startIndex < 0)
            startIndex = input.Length + startIndex;
        startIndex = Math.Min(Math.Max(startIndex, 0), input.Length);
        num = Math.Min(Math.Max(num, startIndex), input.Length);
        return GetSource().GetDomImplementation()
            .WrapString(input.Substring(startIndex, num - startIndex));
    }

    /// <summary>
    /// With no argument, or EmptyValue.eldy as the separator, the whole input is stored as a single
    /// entry under one fixed key.
    /// </summary>
    public Operand SplitValue(VariableScope thisObject, Operand[] args)
    {
        ScriptValue parts = GetSource().GetCanvas().dtzc();
        string input = thisObject.ToString();
        if (args.Length == 0 || args[0] == EmptyValue.eldy)
        {
            parts[StringDecoder2.GetString(1580706923)] = GetSource().GetDomImplementation().WrapString(input);
            return parts;
        }

        Operand separator = args[0];
        // The limit caps the number of entries kept; Convert.ToInt32 rounds it, and a negative
        // value keeps them all.
        int limit = args.Length > 1 ? Convert.ToInt32(args[1].AsDouble()) : int.MaxValue;
        string[] pieces;
        // A pattern separator uses Regex.Split, so captured groups in the pattern also appear
        // among the pieces; any other separator is turned into text and split exactly, keeping
        // empty pieces, so "a,,b" on "," gives "a", "", "b".
        if (separator.GetLabel() == StringDecoder2.GetString(1580890685))
            pieces = ((PatternFilter2)args[0]).ToRegex().Split(input);
        else
            pieces = input.Split(new string[1] { separator.ToString() },
                StringSplitOptions.None);
        // Pieces are stored under "0", "1" and so on until the limit; a limit of 2 on "a,b,c"
        // keeps "a" and "b", and a limit of 0 keeps none.
        for (int index = 0; index < pieces.Length && (limit < 0 || index < limit); ++index)
            parts[index.ToString()] =
                GetSource().GetDomImplementation().WrapString(pieces[index]);
        return parts;
    }

    /// <summary>
    /// Arguments are rounded by Convert.ToInt32 with banker's rounding, so 2.5 becomes 2, and NaN
    /// or a missing value keeps the defaults 0 and Length. For "hello", (3, 1) selects "el" and (1,
    /// 99) selects "ello".
    /// </summary>
    public Operand Substring(VariableScope thisObject, Operand[] args)
    {
        var input = thisObject.ToString();
        var startIndex = 0;
        int num = input.Length;
        if (args.Length != 0 && !double.IsNaN(args[0].AsDouble()))
            startIndex = Convert.ToInt32(args[0].AsDouble());
        if (args.Length > 1 && args[1] != EmptyValue.eldy && !double.IsNaN(args[1].AsDouble()))
            num = Convert.ToInt32(args[1].AsDouble());
        // The start is clamped to Length, so a start past the end gives an empty string.
        startIndex = Math.Min(Math.Max(startIndex, 0), input.Length);
        num = Math.Min(Math.Max(num, 0), input.Length);
        // An end below the start is swapped with it, as both bound the same range.
        var str = input.Substring(Math.Min(startIndex, num), Math.Abs(num - startIndex));
        return WrapString(str);
    }

    /// <summary>
    /// For "hello", (1, 3) gives "ell" and (1, 99) gives "ello"; empty input gives an empty result
    /// because both bounds clamp to 0.
    /// </summary>
    public Operand Substr(VariableScope thisObject, Operand[] args)
    {
        string input = thisObject.ToString();
        int startIndex = 0;
        int num = input.Length;
        if (args.Length != 0 && !double.IsNaN(args[0].AsDouble()))
            startIndex = Convert.ToInt32(args[0].AsDouble());
        if (args.Length > 1 && args[1] != EmptyValue.eldy && !double.IsNaN(args[1].AsDouble()))
            num = Convert.ToInt32(args[1].AsDouble());
        // The second argument is a count, clamped to the text left after the start.
        startIndex = Math.Min(Math.Max(startIndex, 0), Math.Max(0, input.Length - 1));
        // The start was capped at Length - 1 rather than Length, so for "hello" a start of 9
        // becomes 4 and a count of 1 returns "o".
        num = Math.Min(Math.Max(num, 0), input.Length - startIndex);
        string str = input.Substring(startIndex, num);
        return WrapString(str);
    }

    /// <summary>
    /// ToLowerInvariant ignores the current culture, while LowerCase below uses ToLower, which
    /// follows it; the two can differ for culture-specific letters.
    /// </summary>
    public Operand LowerCaseInvariant(VariableScope thisObject, Operand[] args)
    {
        var text = thisObject.ToString();
        return GetSource().GetDomImplementation()
            .WrapString(text.ToLowerInvariant());
    }

    public Operand LowerCase(VariableScope thisObject, Operand[] args)
    {
        return GetSource().GetDomImplementation()
            .WrapString(thisObject.ToString().ToLower());
    }

    /// <summary>
    /// Uses invariant casing; UpperCase below follows the current culture instead.
    /// </summary>
    public Operand UpperCaseInvariant(VariableScope thisObject, Operand[] args)
    {
        var text = thisObject.ToString();
        return GetSource().GetDomImplementation()
            .WrapString(text.ToUpperInvariant());
    }

    public Operand UpperCase(VariableScope thisObject, Operand[] args)
    {
        var text = thisObject.ToString();
        return GetSource().GetDomImplementation().WrapString(text.ToUpper());
    }

    /// <summary>
    /// Counts UTF-16 code units, so a character outside the Basic Multilingual Plane adds 2.
    /// </summary>
    public Operand GetLength(VariableScope thisObject)
    {
        var text = thisObject.ToString();
        return GetSource().GetTextContent().CreateNumber(text.Length);
    }
}
