/*
 * Thin wrappers over standard string, file and StringBuilder calls.
 */
using System;

internal sealed class StringUtil
{
	internal static bool ContainsText(string text, string value)
	{
		return text.Contains(value);
	}

	internal static string[] SplitNonEmpty(string text, char[] separators)
	{
		// Empty pieces are dropped, so "a,,b" split on ',' gives "a" and "b".
		return text.Split(separators, StringSplitOptions.RemoveEmptyEntries);
	}

	internal static string ReadTextFile(string path)
	{
		return System.IO.File.ReadAllText(path);
	}

	internal static char[] ToCharArray(System.Text.StringBuilder builder)
	{
		int length = builder.Length;
		char[] array = new char[length];
		// Copies every character into a new array of exactly the builder's length.
		builder.CopyTo(0, array, 0, builder.Length);
		return array;
	}

	internal static bool IsBlank(string text)
	{
		// True for both null and "".
		return string.IsNullOrEmpty(text);
	}
}
