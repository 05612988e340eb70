/*
 * Holds a regular expression literal as a node. The constructor always enables ECMAScript matching
 * and adds Multiline and IgnoreCase on request. CreateRegex builds a new Regex on every call.
 * ToString rebuilds the literal from delimiters, the pattern and flag suffixes, reading negation
 * from a map entry rather than from the options.
 */
using System;
using System.Text.RegularExpressions;

namespace DraneZo;

[Serializable]
internal sealed class RegexNode : ElementMap
{
	private readonly string pattern;
	private readonly RegexOptions options;

	public RegexNode(string pattern, bool global, bool ignoreCase, bool multiline, ElementMap owner)
		: base(owner)
	{
		// ECMAScript accepts only IgnoreCase and Multiline (and Compiled) beside it, and those are
		// the only flags added here, so the Regex constructor accepts these options.
		options = RegexOptions.ECMAScript;
		if (multiline)
		{
			options |= RegexOptions.Multiline;
		}
		if (ignoreCase)
		{
			options |= RegexOptions.IgnoreCase;
		}
		this.pattern = pattern;
	}

	public bool IsNegated()
	{
		return this[StringTable2.GetString2(2121795029)].__n8466c22eedb157277e3ae353();
	}

	public bool IsIgnoreCase()
	{
		return (options & RegexOptions.IgnoreCase) == RegexOptions.IgnoreCase;
	}

	public bool IsMultiline()
	{
		return (options & RegexOptions.Multiline) == RegexOptions.Multiline;
	}

	public string GetPattern()
	{
		return pattern;
	}

	public Regex CreateRegex()
	{
		return new Regex(pattern, options);
	}

	public RegexOptions GetOptions()
	{
		return options;
	}

	public override object ComputeResult()
	{
		return null;
	}

	public override string Describe()
	{
		return StringTable2.GetString2(2122301610) + pattern + StringTable2.GetString2(2122301610);
	}

	public override string ToString()
	{
		string[] array = new string[6]
		{
			StringTable2.GetString2(2122301610),
			pattern,
			StringTable2.GetString2(2122301610),
			null,
			null,
			null
		};
		array[3] = (IsNegated() ? StringTable2.GetString2(2122306388) : string.Empty);
		array[4] = (IsIgnoreCase() ? StringTable2.GetString2(2122273075) : string.Empty);
		array[5] = (IsMultiline() ? StringTable2.GetString2(2122302173) : string.Empty);
		return string.Concat(array);
	}

	public override string NodeKind()
	{
		return StringTable2.GetString2(2121420507);
	}
}
