/*
 * Makes a possibly prefixed name usable as an XML name. It keeps the part before the first colon
 * and replaces every disallowed character in the rest with an escape mark followed by its numeric
 * code. The character classes in IsNameChar and IsNameStartChar follow the XML name-character
 * ranges, without the colon.
 */
using System;
using System.Text;

internal static class XmlNames
{
    public static string EscapeQualifiedName(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return name;
        }

        // Only the first colon splits the name. Later colons stay in the local part and are
        // escaped, because the colon is not a name character here, and the prefix is returned
        // unescaped.
        int colon = name.IndexOf(':');
        if (colon < 0)
        {
            return EscapeLocalName(name);
        }

        string prefix = name.Substring(0, colon);
        string localName = name.Substring(colon + 1);

        return prefix + StringDecoder2.GetString(1580706436) + EscapeLocalName(localName);
    }

    private static string EscapeLocalName(string name)
    {
        StringBuilder builder = new StringBuilder(name.Length);
        foreach (char ch in name)
        {
            // Every position, including the first, is tested with IsNameChar, so a leading digit,
            // '-' or '.' is kept.
            if (IsNameChar(ch))
            {
                builder.Append(ch);
                continue;
            }

            builder.Append('\u2182');
            // The char's code is written with a decoded format string, so a space becomes the mark
            // followed by 32 in that format. The mark U+2182 is itself a name-start character, so
            // it is never escaped.
            builder.Append(((int)ch).ToString(StringDecoder2.GetString(1580669079)));
        }

        return builder.ToString();
    }

    private static bool IsNameChar(char ch)
    {
        if (IsNameStartChar(ch))
        {
            return true;
        }

        if (ch == '-')
        {
            return true;
        }

        if (ch == '.')
        {
            return true;
        }

        if (ch >= '0' && ch <= '9')
        {
            return true;
        }

        if (ch == '\u00b7')
        {
            return true;
        }

        if (ch >= '\u0300' && ch <= '\u036f')
        {
            return true;
        }

        if (ch >= '\u203f' && ch <= '\u2040')
        {
            return true;
        }

        return false;
    }

    private static bool IsNameStartChar(char ch)
    {
        if (ch == '_')
        {
            return true;
        }

        if (ch >= 'A' && ch <= 'Z')
        {
            return true;
        }

        if (ch >= 'a' && ch <= 'z')
        {
            return true;
        }

        if (ch >= '\u00c0' && ch <= '\u00d6')
        {
            return true;
        }

        if (ch >= '\u00d8' && ch <= '\u00f6')
        {
            return true;
        }

        if (ch >= '\u00f8' && ch <= '\u02ff')
        {
            return true;
        }

        if (ch >= '\u0370' && ch <= '\u037d')
        {
            return true;
        }

        if (ch >= '\u037f' && ch <= '\u1fff')
        {
            return true;
        }

        if (ch >= '\u200c' && ch <= '\u200d')
        {
            return true;
        }

        if (ch >= '\u2070' && ch <= '\u218f')
        {
            return true;
        }

        if (ch >= '\u2c00' && ch <= '\u2fef')
        {
            return true;
        }

        // Chars are UTF-16 units and surrogates D800–DFFF fall in no range, so each half of a
        // supplementary character is escaped separately.
        if (ch >= '\u3001' && ch <= '\ud7ff')
        {
            return true;
        }

        if (ch >= '\uf900' && ch <= '\ufdcf')
        {
            return true;
        }

        if (ch >= '\ufdf0' && ch <= '\ufffd')
        {
            return true;
        }

        return false;
    }
}
