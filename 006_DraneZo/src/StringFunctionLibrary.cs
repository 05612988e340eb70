/*
 * Implements script string methods for one named function. Bind compares the stored name with
 * decoded strings, runs the matching method, hands the result to the call info and returns it, and
 * throws ScriptException for an unknown name. Each method reads the receiver through
 * scope.ToString() and wraps its result through the render context. Regex replacement goes through
 * static fields: Replace2 stores the pattern, context, text and callback or replacement before
 * calling Regex.Replace, and the static evaluators read them back, so these fields are shared by
 * all instances.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using DraneZo;

internal sealed class StringFunctionLibrary : PropertySpec
{
	/// <summary>
	/// This field and the two below are set by ExpandReplacement just before ExpandToken runs,
	/// which reads them to fill in tokens.
	/// </summary>
	private static string matchedText;

	private static string precedingText;

	private static string followingText;

	private static string replacementPattern;

	/// <summary>
	/// Groups of the current match. It is null for a plain-text search, which makes ExpandToken
	/// leave numbered tokens as written.
	/// </summary>
	private static GroupCollection matchGroups;

	/// <summary>
	/// activePattern, activeContext, sourceText and replaceCallback are set by Replace2 before a
	/// regex replace and read by the evaluators for each match.
	/// </summary>
	private static PatternFilter2 activePattern;

	private static IRenderContext3 activeContext;

	private static string sourceText;

	private static PropertySpec replaceCallback;

	/// <summary>
	/// Replacement string that ExpandMatch uses for a regex replace without a callback.
	/// </summary>
	private static string replacementText;

	private IRenderContext3 context;

	public StringFunctionLibrary(IRenderContext3 context, string name, ScriptValue value)
		: base(value)
	{
		SetName(name);
		this.context = context;
	}

	/// <summary>
	/// Maps one token found by the regex in ExpandReplacement. Four decoded strings select a fixed
	/// string, the match, the text before it or the text after it. Any other token is read from its
	/// second character on as a group number, and int.Parse throws if those characters are not
	/// digits.
	/// </summary>
	private static string ExpandToken(Match match)
	{
		if (match.Value == StringDecoder2.GetString(1580838770))
		{
			return StringDecoder2.GetString(1580711834);
		}
		if (match.Value == StringDecoder2.GetString(1580838661))
		{
			return matchedText;
		}
		if (match.Value == StringDecoder2.GetString(1580838684))
		{
			return precedingText;
		}
		if (match.Value == StringDecoder2.GetString(1580838679))
		{
			return followingText;
		}
		int num = int.Parse(match.Value.Substring(1));
		// Group 0 or a null group collection returns the token unchanged. A number beyond the
		// group count gives an empty string, because GroupCollection returns an unsuccessful group
		// for it.
		if (num != 0 && matchGroups != null)
		{
			return matchGroups[num].Value;
		}
		return match.Value;
	}

	/// <summary>
	/// Calls the script callback for one regex match. The arguments are the matched text, each
	/// capture group (an unmatched group becomes EmptyValue.eldy), the match index and the whole
	/// source text. It returns the string form of the value read back from GetDocumentType().
	/// </summary>
	private static string InvokeReplacer(Match match)
	{
		// Saves the shared fields and restores them after the callback, because the callback may
		// run another replace that overwrites them.
		PatternFilter2 savedPattern = activePattern;
		IRenderContext3 savedContext = activeContext;
		string savedSource = sourceText;
		PropertySpec savedCallback = replaceCallback;
		List<ScriptValue> list = new List<ScriptValue>();
		if (!activePattern.IsEmpty())
		{
			// For a non-empty pattern, an entry under a decoded key is set to the match index plus
			// one, so a match at index 4 stores 5.
			activePattern[StringDecoder2.GetString(1580838723)] = activeContext.GetTextContent().CreateNumber(match.Index + 1);
		}
		list.Add(activeContext.GetDomImplementation().WrapString(match.Value));
		for (int i = 1; i < match.Groups.Count; i++)
		{
			if (match.Groups[i].Success)
			{
				list.Add(activeContext.GetDomImplementation().WrapString(match.Groups[i].Value));
			}
			else
			{
				list.Add(EmptyValue.eldy);
			}
		}
		list.Add(activeContext.GetTextContent().CreateNumber(match.Index));
		list.Add(activeContext.GetDomImplementation().WrapString(sourceText));
		Operand[] array = new Operand[list.Count];
		int num = 0;
		// The list is copied into an array because the call takes Operand[].
		foreach (Operand item in list)
		{
			array[num++] = item;
		}
		activeContext.GetDocumentType().__n28ee4c80d8a147d1df36f80d(replaceCallback, null, array);
		activePattern = savedPattern;
		activeContext = savedContext;
		sourceText = savedSource;
		replaceCallback = savedCallback;
		return activeContext.GetDocumentType().__nb451b400941a4cd64ab1d736().ToString();
	}

	/// <summary>
	/// Evaluator for a regex replace without a callback. It updates the pattern's index entry as
	/// InvokeReplacer does, then expands replacementText using the parts of sourceText before and
	/// after this match.
	/// </summary>
	private static string ExpandMatch(Match match)
	{
		if (!activePattern.IsEmpty())
		{
			activePattern[StringDecoder2.GetString(1580838723)] = activeContext.GetTextContent().CreateNumber(match.Index + 1);
		}
		// Math.Min keeps Substring inside the text; for a match at the end, the following part is
		// empty.
		string num = sourceText.Substring(System.Math.Min(sourceText.Length, match.Index + match.Length));
		return ExpandReplacement(match.Value, sourceText.Substring(0, match.Index), num, replacementText, match.Groups);
	}

	/// <summary>
	/// Returns the replacement unchanged unless it contains a decoded marker string. Otherwise it
	/// stores the parts in the static fields and rewrites every token the regex finds through
	/// ExpandToken.
	/// </summary>
	private static string ExpandReplacement(string matched, string before, string after, string replacement, GroupCollection groups)
	{
		if (replacement.IndexOf(StringDecoder2.GetString(1580711834)) != -1)
		{
			matchedText = matched;
			precedingText = before;
			followingText = after;
			replacementPattern = replacement;
			matchGroups = groups;
			Regex regex = new Regex(StringDecoder2.GetString(1580838504), RegexOptions.Compiled);
			return regex.Replace(replacement, ExpandToken);
		}
		return replacement;
	}

	/// <summary>
	/// Builds a result object from dtzc() with entries keyed "0", "1" and so on. With no separator,
	/// or an EmptyValue.eldy separator, the whole text goes under one decoded key instead.
	/// </summary>
	public Operand Split2(VariableScope scope, Operand[] iArgs)
	{
		int num = 0;
		ScriptValue result = context.GetCanvas().dtzc();
		string text = scope.ToString();
		if (iArgs.Length == 0 || iArgs[0] == EmptyValue.eldy)
		{
			result[StringDecoder2.GetString(1580706923)] = context.GetDomImplementation().WrapString(text);
			return result;
		}
		Operand separator = iArgs[0];
		// The optional second argument caps the number of entries kept, and a negative one keeps
		// them all; without it the limit is int.MaxValue.
		int num2 = ((iArgs.Length > 1) ? System.Convert.ToInt32(iArgs[1].AsDouble()) : int.MaxValue);
		// A separator whose label equals a decoded string splits by its regex; any other separator
		// splits on its string form and keeps empty pieces. Splitting "a,,b" on "," gives "a", "",
		// "b", and a limit of 2 keeps "a" and "".
		string[] array = ((!(separator.GetLabel() == StringDecoder2.GetString(1580890685))) ? text.Split(new string[1] { separator.ToString() }, StringSplitOptions.None) : ((PatternFilter2)iArgs[0]).ToRegex().Split(text));
		for (num = 0; num < array.Length && (num2 < 0 || num < num2); num++)
		{
			result[num.ToString()] = context.GetDomImplementation().WrapString(array[num]);
		}
		return result;
	}

	/// <summary>
	/// With no arguments it returns the text, and a missing replacement defaults to
	/// EmptyValue.eldy. A non-pattern search replaces only the first occurrence, while a pattern
	/// search goes through Regex.Replace with a count and start taken from the pattern.
	/// </summary>
	public Operand Replace2(VariableScope scope, Operand[] iArgs)
	{
		if (iArgs.Length == 0)
		{
			return context.GetDomImplementation().WrapString(scope.ToString());
		}
		Operand search = iArgs[0];
		Operand replacement = EmptyValue.eldy;
		if (iArgs.Length > 1)
		{
			replacement = iArgs[1];
		}
		string text = scope.ToString();
		// A PropertySpec replacement is called as a function; any other replacement is used as
		// text.
		PropertySpec callback = replacement as PropertySpec;
		if (!(search.GetLabel() == StringDecoder2.GetString(1580890685)))
		{
			string value = search.ToString();
			// Uses an ordinal IndexOf; when nothing is found the
			// text is returned unchanged.
			int num = text.IndexOf(value, StringComparison.Ordinal);
			if (num != -1)
			{
				if (callback != null)
				{
					List<ScriptValue> list = new List<ScriptValue>
					{
						context.GetDomImplementation().WrapString(value),
						context.GetTextContent().CreateNumber(num),
						context.GetDomImplementation().WrapString(text)
					};
					Operand[] array = new Operand[list.Count];
					int num2 = 0;
					foreach (Operand item in list)
					{
						array[num2++] = item;
					}
					// The callback receives the found text, its index and the whole text, and the
					// value read back from GetDocumentType() replaces the occurrence.
					context.GetDocumentType().__n28ee4c80d8a147d1df36f80d(callback, null, array);
					replacement = context.GetDocumentType().__n519ffedfc2637b01f4fcee41();
					return context.GetDomImplementation().WrapString(text.Substring(0, num) + replacement.ToString() + text.Substring(num + value.Length));
				}
				string text2 = text.Substring(0, num);
				string text3 = text.Substring(num + value.Length);
				// No groups are passed here, so ExpandToken leaves a numbered token as
				// written.
				string text4 = ExpandReplacement(value, text2, text3, replacement.ToString(), null);
				return context.GetDomImplementation().WrapString(text2 + text4 + text3);
			}
			return context.GetDomImplementation().WrapString(text);
		}
		// A non-empty pattern replaces one match, searching from its stored index entry minus one
		// (never below 0), so a stored 5 starts at 4. An empty pattern replaces every match from
		// position 0 and has that entry set to 0.
		int maxValue = ((!((PatternFilter2)iArgs[0]).IsEmpty()) ? 1 : int.MaxValue);
		PatternFilter2 pattern = (PatternFilter2)iArgs[0];
		int num3 = (pattern.IsEmpty() ? 0 : System.Math.Max(0, (int)pattern[StringDecoder2.GetString(1580838723)].AsDouble() - 1));
		if (pattern.IsEmpty())
		{
			pattern[StringDecoder2.GetString(1580838723)] = context.GetTextContent().CreateNumber(0.0);
		}
		if (callback != null)
		{
			// The static fields must be set before Regex.Replace, because InvokeReplacer reads
			// them for each match.
			activePattern = pattern;
			activeContext = context;
			sourceText = text;
			replaceCallback = callback;
			string input = ((PatternFilter2)iArgs[0]).ToRegex().Replace(text, InvokeReplacer, maxValue, num3);
			return context.GetDomImplementation().WrapString(input);
		}
		replacementText = replacement.ToString();
		activePattern = pattern;
		activeContext = context;
		sourceText = text;
		string input2 = ((PatternFilter2)iArgs[0]).ToRegex().Replace(scope.ToString(), ExpandMatch, maxValue, num3);
		return context.GetDomImplementation().WrapString(input2);
	}

	public Operand PassThroughText(VariableScope scope, Operand[] iArgs)
	{
		return context.GetDomImplementation().WrapString(scope.ToString());
	}

	public Operand ExtractValues(VariableScope scope, Operand[] iArgs)
	{
		// An argument whose label equals a decoded string is first passed to gcaa with three false
		// flags. The matches come back from gcab as a SparseArray and are copied by numeric index
		// into a new dtzc array; no matches returns EmptyValue.eldy.
		PatternFilter2 pattern = ((iArgs[0].GetLabel() == StringDecoder2.GetString(1581139911)) ? context.__naed06b7a787c5096e9898898().gcaa(iArgs[0].ToString(), false, false, false) : ((PatternFilter2)iArgs[0]));
		SparseArray matches = (SparseArray)context.__naed06b7a787c5096e9898898().gcab(pattern, new Operand[] { scope });
		if (matches.EntryCount() == 0)
		{
			return EmptyValue.eldy;
		}
		Operand[] array = new Operand[matches.EntryCount()];
		for (int i = 0; i < matches.EntryCount(); i++)
		{
			array[i] = matches[context.GetTextContent().CreateNumber(i)];
		}
		return context.GetCanvas().dtzc(array);
	}

	public Operand CompareTo2(VariableScope scope, Operand[] iArgs)
	{
		// The number is negative, zero or positive, following culture-sensitive string.CompareTo.
		return context.GetTextContent().CreateNumber(scope.ToString().CompareTo(iArgs[0].ToString()));
	}

	/// <summary>
	/// Both ends are clamped so Substring never throws for out-of-range numbers. For "abcdef" with
	/// arguments (2, 99) the result is "cdef". An end before the start is swapped with it.
	/// </summary>
	public Operand SubstringRange(VariableScope scope, Operand[] iArgs)
	{
		string text = scope.ToString();
		int startIndex = 0;
		int num = text.Length;
		// A NaN argument keeps the default, which is start 0 and end at the text length; a second
		// argument equal to EmptyValue.eldy is ignored too.
		if (iArgs.Length != 0 && !double.IsNaN(iArgs[0].AsDouble()))
		{
			// Convert.ToInt32 rounds halves to even, so 2.5 gives 2 and 3.5 gives 4, and it throws
			// OverflowException outside the int range.
			startIndex = System.Convert.ToInt32(iArgs[0].AsDouble());
		}
		if (iArgs.Length > 1 && iArgs[1] != EmptyValue.eldy && !double.IsNaN(iArgs[1].AsDouble()))
		{
			num = System.Convert.ToInt32(iArgs[1].AsDouble());
		}
		startIndex = System.Math.Min(System.Math.Max(startIndex, 0), text.Length);
		num = System.Math.Min(System.Math.Max(num, 0), text.Length);
		// Using the smaller end as the start and the distance as the length swaps reversed ends:
		// (4, 1) on "abcdef" gives "bcd".
		text = text.Substring(System.Math.Min(startIndex, num), System.Math.Abs(num - startIndex));
		return context.GetDomImplementation().WrapString(text);
	}

	/// <summary>
	/// Same start as SubstringRange; the second argument is a count, clamped to the text left
	/// after the start.
	/// </summary>
	public Operand ClampedSubstring(VariableScope scope, Operand[] iArgs)
	{
		string text = scope.ToString();
		int startIndex = 0;
		int num = text.Length;
		if (iArgs.Length != 0 && !double.IsNaN(iArgs[0].AsDouble()))
		{
			startIndex = System.Convert.ToInt32(iArgs[0].AsDouble());
		}
		if (iArgs.Length > 1 && iArgs[1] != EmptyValue.eldy && !double.IsNaN(iArgs[1].AsDouble()))
		{
			num = System.Convert.ToInt32(iArgs[1].AsDouble());
		}
		startIndex = System.Math.Min(System.Math.Max(startIndex, 0), text.Length);
		// For "abcdef" with (4, 10) the count is clamped to 2, giving "ef"; a negative count gives
		// an empty string.
		num = System.Math.Min(System.Math.Max(num, 0), text.Length - startIndex);
		text = text.Substring(startIndex, num);
		return context.GetDomImplementation().WrapString(text);
	}

	public Operand IndexOfMatch(VariableScope scope, Operand[] iArgs)
	{
		// A matching string argument is replaced inside iArgs itself, so the caller's array holds
		// the pattern afterwards.
		if (iArgs[0].GetLabel() == StringDecoder2.GetString(1581139911))
		{
			iArgs[0] = context.__naed06b7a787c5096e9898898().gcaa(iArgs[0].ToString(), false, false, false);
		}
		Match match = ((PatternFilter2)iArgs[0]).ToRegex().Match(scope.ToString());
		if (match != null && match.Success)
		{
			return context.GetTextContent().CreateNumber(match.Index);
		}
		return context.GetTextContent().CreateNumber(-1.0);
	}

	public Operand PassThroughString(StringValue6 value, Operand[] iArgs)
	{
		return context.GetDomImplementation().WrapString(value.ToString());
	}

	/// <summary>
	/// Appends each argument's string form after the text; with no arguments it returns the text
	/// alone.
	/// </summary>
	public Operand Concat(VariableScope scope, Operand[] iArgs)
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(scope.ToString());
		for (int i = 0; i < iArgs.Length; i++)
		{
			stringBuilder.Append(iArgs[i].ToString());
		}
		return context.GetDomImplementation().WrapString(stringBuilder.ToString());
	}

	public Operand SubstringFromStart(VariableScope scope, Operand[] iArgs)
	{
		// Passes (n, n + 1) to SubstringRange, so "abc" with 1 gives "b" and an index out of range
		// gives an empty string. A NaN index makes both arguments NaN, so SubstringRange falls
		// back to the whole text.
		Operand[] obj = new Operand[2] { iArgs[0], null };
		obj[1] = context.GetTextContent().CreateNumber(iArgs[0].AsDouble() + 1.0);
		return SubstringRange(scope, obj);
	}

	public Operand CharCodeAt(VariableScope scope, Operand[] iArgs)
	{
		string text = scope.ToString();
		// The cast truncates toward zero, so 1.9 reads index 1.
		int num = (int)iArgs[0].AsDouble();
		// An index past the end returns the range value instead of a number. A negative index is
		// treated the same way.
		if (string.IsNullOrEmpty(text) || num < 0 || num > text.Length - 1)
		{
			return context.GetRange();
		}
		// Returns the UTF-16 code unit, so a character outside the Basic Multilingual Plane yields
		// one surrogate half.
		return context.GetTextContent().CreateNumber(System.Convert.ToInt32(text[num]));
	}

	public Operand LastIndexOfText(VariableScope scope, Operand[] iArgs)
	{
		string text = scope.ToString();
		string text2 = iArgs[0].ToString();
		// Truncates the text to the given position, clamped to the text, plus the search length
		// before searching backwards, so an occurrence starting at the position still counts.
		int num = System.Math.Min(System.Math.Max((iArgs.Length > 1) ? ((int)iArgs[1].AsDouble()) : text.Length, 0), text.Length);
		// For "abcabc" with search "bc" and position 1, the text is cut to "abc" and the result is
		// 1.
		return context.GetTextContent().CreateNumber(text.Substring(0, System.Math.Min(num + text2.Length, text.Length)).LastIndexOf(text2));
	}

	public Operand IndexOfText(VariableScope scope, Operand[] iArgs)
	{
		string text = scope.ToString();
		string text2 = iArgs[0].ToString();
		// The start is truncated and floored at 0. An empty search returns that start clamped to
		// the text length, or 0 when no start is given.
		int num = ((iArgs.Length > 1) ? System.Math.Max(0, (int)iArgs[1].AsDouble()) : 0);
		if (string.IsNullOrEmpty(text2))
		{
			if (iArgs.Length > 1)
			{
				return context.GetTextContent().CreateNumber(System.Math.Min(text.Length, num));
			}
			return context.GetTextContent().CreateNumber(0.0);
		}
		// A start at or past the end returns -1; otherwise culture-sensitive IndexOf searches from
		// the start.
		if (num >= text.Length)
		{
			return context.GetTextContent().CreateNumber(-1.0);
		}
		return context.GetTextContent().CreateNumber(text.IndexOf(text2, num));
	}

	public Operand LowerCaseInvariant(VariableScope scope, Operand[] iArgs)
	{
		return context.GetDomImplementation().WrapString(scope.ToString().ToLowerInvariant());
	}

	/// <summary>
	/// ToLower and ToUpper use the current culture, unlike the invariant versions; in a Turkish
	/// culture "I" lowers to a dotless i.
	/// </summary>
	public Operand ToLowerCase(VariableScope scope, Operand[] iArgs)
	{
		return context.GetDomImplementation().WrapString(scope.ToString().ToLower());
	}

	public Operand ToUpperCaseInvariant(VariableScope scope, Operand[] iArgs)
	{
		return context.GetDomImplementation().WrapString(scope.ToString().ToUpperInvariant());
	}

	public Operand ToUpperCase(VariableScope scope, Operand[] iArgs)
	{
		string text = scope.ToString();
		return context.GetDomImplementation().WrapString(text.ToUpper());
	}

	public Operand Length(VariableScope scope)
	{
		string text = scope.ToString();
		return context.GetTextContent().CreateNumber(text.Length);
	}

	/// <summary>
	/// A negative start or end counts back from the end, then both are clamped and the end is kept
	/// at or after the start. On "abcdef", (-3) gives "def", (1, -1) gives "bcde" and (4, 2) gives
	/// "".
	/// </summary>
	public Operand SliceText(VariableScope scope, Operand[] iArgs)
	{
		string text = scope.ToString();
		int num = (int)iArgs[0].AsDouble();
		int num2 = text.Length;
		if (iArgs.Length > 1)
		{
			num2 = (int)iArgs[1].AsDouble();
			if (num2 < 0)
			{
				num2 = text.Length + num2;
			}
		}
		if (num < 0)
		{
			num = text.Length + num;
		}
		num = System.Math.Min(System.Math.Max(num, 0), text.Length);
		num2 = System.Math.Min(System.Math.Max(num2, num), text.Length);
		return context.GetDomImplementation().WrapString(text.Substring(num, num2 - num));
	}

	public Operand FromCharCodes(VariableScope scope, Operand[] iArgs)
	{
		string text = string.Empty;
		foreach (Operand code in iArgs)
		{
			// Each number passes through Convert.ToUInt32, which throws OverflowException for
			// values that round below zero, and then Convert.ToChar, which throws above 65535.
			text += System.Convert.ToChar(System.Convert.ToUInt32(code.AsDouble()));
		}
		return context.GetDomImplementation().WrapString(text);
	}

	public override Operand Bind(CallInfo callInfo, VariableScope scope, Operand[] iArgs)
	{
		Operand result;
		if (GetName() == StringDecoder2.GetString(1580889783))
		{
			result = Length(scope);
		}
		else if (GetName() == StringDecoder2.GetString(1580838715))
		{
			result = Split2(scope, iArgs);
		}
		else if (GetName() == StringDecoder2.GetString(1580436775))
		{
			result = Replace2(scope, iArgs);
		}
		else if (GetName() == StringDecoder2.GetString(1580888417))
		{
			result = PassThroughText(scope, iArgs);
		}
		else if (GetName() == StringDecoder2.GetString(1580888438))
		{
			result = PassThroughText(scope, iArgs);
		}
		else if (GetName() == StringDecoder2.GetString(1581031278))
		{
			result = ExtractValues(scope, iArgs);
		}
		else if (GetName() == StringDecoder2.GetString(1580838863))
		{
			result = CompareTo2(scope, iArgs);
		}
		else if (GetName() == StringDecoder2.GetString(1580838875))
		{
			result = SubstringRange(scope, iArgs);
		}
		else if (GetName() == StringDecoder2.GetString(1580838891))
		{
			result = ClampedSubstring(scope, iArgs);
		}
		else if (GetName() == StringDecoder2.GetString(1580438456))
		{
			result = IndexOfMatch(scope, iArgs);
		}
		else if (GetName() == StringDecoder2.GetString(1580889037))
		{
			// A receiver that is not a StringValue6 reaches PassThroughString as null.
			result = PassThroughString(scope as StringValue6, iArgs);
		}
		else if (GetName() == StringDecoder2.GetString(1580236791))
		{
			result = Concat(scope, iArgs);
		}
		else if (GetName() == StringDecoder2.GetString(1580838910))
		{
			result = SubstringFromStart(scope, iArgs);
		}
		else if (GetName() == StringDecoder2.GetString(1580838797))
		{
			result = CharCodeAt(scope, iArgs);
		}
		else if (GetName() == StringDecoder2.GetString(1580888520))
		{
			result = LastIndexOfText(scope, iArgs);
		}
		else if (GetName() == StringDecoder2.GetString(1580888378))
		{
			result = IndexOfText(scope, iArgs);
		}
		else if (GetName() == StringDecoder2.GetString(1580838812))
		{
			result = LowerCaseInvariant(scope, iArgs);
		}
		else if (GetName() == StringDecoder2.GetString(1580838830))
		{
			result = ToLowerCase(scope, iArgs);
		}
		else if (GetName() == StringDecoder2.GetString(1580838838))
		{
			result = ToUpperCaseInvariant(scope, iArgs);
		}
		else if (GetName() == StringDecoder2.GetString(1580838464))
		{
			result = ToUpperCase(scope, iArgs);
		}
		else if (GetName() == StringDecoder2.GetString(1580448251))
		{
			result = SliceText(scope, iArgs);
		}
		else
		{
			if (!(GetName() == StringDecoder2.GetString(1580838702)))
			{
				throw new ScriptException(StringDecoder2.GetString(1580891791));
			}
			result = FromCharCodes(scope, iArgs);
		}
		// The result is passed to callInfo before it is returned.
		callInfo.__nd2a6476ea86c7374ef07e1ce(result);
		return result;
	}

	public override string ToString()
	{
		return string.Format(StringDecoder2.GetString(1580888175), GetName());
	}
}
