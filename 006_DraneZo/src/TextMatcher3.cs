/// <summary>
/// Substring tests on strings. ContainsText optionally compares upper-cased copies to ignore case,
/// and HasText is true only for non-null, non-empty input.
/// </summary>
internal sealed class TextMatcher3
{
    #region Impl

    internal static bool ContainsText(string text, string value, bool ignoreCase)
    {
        if (ignoreCase)
        {
            return text.ToUpper().Contains(value.ToUpper());
        }
        else
        {
            return text.Contains(value);
        }
    }

    #endregion Impl
    #region Helpers

    internal static bool HasText(string s)
    {
        return !string.IsNullOrEmpty(s);
    }

    #endregion Helpers
}
