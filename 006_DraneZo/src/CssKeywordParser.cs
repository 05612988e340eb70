/// <summary>
/// Maps a keyword held in a StringBuilder to a CSS value string by its first character, matched
/// case-sensitively. Single-character keywords and the two-character keywords "CS", "ID" and "RG"
/// return a fixed CssValues field. For the other listed letters, the whole builder goes to a
/// letter-specific parser, which decides the result. An empty builder, an unlisted first character,
/// or a failed length or second-character guard all yield string.Empty.
/// </summary>
internal static class CssKeywordParser
{
    public static string ParseKeyword(System.Text.StringBuilder keyword)
    {
        // Checked first so that keyword[0] below always has a character to read.
        if (keyword.Length == 0)
        {
            return string.Empty;
        }

        switch (keyword[0])
        {
            // When a guard fails, the case falls out of the switch. For example, "C" alone or "CX"
            // does not match case 'C', so it returns string.Empty at the end.
            case '"' when keyword.Length == 1:
                return CssValues.gusc;
            case '\'' when keyword.Length == 1:
                return CssValues.gusd;
            // Letters without a guard send keywords of any length, even one character, to their
            // parser.
            case 'B':
                    return BorderValueParser.cash(keyword);
            case 'C' when keyword.Length == 2 && keyword[1] == 'S':
                    return CssValues.gupy;
            case 'D':
                    return DimensionParser.bval(keyword);
            case 'E':
                    return ColorValueParser.gcbu(keyword);
            case 'F' when keyword.Length == 1:
                return CssValues.gurq;
            case 'G' when keyword.Length == 1:
                return CssValues.guqa;
            case 'I' when keyword.Length == 2 && keyword[1] == 'D':
                    return CssValues.guqy;
            case 'J' when keyword.Length == 1:
                return CssValues.guqq;
            case 'K' when keyword.Length == 1:
                return CssValues.guqc;
            case 'M':
                return NumberParser.erci(keyword);
            case 'Q' when keyword.Length == 1:
                return CssValues.guqt;
            case 'R' when keyword.Length == 2 && keyword[1] == 'G':
                    return CssValues.guqe;
            case 'S':
                    return ShorthandParser.cjhf(keyword);
            case 'T':
                    return TransformParser.eyop(keyword);
            case 'W':
                    return GradientParser.gjls(keyword);
            case 'b':
                    return BackgroundParser.biva(keyword);
            case 'c':
                    return CursorParser.ayww(keyword);
            case 'd':
                    return FontParser.eetc(keyword);
            case 'f':
                    return ListParser.cjhg(keyword);
            case 'g':
                    return EnumParser.enak(keyword);
            case 'h' when keyword.Length == 1:
                return CssValues.gurf;
            case 'i' when keyword.Length == 1:
                return CssValues.guqo;
            case 'j' when keyword.Length == 1:
                return CssValues.guqp;
            case 'k' when keyword.Length == 1:
                return CssValues.guqb;
            case 'l' when keyword.Length == 1:
                return CssValues.gurg;
            case 'm' when keyword.Length == 1:
                return CssValues.gurh;
            case 'n' when keyword.Length == 1:
                return CssValues.gurs;
            case 'q' when keyword.Length == 1:
                return CssValues.guqs;
            case 'r':
                    return TextParser.afty(keyword);
            case 's':
                    return StyleParser.ezbo(keyword);
            case 'v' when keyword.Length == 1:
                return CssValues.gurj;
            case 'w' when keyword.Length == 1:
                return CssValues.guqv;
            case 'y' when keyword.Length == 1:
                return CssValues.gurk;
        }

        return string.Empty;
    }
}
