/// <summary>
/// Returns StringResource52 for any one-character code, StringResource12 for two characters ending
/// in 'C', StringResource14 for three characters ending in "CN", and an empty string for anything
/// else; the first character is never checked.
/// </summary>
internal static class CodeClassifier
{
    public static string ClassifyCode(System.Text.StringBuilder code)
    {
        if (code.Length == 1)
        {
            return StringResources.StringResource52;
        }
        if (code.Length == 2 && code[1] == 'C')
        {
            return StringResources.StringResource12;
        }
        if (code.Length == 3 && code[1] == 'C' && code[2] == 'N')
        {
            return StringResources.StringResource14;
        }
        return string.Empty;
    }
}
