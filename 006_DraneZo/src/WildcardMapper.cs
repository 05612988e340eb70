/// <summary>
/// Returns FontNames.AnyChar for a one-character name and AnyCharStar for two characters ending in
/// '*'. Anything else gives an empty string.
/// </summary>
internal static class WildcardMapper
{
    public static string Map(System.Text.StringBuilder name)
    {
        if (name.Length == 1)
        {
            return FontNames.AnyChar;
        }

        if (name.Length == 2 && name[1] == '*')
        {
            return FontNames.AnyCharStar;
        }

        return System.String.Empty;
    }
}
