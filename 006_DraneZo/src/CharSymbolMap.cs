/*
 * Maps a two-character buffer to an operator code using only its second character, so the first
 * character plays no part. Any other length, or an unlisted second character, yields string.Empty
 * as the no-match result.
 */
using System.Text;

internal static class CharSymbolMap
{
    /// <summary>
    /// Lowercase c, d, f, j, m, r, s, w and z are matched first, and the nested switch in the
    /// default branch adds '*', 'D', 'L' and 'J'. Matching is case-sensitive: "xm" returns
    /// OperatorCodes.faox, while "xM" falls through to string.Empty.
    /// </summary>
    public static string ResolveSymbol(StringBuilder sb)
    {
        bool flag = sb.Length == 2;
        string result;
        if (flag)
        {
            char c = sb[1];
            char c2 = c;
            switch (c2)
            {
                case 'c':
                    result = OperatorCodes.fapc;
                    return result;
                case 'd':
                    result = OperatorCodes.faov;
                    return result;
                case 'f':
                    result = OperatorCodes.fapd;
                    return result;
                case 'j':
                    result = OperatorCodes.fapa;
                    return result;
                case 'm':
                    result = OperatorCodes.faox;
                    return result;
                case 'r':
                    result = OperatorCodes.fapf;
                    return result;
                case 's':
                    result = OperatorCodes.fapg;
                    return result;
                case 'w':
                    result = OperatorCodes.faph;
                    return result;
                case 'z':
                    result = OperatorCodes.fapi;
                    return result;
                default:
                    switch (c2)
                    {
                        case '*':
                            result = OperatorCodes.faou;
                            return result;
                        case 'D':
                            result = OperatorCodes.faow;
                            return result;
                        case 'L':
                            result = OperatorCodes.fape;
                            return result;
                        case 'J':
                            result = OperatorCodes.fapb;
                            return result;
                    }
                    break;
            }
        }
        result = string.Empty;
        return result;
    }
}
