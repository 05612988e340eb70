/// <summary>
/// Static text helpers: escaping markup-special characters, left-padding with a repeated filler,
/// and replacing substrings, including the case of an empty pattern.
/// </summary>
internal sealed class MarkupText : FileHelperBase
{
    public MarkupText()
    {
        Initialize(this);
    }

    protected static void Initialize(MarkupText instance)
    {
    }

    /// <summary>
    /// Walks the text by code point and copies each one unchanged, except &amp;, &lt;, &gt; and,
    /// when escapeQuotes is true, the double and single quotes, which are replaced by string-table
    /// entries.
    /// </summary>
    public static string XmlEscape(string text, Maybe<bool> escapeQuotes)
    {
        CodePointBuilder builder = new CodePointBuilder();
        int i = 0;
        while (i < text.Length)
        {
            int index = i++;
            int codePoint = index >= text.Length ? -1 : (int)text[index];
            // A high surrogate is combined with the next char. For example, D83D followed by DE00
            // gives ((0xD83D - 0xD7C0) << 10) | (0xDE00 & 0x3FF) = 0x1F400 | 0x200 = 0x1F600.
            // Without a following low surrogate the char is kept as it is.
            if (codePoint >= 55296 && codePoint <= 56319)
            {
                int next = index + 1;
                int high = codePoint - 55232 << 10;
                int low = next >= text.Length ? -1 : (int)text[next];
                if (low >= 56320 && low <= 57343)
                {
                    codePoint = high | low & 1023;
                }
            }
            // A combined pair is at least 0x10000, so the low surrogate is skipped and not emitted
            // twice; a lone high surrogate stays below that value and the loop advances by one
            // char.
            if (codePoint >= 65536)
            {
                i++;
            }
            switch (codePoint)
            {
            case 34:
                if (escapeQuotes.Value)
                {
                    builder.Builder.Append(StringTable2.GetString2(2122251339));
                }
                else
                {
                    builder.AppendCodePoint(codePoint);
                }
                break;
            case 38:
                builder.Builder.Append(StringTable2.GetString2(2122277900));
                break;
            case 39:
                if (escapeQuotes.Value)
                {
                    builder.Builder.Append(StringTable2.GetString2(2120968154));
                }
                else
                {
                    builder.AppendCodePoint(codePoint);
                }
                break;
            case 60:
                builder.Builder.Append(StringTable2.GetString2(2122278008));
                break;
            case 62:
                builder.Builder.Append(StringTable2.GetString2(2122277987));
                break;
            default:
                builder.AppendCodePoint(codePoint);
                break;
            }
        }
        return builder.Builder.ToString();
    }

    /// <summary>
    /// Prefixes a with whole copies of b until the padding reaches c minus a's length, so the
    /// padding can overshoot. For example, a = 7, b = 0, c = 3 gives 007, while a = x, b = ab, c =
    /// 4 gives ababx. An empty b returns a unchanged.
    /// </summary>
    public static string PadText(string a, string b, int c)
    {
        if (b.Length <= 0)
        {
            return a;
        }
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        c -= a.Length;
        while (stringBuilder.Length < c)
        {
            stringBuilder.Append(ObjectUnwrap.Unwrap(b));
        }
        stringBuilder.Append(ObjectUnwrap.Unwrap(a));
        return stringBuilder.ToString();
    }

    public static string ReplaceText(string a, string b, string c)
    {
        // string.Replace throws ArgumentException for an empty search string, so that case goes
        // through StringWrapper instead.
        if (b.Length != 0)
        {
            return a.Replace(b, c);
        }
        return StringWrapper.Create(a, b).ReplaceAll(c);
    }
}
