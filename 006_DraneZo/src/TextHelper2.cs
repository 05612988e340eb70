/// <summary>
/// Static string checks: a substring search that uppercases both sides when ignoring case, and a
/// not-null-or-empty test.
/// </summary>
sealed class TextHelper2
{
	internal static bool ContainsText(string text, string value, bool ignoreCase)
	{
		if (ignoreCase)
		{
			return text.ToUpper().Contains(value.ToUpper());
		}

		return text.Contains(value);
	}

	internal static bool HasValue(string theText)
	{
		return (!string.IsNullOrEmpty(theText));
	}
}
