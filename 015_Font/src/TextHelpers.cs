/*
 * String checks: substring search with optional upper-case folding, and a test for non-null,
 * non-empty text.
 */
using System;

internal sealed class TextHelpers
{
	internal static bool ContainsText(string text, string value, bool ignoreCase)
	{
		if (ignoreCase)
		{
			return text.ToUpper().Contains(value.ToUpper());
		}
		return text.Contains(value);
	}

	internal static bool IsNotEmpty(string text)
	{
		return !string.IsNullOrEmpty(text);
	}
}
