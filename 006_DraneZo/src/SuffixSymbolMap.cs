/*
 * Maps a short buffer to an operator code. A buffer of length 1 gives OperatorCodes.fani whatever
 * its character, and a buffer of length 2 depends on its second character.
 */
using System.Text;

internal static class SuffixSymbolMap
{
    /// <summary>
    /// For length 2, '0' gives fapj and '1' gives fapk, so "x1" yields fapk. "x2", an empty buffer
    /// or any longer buffer yields string.Empty.
    /// </summary>
    public static string ResolveSuffix(StringBuilder sb)
    {
        bool flag = sb.Length == 1;
        string result;
        if (flag)
        {
            result = OperatorCodes.fani;
        }
        else
        {
            bool flag2 = sb.Length == 2;
            if (flag2)
            {
                char c = sb[1];
                char c2 = c;
                if (c2 != '0')
                {
                    if (c2 == '1')
                    {
                        result = OperatorCodes.fapk;
                        return result;
                    }
                }
                else
                {
                    result = OperatorCodes.fapj;
                    return result;
                }
            }
            result = string.Empty;
        }
        return result;
    }
}
