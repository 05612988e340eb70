/// <summary>
/// Tests strings for a substring, optionally ignoring case by upper-casing both sides, and for
/// being non-null and non-empty.
/// </summary>
internal sealed class StringHelpers
{
	internal static bool ContainsText(string text, string value, bool ignoreCase)
	{
		if (ignoreCase)
		{
			return text.ToUpper().Contains(value.ToUpper());
		}
		return text.Contains(value);
	}

	internal static bool HasValue(string value)
	{
		return !string.IsNullOrEmpty(value);
	}
}
