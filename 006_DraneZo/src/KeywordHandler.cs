/*
 * Recognises a line that starts with one of four keywords from StringTable5 and records the text
 * after that keyword as the current name. Load registers this same handler under every keyword.
 */
using System;
using System.Collections.Generic;

internal sealed class KeywordHandler : ParserBase2
{
	private static readonly string[] Keywords;

	static KeywordHandler()
	{
		string[] a = new string[4];
		a[0] = StringTable5.Lookup(-843776998);
		a[1] = StringTable5.Lookup(-843776984);
		a[2] = StringTable5.Lookup(-843776827);
		a[3] = StringTable5.Lookup(-843776815);
		Keywords = a;
	}

	public override bool CanParse(string a)
	{
		return FindKeyword(a) != null;
	}

	public override CommandResult ParseCore(string a)
	{
		string b = FindKeyword(a);
		// The keyword and surrounding whitespace are cut off, so for a keyword K the input "  K
		// foo " yields "foo", and a bare "K" yields an empty name.
		SetCurrentName(a.Trim().Substring(b.Length).Trim());
		return null;
	}

	private static string FindKeyword(string a)
	{
		foreach (string d in Keywords)
		{
			// A keyword matches the whole trimmed line, or a prefix followed by whitespace, so K
			// does not match "Kx". The first matching keyword in array order wins.
			if (a.Trim().Equals(d) || (a.Trim().StartsWith(d, StringComparison.Ordinal) && char.IsWhiteSpace(a.Trim()[d.Length])))
			{
				return d;
			}
		}
		return null;
	}

	internal override void Load(Dictionary<string, ParserBase2> a)
	{
		foreach (string d in Keywords)
		{
			// Dictionary.Add throws if a keyword is already registered, so Load can succeed only
			// once per dictionary.
			a.Add(d, this);
		}
	}
}
