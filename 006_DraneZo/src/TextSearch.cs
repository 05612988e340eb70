/// <summary>
/// Static string helpers: a substring test with optional case folding and a null-or-empty check.
/// </summary>
internal sealed class TextSearch
{
    internal static bool ContainsText(string text, string value, bool ignoreCase)
    {
        if (ignoreCase)
        {
            // Both strings are upper-cased with the current culture before the ordinal Contains
            // test.
            return text.ToUpper().Contains(value.ToUpper());
        }

        return text.Contains(value);
    }

    internal static bool HasText(string text)
    {
        return !string.IsNullOrEmpty(text);
    }
}
