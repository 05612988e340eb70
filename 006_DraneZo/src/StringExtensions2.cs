/*
 * Lowercases only the first character of a string, returning the input unchanged when it is empty
 * or already starts lowercase.
 */
using System;

internal static class StringExtensions2
{
	internal static string ToCamelCase(this string text)
	{
		if (text.Length == 0 || char.IsLower(text[0]))
		{
			return text;
		}
		char[] array = text.ToCharArray();
		array[0] = char.ToLowerInvariant(array[0]);
		return new string(array);
	}
}
