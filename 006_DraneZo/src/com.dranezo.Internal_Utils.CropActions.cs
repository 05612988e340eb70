/// <summary>
/// ContainsText checks for a substring and compares uppercased copies when matchCase is true.
/// HasText is true for any non-null, non-empty string.
/// </summary>
internal sealed class TextHelper
{
    internal static bool ContainsText(string text, string val, bool matchCase)
    {
        var args = (matchCase) ?
            text.ToUpper().Contains(val.ToUpper()) :
            text.Contains(val);

        return args;
    }

    internal static bool HasText(string value)
    {
        var condition = !string.IsNullOrEmpty(value);
        return condition;
    }
}
