/*
 * Static char helpers over the framework's char methods; case mapping uses the invariant culture,
 * so results don't depend on the current culture.
 */
using System;
using System.Globalization;

internal sealed class CharHelper
{
	private CharHelper()
	{
	}

	public static char ToUpperInvariant(char c)
	{
		return char.ToUpper(c, CultureInfo.InvariantCulture);
	}

	public static char ToLowerInvariant(char c)
	{
		return char.ToLower(c, CultureInfo.InvariantCulture);
	}

	public static bool IsPunctuationChar(char c)
	{
		return char.IsPunctuation(c);
	}

	public static bool IsSeparatorChar(char c)
	{
		return char.IsSeparator(c);
	}
}
