/// <summary>
/// Substring and emptiness checks; case-insensitive matching upper-cases both strings with the
/// current culture before Contains, and IsNonEmpty rejects null and empty.
/// </summary>
internal sealed class StringMatcher2
{
    internal static bool ContainsText(string text, string value, bool ignoreCase)
    {
        if (ignoreCase)
        {
            return text.ToUpper().Contains(value.ToUpper());
        }
        return text.Contains(value);
    }

    internal static bool IsNonEmpty(string text)
    {
        return !string.IsNullOrEmpty(text);
    }
}
