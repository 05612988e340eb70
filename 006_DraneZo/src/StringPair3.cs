/*
 * Reads two string attributes from a parse context and treats one fixed marker value as absent.
 * When both are absent, it returns a shared empty instance.
 */
using System;

internal sealed class StringPair3
{
	private StringPair3(string a, string b)
	{
		this.primary = a;
		this.secondary = b;
	}

	public static StringPair3 Create(ParseContext p)
	{
		string text = p.GetAttribute(221).GetStringValue();
		if (StringDecoder2.GetString(1580699529).Equals(text))
		{
			text = null;
		}
		string text2 = p.GetAttribute(212).GetStringValue();
		if (StringDecoder2.GetString(1580699529).Equals(text2))
		{
			text2 = null;
		}
		// Every call with both values absent returns the same static instance, with both accessors
		// returning null.
		if (text == null && text2 == null)
		{
			return StringPair3.empty;
		}
		return new StringPair3(text, text2);
	}

	public string Primary()
	{
		return this.primary;
	}

	public string Secondary()
	{
		return this.secondary;
	}

	private string primary = null;

	private string secondary = null;

	private static StringPair3 empty = new StringPair3(null, null);
}
