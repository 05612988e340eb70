/*
 * Turns a possibly prefixed name into one made only of XML name characters. The part before the
 * first colon is kept unchanged and joined to the sanitized rest by a looked-up separator. Null or
 * empty input is returned as is.
 */
using System;
using System.Text;

internal static class XmlNameEncoder
{
    public static string EncodeQualifiedName(string name)
    {
        if (string.IsNullOrEmpty(name)) return name;

        int idx = name.IndexOf(':');
        if (idx < 0)
        {
            return SanitizeName(name);
        }

        string prefix = name.Substring(0, idx);
        string suffix = name.Substring(idx + 1);
        return prefix + StringTable5.Lookup(-844756051) + SanitizeName(suffix);
    }

    private static string SanitizeName(string s)
    {
        var sb = new StringBuilder(s.Length);
        foreach (char c in s)
        {
            if (IsNameChar(c))
            {
                sb.Append(c);
            }
            else
            {
                sb.Append('\u2182');
                sb.Append(((int)c).ToString(StringTable5.Lookup(-844711455)));
            }
        }
        return sb.ToString();
    }

    private static bool IsNameChar(char c)
    {
        // Every position, including the first, is checked against this wider set, so a leading
        // digit or hyphen is kept.
        if (IsNameStartChar(c))
            return true;

        return c == '-'
            || c == '.'
            || (c >= '0' && c <= '9')
            || c == 0x00B7
            || (c >= 0x0300 && c <= 0x036F)
            || (c >= 0x203F && c <= 0x2040);
    }

    private static bool IsNameStartChar(char c)
    {
        return c == '_'
            || (c >= 'A' && c <= 'Z')
            || (c >= 'a' && c <= 'z')
            || (c >= 0x00C0 && c <= 0x00D6)
            || (c >= 0x00D8 && c <= 0x00F6)
            || (c >= 0x00F8 && c <= 0x02FF)
            || (c >= 0x0370 && c <= 0x037D)
            || (c >= 0x037F && c <= 0x1FFF)
            || c == 0x200C || c == 0x200D
            || c == 0x2070 || (c >= 0x2070 && c <= 0x218F)
            || (c >= 0x2C00 && c <= 0x2FEF)
            || (c >= 0x3001 && c <= 0xD7FF)
            || (c >= 0xF900 && c <= 0xFDCF)
            || (c >= 0xFDF0 && c <= 0xFFFD);
    }
}
