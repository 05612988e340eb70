/// <summary>
/// Maps a one-character name to FontNames.DigitBase and a two-character name ending in '0' or '1'
/// to DigitZero or DigitOne. Any other name gives an empty string, and the first character is never
/// checked.
/// </summary>
internal static class DigitSuffixMapper
{
    public static string Map(System.Text.StringBuilder name)
    {
        if (name.Length == 1)
        {
            return FontNames.DigitBase;
        }

        if (name.Length == 2)
        {
            switch (name[1])
            {
                case '0':
                    return FontNames.DigitZero;
                case '1':
                    return FontNames.DigitOne;
            }
        }

        return System.String.Empty;
    }
}
