/// <summary>
/// Shared arrays of resolved template field names and of control whitespace characters: bell,
/// backspace, line feed, carriage return, tab and vertical tab.
/// </summary>
internal static class TemplateTextConstants
{
    public static readonly string[] TemplateFieldNames = new string[] { StringResolver.DecodeString(-573992849), StringResolver.DecodeString(-573992840), StringResolver.DecodeString(-573992886) };

    public static readonly char[] WhitespaceCharacters = new char[] { '\a', '\b', '\n', '\r', '\t', '\v' };
}
