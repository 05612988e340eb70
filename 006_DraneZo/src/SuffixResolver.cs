/// <summary>
/// Looks only at builders of exactly two characters and ignores the first one. A second character
/// of 'P' returns StringResource33 and 'o' returns StringResource73, so "xo" gives
/// StringResource73. Every other input returns an empty string.
/// </summary>
internal static class SuffixResolver
{
    public static string ResolveSuffix(System.Text.StringBuilder builder)
    {
        if (builder.Length == 2)
        {
            char c = builder[1];
            if (c == 'P')
            {
                return StringResources.StringResource33;
            }
            if (c == 'o')
            {
                return StringResources.StringResource73;
            }
        }
        return string.Empty;
    }
}
