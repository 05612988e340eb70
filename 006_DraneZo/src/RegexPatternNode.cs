/*
 * Represents a regular-expression object in the PDF object model. It holds a pattern string, a
 * compiled Regex and a description, and it exposes six flags that are switched on only by
 * SetPattern. The value stored under PatternKey lives in its own field, patternValue. GetValue,
 * SetValue, GetEntries and GetKeys serve that key from the field and pass every other key to the
 * base class.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

internal sealed class RegexPatternNode : PdfNodeBase
{
	internal static readonly PdfKeyName PatternKey = new PdfKeyName("Namespace0");

	private string pattern;

	private PdfValue patternValue;

	private Regex compiledRegex;

	private string description;

	private bool singleline;

	private bool global;

	private bool ignoreCase;

	private bool multiline;

	private bool sticky;

	private bool unicode;

	public RegexPatternNode(PluginContext context)
		: base(context, PdfObjectType.RegExp, PdfObjectKind.Object)
	{
		SetDescription(HandleLookup.GetString(1122866302));
	}

	/// <summary>
	/// compiledRegex is not built from the pattern here; it holds whatever SetCompiledRegex last
	/// stored.
	/// </summary>
	public Regex GetCompiledRegex()
	{
		return compiledRegex;
	}

	public void SetCompiledRegex(Regex value)
	{
		compiledRegex = value;
	}

	public string GetDescription()
	{
		return description;
	}

	public void SetDescription(string value)
	{
		description = value;
	}

	public string GetPattern()
	{
		return pattern;
	}

	/// <summary>
	/// Every character of the new pattern is scanned, and a flag is switched on if its letter
	/// appears anywhere: "is" sets ignoreCase and singleline. Flags are never cleared by a later
	/// call, and a null value throws at text.Length.
	/// </summary>
	public void SetPattern(string value)
	{
		pattern = value;
		string text = pattern;
		for (int i = 0; i < text.Length; i++)
		{
			switch (text[i])
			{
			case 'i':
				SetIgnoreCase(value: true);
				break;
			case 'm':
				SetMultiline(value: true);
				break;
			case 'g':
				SetGlobal(value: true);
				break;
			case 's':
				SetSingleline(value: true);
				break;
			case 'y':
				SetSticky(value: true);
				break;
			case 'u':
				SetUnicode(value: true);
				break;
			}
		}
	}

	public bool IsSinglelineEnabled()
	{
		return singleline;
	}

	private void SetSingleline(bool value)
	{
		singleline = value;
	}

	public bool IsGlobalEnabled()
	{
		return global;
	}

	private void SetGlobal(bool value)
	{
		global = value;
	}

	public bool IsIgnoreCaseEnabled()
	{
		return ignoreCase;
	}

	private void SetIgnoreCase(bool value)
	{
		ignoreCase = value;
	}

	public bool IsMultilineEnabled()
	{
		return multiline;
	}

	private void SetMultiline(bool value)
	{
		multiline = value;
	}

	public bool IsStickyEnabled()
	{
		return sticky;
	}

	private void SetSticky(bool value)
	{
		sticky = value;
	}

	public bool IsUnicodeEnabled()
	{
		return unicode;
	}

	private void SetUnicode(bool value)
	{
		unicode = value;
	}

	public override PdfValue GetValue(PdfKey key)
	{
		if (key == PatternKey)
		{
			// An unset pattern value is reported as PdfValue.Undefined rather than null.
			return patternValue ?? PdfValue.Undefined;
		}
		return base.GetValue(key);
	}

	protected internal override void SetValue(PdfKey key, PdfValue value)
	{
		if (key == PatternKey)
		{
			// Storing a value under PatternKey leaves the pattern string and the flags unchanged.
			patternValue = value;
		}
		else
		{
			base.SetValue(key, value);
		}
	}

	public override IEnumerable<KeyValuePair<PdfKey, PdfValue>> GetEntries()
	{
		if (patternValue != null)
		{
			// When set, the pattern entry comes first, ahead of every base entry.
			yield return new KeyValuePair<PdfKey, PdfValue>(PatternKey, patternValue);
		}
		foreach (KeyValuePair<PdfKey, PdfValue> entry in base.GetEntries())
		{
			yield return entry;
		}
	}

	public override List<PdfKey> GetKeys(ObjectFilter filter)
	{
		List<PdfKey> list = new List<PdfKey>();
		if (patternValue != null)
		{
			// The pattern key is added without consulting filter; only the base keys are filtered.
			list.Add(PatternKey);
		}
		list.AddRange(base.GetKeys(filter));
		return list;
	}
}
