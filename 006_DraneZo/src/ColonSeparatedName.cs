/*
 * Passes through the base class's name and text, and splits that text at colons into a prefix and
 * a suffix.
 */
using System;

internal sealed class ColonSeparatedName : QualifiedNameBase
{
	public string Name()
	{
		return GetNameValue();
	}

	public string Prefix()
	{
		if (GetText().IndexOf(StringDecoder.Decode(-1297775829)) != -1)
		{
			return GetText().Split(':')[0];
		}
		return string.Empty;
	}

	public string Suffix()
	{
		if (GetText().IndexOf(StringDecoder.Decode(-1297775829)) != -1)
		{
			return GetText().Split(':')[1];
		}
		return GetText();
	}

	public string RawText()
	{
		return GetText();
	}
}
