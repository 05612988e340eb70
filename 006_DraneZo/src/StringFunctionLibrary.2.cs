/*
 * Implements string built-ins for a script engine, plus several small document-model helpers. Each
 * StringFunctionLibrary instance is named at construction, and RegisterVisitor picks the operation
 * by comparing that name with looked-up strings. The chosen operation runs on the receiver text
 * taken from parameterInfo, and the result is handed to the stack frame and returned. Regex
 * replacement passes state to static MatchEvaluator callbacks through static fields, so those
 * fields are set before each Regex.Replace call, and InvokeReplacer restores them after calling
 * the script function. The remaining types are a resolver that returns either the document root
 * dictionary or a lazily built font dictionary, an ASN.1 algorithm/parameters pair, a singleton
 * holder, an empty guarded operation, and a content tree that nests operators inside
 * marked-content groups.
 */
using DraneZo.Operators;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

internal sealed class StringFunctionLibrary : NamedListNode
{
	/// <summary>
	/// Engine whose prototypes create every string, number and array this library returns.
	/// </summary>
	private IPageContext2 engine;

	/// <summary>
	/// matchedText, textBefore, textAfter and matchGroups are filled by ExpandReplacement just
	/// before ExpandToken runs, because a MatchEvaluator receives only the Match. Being static,
	/// they are shared by every instance.
	/// </summary>
	private static string matchedText;

	private static string textBefore;

	private static string textAfter;

	private static string replacementTemplate;

	private static GroupCollection matchGroups;

	/// <summary>
	/// activeRegex, activeEngine and inputText are set by Replace2 before a regex replace and read
	/// by ReplaceMatch and InvokeReplacer. replacerFunction is used only on the function path.
	/// </summary>
	private static MatchObject activeRegex;

	private static IPageContext2 activeEngine;

	private static string inputText;

	private static NamedListNode replacerFunction;

	/// <summary>
	/// Replacement text that Replace2 sets for ReplaceMatch on the regex path.
	/// </summary>
	private static string replacementText;

	public StringFunctionLibrary(IPageContext2 interpreter, string name, ScriptValue lexContext)
		: base(lexContext)
	{
		SetName(name);
		engine = interpreter;
	}

	/// <summary>
	/// Maps one token found by ExpandReplacement's pattern to its text. Four fixed tokens map to a
	/// fixed looked-up string, the matched text, the text before the match and the text after it.
	/// Any other token is read as one marker character followed by a group number.
	/// </summary>
	private static string ExpandToken(Match ma)
	{
		string value = ma.Value;
		if (StringTable5.Lookup(-844372729) == value)
		{
			return StringTable5.Lookup(-844751169);
		}
		if (StringTable5.Lookup(-844372722) == value)
		{
			return matchedText;
		}
		if (StringTable5.Lookup(-844372715) == value)
		{
			return textBefore;
		}
		if (StringTable5.Lookup(-844372708) == value)
		{
			return textAfter;
		}
		// Drops the first character and parses the rest. Group 0, or a call without groups (the
		// literal-string path of Replace2 passes null), leaves the token as written.
		int num = int.Parse(ma.Value.Substring(1));
		if (num == 0 || matchGroups == null)
		{
			return ma.Value;
		}
		// A number past the last group yields an empty string, since the GroupCollection indexer
		// returns an unsuccessful group for it.
		return matchGroups[num].Value;
	}

	/// <summary>
	/// MatchEvaluator for a function replacement. It calls replacerFunction with the matched text,
	/// each capture group (undefined when the group did not take part), the match index and the
	/// whole input, and uses the text left afterwards as the replacement.
	/// </summary>
	private static string InvokeReplacer(Match ma)
	{
		List<ScriptValue> list = new List<ScriptValue>();
		// For a non-global regex, the match index plus one is stored on the regex object. Replace2
		// reads it back minus one as the next start offset: a match at index 4 stores 5, and the
		// next replace begins at 4.
		if (!activeRegex.IsGlobal())
		{
			activeRegex[StringTable5.Lookup(-844372664)] = activeEngine.GetNumberPrototype().CreateNumber(ma.Index + 1);
		}
		list.Add(activeEngine.GetStringPrototype().CreateString(ma.Value));
		for (int i = 1; i < ma.Groups.Count; i++)
		{
			if (ma.Groups[i].Success)
			{
				list.Add(activeEngine.GetStringPrototype().CreateString(ma.Groups[i].Value));
			}
			else
			{
				list.Add(UndefinedValue.Instance);
			}
		}
		list.Add(activeEngine.GetNumberPrototype().CreateNumber(ma.Index));
		list.Add(activeEngine.GetStringPrototype().CreateString(inputText));
		// Copies the list into the BoundValue array that Invoke takes, casting each item in the
		// foreach.
		BoundValue[] array = new BoundValue[list.Count];
		int num = 0;
		foreach (BoundValue item in list)
		{
			array[num++] = item;
		}
		// The script function may itself call replace and overwrite these static fields. Saving
		// and restoring them keeps the outer Regex.Replace working on its own state for its
		// remaining matches.
		MatchObject savedRegex = activeRegex;
		IPageContext2 savedEngine = activeEngine;
		string savedInput = inputText;
		NamedListNode savedFunction = replacerFunction;
		activeEngine.GetExecutionContext().Invoke(replacerFunction, null, array);
		activeRegex = savedRegex;
		activeEngine = savedEngine;
		inputText = savedInput;
		replacerFunction = savedFunction;
		// The replacement is read from the parent of the execution context after the call and
		// converted to text.
		return activeEngine.GetExecutionContext().GetParent().ToString();
	}

	/// <summary>
	/// MatchEvaluator for a text replacement: it cuts inputText around the match and expands tokens
	/// in replacementText.
	/// </summary>
	private static string ReplaceMatch(Match ma)
	{
		if (!activeRegex.IsGlobal())
		{
			activeRegex[StringTable5.Lookup(-844372664)] = activeEngine.GetNumberPrototype().CreateNumber(ma.Index + 1);
		}
		// Before and after are cut from the whole original input, so input "abcd" with match "bc"
		// at index 1 gives "a" and "d".
		string text = inputText.Substring(ma.Index + ma.Length);
		return ExpandReplacement(ma.Value, inputText.Substring(0, ma.Index), text, replacementText, ma.Groups);
	}

	/// <summary>
	/// Returns the replacement unchanged unless it contains the looked-up marker string. Otherwise
	/// it stores the match pieces in the static fields and lets ExpandToken rewrite each token that
	/// the looked-up pattern finds.
	/// </summary>
	private static string ExpandReplacement(string reg, string before, string after, string replacement, GroupCollection groups)
	{
		if (replacement.IndexOf(StringTable5.Lookup(-844751169)) != -1)
		{
			matchedText = reg;
			textBefore = before;
			textAfter = after;
			replacementTemplate = replacement;
			matchGroups = groups;
			// A new compiled Regex is built on each call whose replacement contains the marker.
			return new Regex(StringTable5.Lookup(-844372383), RegexOptions.Compiled).Replace(replacement, ExpandToken);
		}
		return replacement;
	}

	/// <summary>
	/// Splits the receiver text into a new script array whose elements are stored under their index
	/// as a string key.
	/// </summary>
	public BoundValue Split2(ConfigContext parameterInfo, BoundValue[] parameters)
	{
		ScriptValue val = engine.GetArrayPrototype().CreateArray();
		string arg = parameterInfo.ToString();
		// With no separator, or an undefined one, the array gets a single entry under a looked-up
		// key holding the whole text.
		if (parameters.Length == 0 || parameters[0] == UndefinedValue.Instance)
		{
			val[StringTable5.Lookup(-844755877)] = engine.GetStringPrototype().CreateString(arg);
			return val;
		}
		BoundValue separator = parameters[0];
		// Convert.ToInt32 rounds to the nearest even integer, and a missing limit means no cap.
		int num = ((parameters.Length > 1) ? Convert.ToInt32(parameters[1].ToDouble()) : int.MaxValue);
		// The limit caps the number of pieces kept, and a negative one keeps them all: "a,b,c"
		// with limit 2 gives "a" and "b". A regex separator is split by the regex; anything else
		// is split as literal text.
		string[] array = ((!(separator.GetTypeName() == StringTable5.Lookup(-844385738))) ? arg.Split(new string[1] { separator.ToString() }, StringSplitOptions.None) : ((MatchObject)parameters[0]).GetRegex().Split(arg));
		// Regex.Split also places captured groups in the result, so with a regex separator they
		// count toward the limit.
		for (int i = 0; i < array.Length && (num < 0 || i < num); i++)
		{
			val[i.ToString()] = engine.GetStringPrototype().CreateString(array[i]);
		}
		return val;
	}

	/// <summary>
	/// A regex pattern replaces every match when global and one match otherwise, starting from an
	/// offset kept on the regex. Any other pattern replaces only the first ordinal occurrence of
	/// its text.
	/// </summary>
	public BoundValue Replace2(ConfigContext parameterInfo, BoundValue[] parameters)
	{
		// With no arguments, the receiver text is returned unchanged.
		if (parameters.Length == 0)
		{
			return engine.GetStringPrototype().CreateString(parameterInfo.ToString());
		}
		BoundValue pattern = parameters[0];
		BoundValue replacement = UndefinedValue.Instance;
		if (parameters.Length > 1)
		{
			replacement = parameters[1];
		}
		string text = parameterInfo.ToString();
		// A replacement that is a function node is called for each match; anything else is used as
		// text.
		NamedListNode val = replacement as NamedListNode;
		if (pattern.GetTypeName() == StringTable5.Lookup(-844385738))
		{
			int num = (((MatchObject)parameters[0]).IsGlobal() ? int.MaxValue : 1);
			MatchObject val2 = (MatchObject)parameters[0];
			// A non-global replace starts at the stored property minus one, floored at 0, so a
			// stored 3 starts at index 2.
			int num2 = (val2.IsGlobal() ? 0 : Math.Max(0, (int)val2[StringTable5.Lookup(-844372664)].ToDouble() - 1));
			if (val2.IsGlobal())
			{
				// A global replace resets the stored property to 0.
				val2[StringTable5.Lookup(-844372664)] = (BoundValue)engine.GetNumberPrototype().CreateNumber(0.0);
			}
			if (val != null)
			{
				// The statics must be set before Replace runs, because the evaluators read them.
				activeRegex = val2;
				activeEngine = engine;
				inputText = text;
				replacerFunction = val;
				string text2 = ((MatchObject)parameters[0]).GetRegex().Replace(text, InvokeReplacer, num, num2);
				return engine.GetStringPrototype().CreateString(text2);
			}
			replacementText = replacement.ToString();
			activeRegex = val2;
			activeEngine = engine;
			inputText = text;
			string text3 = ((MatchObject)parameters[0]).GetRegex().Replace(parameterInfo.ToString(), ReplaceMatch, num, num2);
			return engine.GetStringPrototype().CreateString(text3);
		}
		string text4 = pattern.ToString();
		// Ordinal search matches exact characters without culture rules. An empty pattern matches
		// at 0, so the replacement is inserted at the front.
		int num3 = text.IndexOf(text4, StringComparison.Ordinal);
		if (num3 == -1)
		{
			return engine.GetStringPrototype().CreateString(text);
		}
		if (val != null)
		{
			// For a literal pattern the function receives the matched text, its index and the
			// whole string, with no group arguments.
			List<ScriptValue> list = new List<ScriptValue>();
			list.Add(engine.GetStringPrototype().CreateString(text4));
			list.Add(engine.GetNumberPrototype().CreateNumber(num3));
			list.Add(engine.GetStringPrototype().CreateString(text));
			BoundValue[] array = new BoundValue[list.Count];
			int num4 = 0;
			foreach (BoundValue item in list)
			{
				array[num4++] = item;
			}
			engine.GetExecutionContext().Invoke(val, null, array);
			// On this path the result is read from the execution context's GetValue.
			BoundValue result = engine.GetExecutionContext().GetValue();
			return engine.GetStringPrototype().CreateString(text.Substring(0, num3) + result.ToString() + text.Substring(num3 + text4.Length));
		}
		string text5 = text.Substring(0, num3);
		string text6 = text.Substring(num3 + text4.Length);
		// Passing null groups makes ExpandToken leave numbered tokens as written.
		string arg = ExpandReplacement(text4, text5, text6, replacement.ToString(), null);
		return engine.GetStringPrototype().CreateString(text5 + arg + text6);
	}

	public BoundValue ToText(ConfigContext parameterInfo, BoundValue[] parameters)
	{
		return engine.GetStringPrototype().CreateString(parameterInfo.ToString());
	}

	/// <summary>
	/// A string argument, detected by comparing its type name with a looked-up name, is compiled
	/// into a regex with all three flags false. Any other argument is cast to a regex object.
	/// Returns undefined when the match result count is zero, and otherwise an array of entries 0
	/// to count-1.
	/// </summary>
	public BoundValue MatchPattern(ConfigContext parameterInfo, BoundValue[] parameters)
	{
		MatchObject obj = ((parameters[0].GetTypeName() == StringTable5.Lookup(-844121881)) ? engine.GetRegexPrototype().CreateRegex(parameters[0].ToString(), false, false, false) : ((MatchObject)parameters[0]));
		MatchResult val = (MatchResult)engine.GetRegexPrototype().GetMatchDetails(obj, new BoundValue[1] { parameterInfo });
		if (val.GetCount() == 0)
		{
			return UndefinedValue.Instance;
		}
		BoundValue[] array = new BoundValue[val.GetCount()];
		for (int i = 0; i < val.GetCount(); i++)
		{
			array[i] = val[(BoundValue)engine.GetNumberPrototype().CreateNumber(i)];
		}
		return engine.GetArrayPrototype().CreateArray(array);
	}

	public BoundValue CompareTo(ConfigContext parameterInfo, BoundValue[] parameters)
	{
		// string.CompareTo uses the current culture, so the ordering follows its rules. The
		// result's sign gives the order.
		return engine.GetNumberPrototype().CreateNumber(parameterInfo.ToString().CompareTo(parameters[0].ToString()));
	}

	public BoundValue Slice(ConfigContext parameterInfo, BoundValue[] parameters)
	{
		string text = parameterInfo.ToString();
		int num = 0;
		int num2 = text.Length;
		if (parameters.Length != 0 && !double.IsNaN(parameters[0].ToDouble()))
		{
			// Convert.ToInt32 rounds (1.5 gives 2) and throws OverflowException for values outside
			// the int range.
			num = Convert.ToInt32(parameters[0].ToDouble());
		}
		// An undefined end keeps the full length.
		if (parameters.Length > 1 && parameters[1] != UndefinedValue.Instance && !double.IsNaN(parameters[1].ToDouble()))
		{
			num2 = Convert.ToInt32(parameters[1].ToDouble());
		}
		// Negative values clamp to 0 and are not counted from the end. Start and end are capped at
		// length, and an end before the start is swapped with it: "hello" with (1, 3) gives "el".
		num = Math.Min(Math.Max(num, 0), text.Length);
		num2 = Math.Min(Math.Max(num2, 0), text.Length);
		text = text.Substring(Math.Min(num, num2), Math.Abs(num2 - num));
		return engine.GetStringPrototype().CreateString(text);
	}

	public BoundValue SubstringRange(ConfigContext parameterInfo, BoundValue[] parameters)
	{
		string text = parameterInfo.ToString();
		int num = 0;
		int num2 = text.Length;
		if (parameters.Length != 0 && !double.IsNaN(parameters[0].ToDouble()))
		{
			num = Convert.ToInt32(parameters[0].ToDouble());
		}
		if (parameters.Length > 1 && parameters[1] != UndefinedValue.Instance && !double.IsNaN(parameters[1].ToDouble()))
		{
			num2 = Convert.ToInt32(parameters[1].ToDouble());
		}
		// The second argument is a count, clamped to the text left after the start.
		num = Math.Min(Math.Max(num, 0), text.Length);
		// "hello" with (1, 10) gives start 1 and count 4, so the result is "ello".
		num2 = Math.Min(Math.Max(num2, 0), text.Length - num);
		text = text.Substring(num, num2);
		return engine.GetStringPrototype().CreateString(text);
	}

	/// <summary>
	/// A string argument is replaced by a compiled regex inside the caller's parameters array.
	/// </summary>
	public BoundValue FindRegexIndex(ConfigContext parameterInfo, BoundValue[] parameters)
	{
		if (parameters[0].GetTypeName() == StringTable5.Lookup(-844121881))
		{
			parameters[0] = engine.GetRegexPrototype().CreateRegex(parameters[0].ToString(), false, false, false);
		}
		Match val = ((MatchObject)parameters[0]).GetRegex().Match(parameterInfo.ToString());
		// Returns the index of the first match, or -1 when there is none.
		if (val != null && val.Success)
		{
			return engine.GetNumberPrototype().CreateNumber(val.Index);
		}
		return engine.GetNumberPrototype().CreateNumber(-1.0);
	}

	/// <summary>
	/// RegisterVisitor passes parameterInfo through an as cast, so this receives null when the
	/// receiver is not a LiteralNode2.
	/// </summary>
	public BoundValue CloneValue(LiteralNode2 parameterInfo, BoundValue[] parameters)
	{
		return engine.GetStringPrototype().CreateString(parameterInfo.ToString());
	}

	/// <summary>
	/// Appends each argument's text in order; with no arguments the receiver text is returned.
	/// </summary>
	public BoundValue Concat(ConfigContext parameterInfo, BoundValue[] parameters)
	{
		string arg = parameterInfo.ToString();
		for (int i = 0; i < parameters.Length; i++)
		{
			arg += parameters[i].ToString();
		}
		return engine.GetStringPrototype().CreateString(arg);
	}

	/// <summary>
	/// Slices one character from position n to n+1. Slice's clamping makes out-of-range positions
	/// empty: "abc" with 1 gives "b", and with 5 gives "".
	/// </summary>
	public BoundValue SubstringOffset(ConfigContext parameterInfo, BoundValue[] parameters)
	{
		BoundValue[] array = new BoundValue[2] { parameters[0], engine.GetNumberPrototype().CreateNumber(parameters[0].ToDouble() + 1.0) };
		return Slice(parameterInfo, array);
	}

	public BoundValue CharCodeAt(ConfigContext parameterInfo, BoundValue[] parameters)
	{
		string text = parameterInfo.ToString();
		// The cast truncates toward zero, so 1.9 reads index 1.
		int index = (int)parameters[0].ToDouble();
		// Empty text or an index outside the text gives NaN.
		if (string.IsNullOrEmpty(text) || index < 0 || index > text.Length - 1)
		{
			return engine.GetNaN();
		}
		return engine.GetNumberPrototype().CreateNumber(Convert.ToInt32(text[index]));
	}

	public BoundValue LastIndexOfBefore(ConfigContext parameterInfo, BoundValue[] parameters)
	{
		string text = parameterInfo.ToString();
		string value = parameters[0].ToString();
		// Without a second argument the whole text is searched. The LastIndexOf(string) overload
		// used below compares with the current culture.
		int num = ((parameters.Length > 1) ? ((int)parameters[1].ToDouble()) : text.Length);
		// Only the first num characters plus the search length are searched, so an occurrence
		// starting at num still counts: "abcabc", "c", 4 searches "abcab" and gives 2.
		return engine.GetNumberPrototype().CreateNumber(text.Substring(0, Math.Min(Math.Min(Math.Max(num, 0), text.Length) + value.Length, text.Length)).LastIndexOf(value));
	}

	public BoundValue IndexOf(ConfigContext parameterInfo, BoundValue[] parameters)
	{
		string text = parameterInfo.ToString();
		string text2 = parameters[0].ToString();
		// A negative start becomes 0.
		int num = ((parameters.Length > 1) ? Math.Max(0, (int)parameters[1].ToDouble()) : 0);
		// An empty search string returns the start capped at the length, or 0 when no start is
		// given.
		if (string.IsNullOrEmpty(text2))
		{
			if (parameters.Length > 1)
			{
				return engine.GetNumberPrototype().CreateNumber(Math.Min(text.Length, num));
			}
			return engine.GetNumberPrototype().CreateNumber(0.0);
		}
		// A start at or past the end gives -1 before any search.
		if (num >= text.Length)
		{
			return engine.GetNumberPrototype().CreateNumber(-1.0);
		}
		// IndexOf(string, int) compares with the current culture.
		return engine.GetNumberPrototype().CreateNumber(text.IndexOf(text2, num));
	}

	public BoundValue ToLowerInvariant2(ConfigContext parameterInfo, BoundValue[] parameters)
	{
		return engine.GetStringPrototype().CreateString(parameterInfo.ToString().ToLowerInvariant());
	}

	/// <summary>
	/// ToLower uses the current culture's casing rules, unlike the invariant version above.
	/// ToUpperCase differs from ToUpperInvariant2 in the same way.
	/// </summary>
	public BoundValue ToLowerCase(ConfigContext parameterInfo, BoundValue[] parameters)
	{
		return engine.GetStringPrototype().CreateString(parameterInfo.ToString().ToLower());
	}

	public BoundValue ToUpperInvariant2(ConfigContext parameterInfo, BoundValue[] parameters)
	{
		return engine.GetStringPrototype().CreateString(parameterInfo.ToString().ToUpperInvariant());
	}

	public BoundValue ToUpperCase(ConfigContext parameterInfo, BoundValue[] parameters)
	{
		string text = parameterInfo.ToString();
		return engine.GetStringPrototype().CreateString(text.ToUpper());
	}

	/// <summary>
	/// Takes no argument array, unlike the other operations.
	/// </summary>
	public BoundValue Length(ConfigContext parameterInfo)
	{
		string text = parameterInfo.ToString();
		return engine.GetNumberPrototype().CreateNumber(text.Length);
	}

	/// <summary>
	/// The second argument is an end position, not a count, and a negative start or end counts back
	/// from the length. For example, "hello" with (-3, -1) gives start 2 and end 4, so the result
	/// is "ll". No clamping is done, so a position outside the text, or an end before the start,
	/// makes Substring throw ArgumentOutOfRangeException. At least one argument is required.
	/// </summary>
	public BoundValue Substr(ConfigContext parameterInfo, BoundValue[] parameters)
	{
		string text = parameterInfo.ToString();
		int num = (int)parameters[0].ToDouble();
		int num2 = text.Length;
		if (parameters.Length > 1)
		{
			num2 = (int)parameters[1].ToDouble();
			if (num2 < 0)
			{
				num2 = text.Length + num2;
			}
		}
		if (num < 0)
		{
			num = text.Length + num;
		}
		return engine.GetStringPrototype().CreateString(text.Substring(num, num2 - num));
	}

	public BoundValue FromCharCodes(ConfigContext parameterInfo, BoundValue[] parameters)
	{
		string text = string.Empty;
		foreach (BoundValue val in parameters)
		{
			// Each argument is rounded to UInt32 and then converted to a char, so 65 and 66 give
			// "AB". A negative value, or one above 0xFFFF, throws OverflowException.
			text += Convert.ToChar(Convert.ToUInt32(val.ToDouble()));
		}
		return engine.GetStringPrototype().CreateString(text);
	}

	/// <summary>
	/// Dispatches on the name set at construction; two different names both map to ToText. An
	/// unknown name throws ScriptException.
	/// </summary>
	public override BoundValue RegisterVisitor(IExecutionContext stackFrame, ConfigContext parameterInfo, BoundValue[] parameters)
	{
		BoundValue val;
		string name = GetName();
		if (name == StringTable5.Lookup(-844386645))
		{
			val = Length(parameterInfo);
		}
		else if (name == StringTable5.Lookup(-844372688))
		{
			val = Split2(parameterInfo, parameters);
		}
		else if (name == StringTable5.Lookup(-845011288))
		{
			val = Replace2(parameterInfo, parameters);
		}
		else if (name == StringTable5.Lookup(-844386471))
		{
			val = ToText(parameterInfo, parameters);
		}
		else if (name == StringTable5.Lookup(-844386454))
		{
			val = ToText(parameterInfo, parameters);
		}
		else if (name == StringTable5.Lookup(-844293018))
		{
			val = MatchPattern(parameterInfo, parameters);
		}
		else if (name == StringTable5.Lookup(-844372540))
		{
			val = CompareTo(parameterInfo, parameters);
		}
		else if (name == StringTable5.Lookup(-844372528))
		{
			val = Slice(parameterInfo, parameters);
		}
		else if (name == StringTable5.Lookup(-844372512))
		{
			val = SubstringRange(parameterInfo, parameters);
		}
		else if (name == StringTable5.Lookup(-845007412))
		{
			val = FindRegexIndex(parameterInfo, parameters);
		}
		else if (name == StringTable5.Lookup(-844388043))
		{
			val = CloneValue(parameterInfo as LiteralNode2, parameters);
		}
		else if (name == StringTable5.Lookup(-845033092))
		{
			val = Concat(parameterInfo, parameters);
		}
		else if (name == StringTable5.Lookup(-844372493))
		{
			val = SubstringOffset(parameterInfo, parameters);
		}
		else if (name == StringTable5.Lookup(-844372602))
		{
			val = CharCodeAt(parameterInfo, parameters);
		}
		else if (name == StringTable5.Lookup(-844386512))
		{
			val = LastIndexOfBefore(parameterInfo, parameters);
		}
		else if (name == StringTable5.Lookup(-844386514))
		{
			val = IndexOf(parameterInfo, parameters);
		}
		else if (name == StringTable5.Lookup(-844372587))
		{
			val = ToLowerInvariant2(parameterInfo, parameters);
		}
		else if (name == StringTable5.Lookup(-844372573))
		{
			val = ToLowerCase(parameterInfo, parameters);
		}
		else if (name == StringTable5.Lookup(-844372549))
		{
			val = ToUpperInvariant2(parameterInfo, parameters);
		}
		else if (name == StringTable5.Lookup(-844372407))
		{
			val = ToUpperCase(parameterInfo, parameters);
		}
		else if (name == StringTable5.Lookup(-845016196))
		{
			val = Substr(parameterInfo, parameters);
		}
		else if (name == StringTable5.Lookup(-844372701))
		{
			val = FromCharCodes(parameterInfo, parameters);
		}
		else
		{
			throw new ScriptException(StringTable5.Lookup(-844384525));
		}
		// The result goes to the stack frame and is also returned to the caller.
		stackFrame.Resolve(val);
		return val;
	}

	public override string ToString()
	{
		// Formats the function's name into a looked-up template.
		return string.Format(StringTable5.Lookup(-844388269), GetName());
	}
}
/// <summary>
/// Resolves the qualified name held in operand. One namespace and local-name pair gives the
/// document's root dictionary, and another gives the font resource dictionary.
/// </summary>
internal sealed class ResourceResolver3 : Evaluator
{
	protected override object ResolveValue(PageContext2 context)
	{
		var qualifiedName = (QualifiedName)operand;
		if (string.Equals(qualifiedName.GetNamespace().GetText(), StringTable5.Lookup(-844663458), StringComparison.Ordinal))
		{
			if (string.Equals(qualifiedName.GetLocalName().GetText(), StringTable5.Lookup(-845013281), StringComparison.Ordinal))
			{
				return context.document.GetRootDictionary(null);
			}
		}
		else if (string.Equals(qualifiedName.GetNamespace().GetText(), StringTable5.Lookup(-844951061), StringComparison.Ordinal) && string.Equals(qualifiedName.GetLocalName().GetText(), StringTable5.Lookup(-844710035), StringComparison.Ordinal))
		{
			var fontResources = (FontResourceEntry)context.document.GetResourceCache().FontResources;
			var dictionary = fontResources.GetDictionary();
			// The dictionary is built on first use: the registry's entries for the font resources
			// are copied into a new empty dictionary, which is then registered and stored on the
			// entry so later calls return it directly.
			if (dictionary == null)
			{
				dictionary = context.document.GetObjectFactory().GetStore().GetDictionaries().Create(0);
				foreach (var kvp in context.document.resourceRegistry.GetEntries(fontResources))
				{
					dictionary.Add(kvp.Key, kvp.Value);
				}
				context.document.resourceRegistry.Register(dictionary, fontResources);
				fontResources.SetDictionary(dictionary);
			}
			return dictionary;
		}
		// Any other name fails here and returns null, including a matching first namespace with a
		// different local name.
		Diagnostics2.Fail(null);
		return null;
	}
}
/// <summary>
/// Algorithm info with optional parameters, read from or written to an ASN.1 sequence.
/// </summary>
internal sealed class OperandPair2
{
	public readonly KeyAlgorithmInfo algorithm;

	public readonly AlgorithmParameters parameters;

	internal OperandPair2(Asn1Node node)
	{
		// Each field is read only when the node has that many children, so a missing element
		// leaves it null.
		if (node.GetCount() > 0)
		{
			algorithm = new KeyAlgorithmInfo(node[0]);
		}
		if (node.GetCount() > 1)
		{
			parameters = new AlgorithmParameters(node[1]);
		}
	}

	internal OperandPair2(KeyAlgorithmInfo algorithm, AlgorithmParameters parameters)
	{
		this.algorithm = algorithm;
		this.parameters = parameters;
	}

	internal Asn1Node Serialize()
	{
		var val = new Asn1Node(Asn1Tag.Sequence);
		// Serialize expects algorithm to be set, and appends parameters only when present.
		val.Add(algorithm.ToSequence());
		if (parameters != null)
		{
			val.Add(parameters);
		}
		return val;
	}
}
internal sealed class SharedInstanceProvider : SingletonBase<Asn1Element>
{
	/// <summary>
	/// The single shared instance, created by the static initializer and returned by GetInstance.
	/// </summary>
	private static readonly SharedInstanceProvider instance = new SharedInstanceProvider();

	internal static SharedInstanceProvider GetInstance()
	{
		return instance;
	}
}
internal sealed class NoOpHandler2 : GuardedOperation
{
	/// <summary>
	/// Does nothing when run.
	/// </summary>
	protected override void Execute()
	{
	}
}
/// <summary>
/// Content tree built by feeding operators to ProcessOperator in stream order. currentContainer
/// marks where new items go, starting at the stream itself.
/// </summary>
internal abstract class ContentStreamBase : ContentNodeBase, IContainerNode, ContentItem2
{
	private List<ContentItem2> children;

	private IContainerNode currentContainer;

	public ContentStreamBase(IContainerNode parent)
		: base(parent)
	{
		children = new List<ContentItem2>();
		currentContainer = this;
	}

	public virtual List<ContentItem2> GetChildren()
	{
		return children;
	}

	public virtual List<IElementDescriptor> GetResources()
	{
		ContentKind3? kind = null;
		return CollectResources(kind);
	}

	public virtual List<IElementDescriptor> GetResources(ContentKind3 type)
	{
		return CollectResources(new ContentKind3?(type));
	}

	/// <summary>
	/// Depth-first walk over the children. An element descriptor is kept when no kind is given or
	/// its owner equals the kind; a container is searched with the same filter. A descriptor that
	/// fails the filter is still searched if it is also a container.
	/// </summary>
	private List<IElementDescriptor> CollectResources(ContentKind3? type)
	{
		List<IElementDescriptor> list = new List<IElementDescriptor>();
		foreach (ContentItem2 item in GetChildren())
		{
			ContentItem2 val = item;
			if (val is IElementDescriptor && (!type.HasValue || (val as IElementDescriptor).GetOwner() == type.Value))
			{
				list.Add(val as IElementDescriptor);
				continue;
			}
			if (val is IContainerNode)
			{
				IContainerNode container = val as IContainerNode;
				if (type.HasValue)
				{
					list.AddRange(container.GetResources(type.Value));
				}
				else
				{
					list.AddRange(container.GetResources());
				}
			}
		}
		return list;
	}

	public virtual List<ChildPage> GetChildPages()
	{
		List<ChildPage> list = new List<ChildPage>();
		foreach (ContentItem2 item in GetChildren())
		{
			ContentItem2 val = item;
			// An item that is both a ChildPage and a container is added and also searched.
			if (val is ChildPage)
			{
				list.Add(val as ChildPage);
			}
			if (val is IContainerNode)
			{
				list.AddRange(((IContainerNode)val).GetChildPages());
			}
		}
		return list;
	}

	public override List<IContentOperator> GetOperators()
	{
		List<IContentOperator> list = new List<IContentOperator>();
		foreach (ContentItem2 item in GetChildren())
		{
			// Collects the operators of every child, in child order.
			list.AddRange(item.GetOperators());
		}
		return list;
	}

	protected virtual void ProcessOperator(DraneZo.Operator op)
	{
		if (op is EMC)
		{
			// EMC is recorded inside the group it closes, and then the parent becomes current.
			// Once currentContainer is null, later operators are dropped.
			if (currentContainer != null)
			{
				currentContainer.GetChildren().Add(new OperatorNode(op, currentContainer));
				currentContainer = currentContainer.GetParentNode();
			}
		}
		else
		{
			// Operators other than BMC and BDC become leaf items in the current container.
			if (!(op is BMC) && !(op is BDC))
			{
				if (currentContainer != null)
				{
					bool flag = false;
					bool flag2 = false;
					// A Do operator becomes a form item if its adapter finds a form, otherwise an
					// image item if one is found, and otherwise a plain operator node.
					if (op is DraneZo.Operators.Do)
					{
						TextObject xform = new XFormAdapter(op as DraneZo.Operators.Do, currentContainer);
						IImageElement image = new ImageElement4(op as DraneZo.Operators.Do, currentContainer);
						if (xform.XForm() != null)
						{
							currentContainer.GetChildren().Add((ContentItem2)xform);
							flag = true;
						}
						else if (image.GetImage() != null)
						{
							currentContainer.GetChildren().Add((ContentItem2)image);
							flag2 = true;
						}
					}
					if (!flag && !flag2)
					{
						currentContainer.GetChildren().Add(new OperatorNode(op, currentContainer));
					}
				}
				return;
			}
			if (currentContainer == null)
			{
				return;
			}
			// BMC and BDC open a new marked-content node inside the current container, and that
			// node stays current until its EMC.
			List<ContentItem2> siblings = currentContainer.GetChildren();
			MarkedContentNode markedContent = new MarkedContentNode(op, currentContainer);
			currentContainer = markedContent;
			siblings.Add(markedContent);
		}
	}
}
