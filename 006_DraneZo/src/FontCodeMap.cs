/*
 * Maps a two-character code to one of thirteen FontNames table names. Only the second character is
 * read; the first character is never examined.
 */
using System.Text;

internal static class FontCodeMap
{
    public static string ResolveFontCode(StringBuilder code)
    {
        // Any other length, including an empty builder, skips the switch and falls through to
        // string.Empty.
        if (code.Length == 2)
        {
            // Matching is case-sensitive, so 'd' and 'D' select different names, and '*' is a
            // valid key as well.
            switch (code[1])
            {
                case 'c':
                {
                    return FontNames.HuffmanTableDefaultDc;
                }
                case 'd':
                {
                    return FontNames.HuffmanTableDcL;
                }
                case 'f':
                {
                    return FontNames.HuffmanTableDcC;
                }
                case 'j':
                {
                    return FontNames.HuffmanTableAcCe;
                }
                case '*':
                {
                    return FontNames.HuffmanTableAcLum;
                }
                case 'm':
                {
                    return FontNames.HuffmanTableAcC;
                }
                case 'r':
                {
                    return FontNames.HuffmanTableAcChrm;
                }
                case 's':
                {
                    return FontNames.HuffmanTableAcGr;
                }
                case 'w':
                {
                    return FontNames.HuffmanTableAcBa;
                }
                case 'z':
                {
                    return FontNames.HuffmanTableAcAa;
                }
                case 'D':
                {
                    return FontNames.HuffmanTableDefaultAc;
                }
                case 'J':
                {
                    return FontNames.HuffmanTableAcCo;
                }
                case 'L':
                {
                    return FontNames.HuffmanTableAcLa;
                }
                default:
                {
                    break;
                }
            }
        }
        // Unknown characters and wrong lengths both end here, so the result is never null; a
        // failed lookup gives an empty string instead.
        return string.Empty;
    }
}
