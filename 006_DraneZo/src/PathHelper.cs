/// <summary>
/// Provides string helpers for URI-like paths: rootedness tests, joining a base with a relative
/// part, and fragment and directory extraction. It also does percent escaping and unescaping. The
/// resolve methods keep a rooted second argument unchanged and otherwise join it through
/// CombinePaths. EnsureEscaped escapes only when NeedsEscaping reports a problem.
/// </summary>
internal static class PathHelper
{
    /// <summary>
    /// Any of these characters makes NeedsEscaping return true, but EscapeChars escapes by the
    /// separate set checked in IsReservedChar.
    /// </summary>
    private static readonly char[] unsafeChars = new char[10]
    {
        ' ', '%', '<', '>', '[',
        ']', '{', '}', '"', '`'
    };

    private static readonly char[] separators = new char[2] { '/', '\\' };

    public static string ResolveRelative(string a, string b)
    {
        string text = b;
        if (!IsRootedPath(text))
        {
            return CombinePaths(a, b);
        }

        return b;
    }

    public static string ResolveUnescapedPath(string a, string b)
    {
        b = UnescapeUri(b);
        if (!IsRootedPath(b))
        {
            return CombinePaths(a, b);
        }

        return b;
    }

    public static string GetFragment(string a)
    {
        // Splits at the first '#', so "a#b#c" gives "b#c". A string without '#' gives an empty
        // string.
        int num = a.IndexOf('#');
        if (num < 0)
        {
            return string.Empty;
        }

        return a.Substring(num + 1);
    }

    /// <summary>
    /// A null base becomes empty. The separator and b are appended only when b has text.
    /// </summary>
    public static string AppendQuery(string a, string b)
    {
        if (a == null)
        {
            a = string.Empty;
        }

        if (DataHelpers.HasText(b))
        {
            return a + StringDecoder2.GetString(1580711850) + b;
        }

        return a;
    }

    public static bool IsRootedPath(string a)
    {
        if (HasVolumeSeparator(a) || IsDriveRooted(a))
        {
            return true;
        }

        return HasProtocolPrefix(a);
    }

    public static bool HasVolumeSeparator(string a)
    {
        // The colon must sit past index 1, so "C:\x" is false here while "abc:x" is true.
        return a.IndexOf(':') > 1;
    }

    public static bool IsAbsolutePath(string a)
    {
        if (IsDriveRooted(a))
        {
            return true;
        }

        return HasProtocolPrefix(a);
    }

    public static bool IsDriveRooted(string a)
    {
        // Null or empty input counts as rooted, which makes IsRootedPath and IsAbsolutePath true
        // for it too.
        if (string.IsNullOrEmpty(a))
        {
            return true;
        }

        // Needs a letter, a colon and a slash or backslash, so "C:\a" is true while "C:" and "C:a"
        // are false.
        if (a.Length > 2 && IsAsciiLetter(a[0]) && a[1] == ':')
        {
            return a[2] == '\\' || a[2] == '/';
        }

        return false;
    }

    public static bool HasProtocolPrefix(string a)
    {
        return a.StartsWith(StringDecoder2.GetString(1580669046));
    }

    public static bool HasSecondaryPrefix(string a)
    {
        return a.StartsWith(StringDecoder2.GetString(1580482931));
    }

    private static bool IsAsciiLetter(char a)
    {
        if ((a < 'a' || a > 'z') && (a < 'A' || a > 'Z'))
        {
            return false;
        }

        return true;
    }

    public static string CombinePaths(string a, string b)
    {
        if (!DataHelpers.HasText(a))
        {
            return b;
        }

        // Uses the first encoded separator if the base already contains it, and the second
        // otherwise. The separator is not added again when the base already ends with it.
        string text = ((a.IndexOf(StringDecoder2.GetString(1580711810)) != -1) ? StringDecoder2.GetString(1580711810) : StringDecoder2.GetString(1580711127));
        if (a.EndsWith(text))
        {
            return a + b;
        }

        return a + text + b;
    }

    public static string GetDirectory(string a)
    {
        int num = a.LastIndexOfAny(separators);
        if (num >= 0)
        {
            // Max keeps a leading separator, so "/x" yields "/" while "a/b/c" yields "a/b".
            return a.Substring(0, System.Math.Max(num, 1));
        }

        return StringDecoder2.GetString(1580704052);
    }

    public static bool HasExtensionSegment(string a)
    {
        int num = a.LastIndexOf('.');
        int num2 = a.LastIndexOfAny(separators);
        int num3 = a.IndexOf(StringDecoder2.GetString(1580482820));
        // True only when the last dot follows the last separator and the encoded marker is absent
        // or does not start two characters before that separator.
        if (num > num2)
        {
            return num3 < 0 || num3 + 2 != num2;
        }

        return false;
    }

    public static bool StartsWithQuery(string a)
    {
        return a.StartsWith(StringDecoder2.GetString(1580711850));
    }

    public static string EnsureEscaped(string a)
    {
        if (!NeedsEscaping(a))
        {
            return a;
        }

        return EscapeChars(a);
    }

    public static string EscapeChars(string a)
    {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        for (int i = 0; i < a.Length; i++)
        {
            char c = a[i];
            if (IsReservedChar(c))
            {
                AppendEscaped(stringBuilder, c);
            }
            else
            {
                stringBuilder.Append(c);
            }
        }

        return stringBuilder.ToString();
    }

    public static string UnescapeUri(string a)
    {
        if (!DataHelpers.HasText(a))
        {
            return a;
        }

        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        int i = 0;
        while (i < a.Length)
        {
            char c = a[i];
            // The bound ensures two characters follow the '%'. A '%' near the end, or one followed
            // by non-hex characters, is copied unchanged.
            if (c == '%' && i + 2 < a.Length)
            {
                string a2 = a.Substring(i, 3);
                if (IsEscapeSequence(a2))
                {
                    // Each escape becomes a single char with that code, so "a%20b" gives "a b".
                    // Consecutive escapes are never merged into one character.
                    stringBuilder.Append(DecodeEscape(a2));
                    i += 3;
                    continue;
                }
            }

            stringBuilder.Append(c);
            i++;
        }

        return stringBuilder.ToString();
    }

    private static bool IsReservedChar(char a)
    {
        return StringDecoder2.GetString(1580482846).IndexOf(a) >= 0;
    }

    private static bool NeedsEscaping(string a)
    {
        if (!DataHelpers.HasText(a))
        {
            return false;
        }

        if (IsDriveRooted(a) || HasProtocolPrefix(a))
        {
            return false;
        }

        if (a.IndexOfAny(unsafeChars) >= 0)
        {
            return true;
        }

        for (int i = 0; i < a.Length; i++)
        {
            // Flags a '%' such as "%zz" that is not followed by two hex digits. A '%' within the
            // last two characters is never flagged.
            if (a[i] == '%' && i + 2 < a.Length && !IsEscapeSequence(a.Substring(i, 3)))
            {
                return true;
            }
        }

        return false;
    }

    private static bool IsEscapeSequence(string a)
    {
        if (a.Length == 3 && a[0] == '%' && DataHelpers.IsHexChar(a[1]))
        {
            return DataHelpers.IsHexChar(a[2]);
        }

        return false;
    }

    private static char DecodeEscape(string a)
    {
        return (char)(ushort)(DataHelpers.HexDigitValue(a[1]) * 16 + DataHelpers.HexDigitValue(a[2]));
    }

    private static void AppendEscaped(System.Text.StringBuilder a, char b)
    {
        a.Append('%');
        // The byte cast keeps only the char's low 8 bits.
        a.Append(DataHelpers.ByteToHexChars((byte)b));
    }
}
