/// <summary>
/// Rewrites a string for output. Unless the string matches a looked-up pattern, it is optionally
/// wrapped in double quotes and its runs of backslashes are rewritten. When escapeSpecial is set,
/// each code point for which CharComparer.evjh returns a non-negative result is prefixed with '^'.
/// Backslashes are buffered in a separate builder and flushed through ObjectFormatter.ggpu when a
/// different character arrives, which lets a run before a quote, or before the closing quote, be
/// emitted twice.
/// </summary>
internal sealed class LiteralEncoder : MemberAccessor
{
    /// <summary>
    /// Static and not assigned in this class; it must be set before any call with escapeSpecial
    /// true, since the second pass calls evjh on it.
    /// </summary>
    public static ElementList3<int> CharComparer;

    public LiteralEncoder()
    {
        InitializeState(this);
    }

    protected static void InitializeState(LiteralEncoder encoder)
    {
    }

    public static string EncodeLiteral(string value, bool escapeSpecial)
    {
        if (!new RegexMatcher(StringTable5.Lookup(-843927712), string.Empty).IsMatch(value))
        {
            TextBuilderWrapper result = new TextBuilderWrapper();
            // Quotes are added when either of two looked-up substrings occurs anywhere, when the
            // value is empty, or when a third substring occurs past index 0.
            bool needsQuotes = TextHelper.IndexOf(value, StringTable5.Lookup(-844756260), default(Tolerance<int>)) != -1 || TextHelper.IndexOf(value, StringTable5.Lookup(-844753803), default(Tolerance<int>)) != -1 || value == string.Empty || TextHelper.IndexOf(value, StringTable5.Lookup(-844751364), default(Tolerance<int>)) > 0;
            if (needsQuotes)
            {
                result.Builder.Append('"');
            }
            TextBuilderWrapper backslashes = new TextBuilderWrapper();
            for (int i = 0; i < value.Length; i++)
            {
                int index = i;
                Tolerance<int> codePoint = TextHelper.CharIndexAt(value, index);
                // Code points without the ctdq flag skip the switch and are copied after any
                // pending backslashes are flushed.
                if (!codePoint.ctdq)
                {
                    if (backslashes.Builder.Length > 0)
                    {
                        string pending = backslashes.Builder.ToString();
                        result.Builder.Append(ObjectFormatter.ggpu(pending));
                        backslashes = new TextBuilderWrapper();
                    }
                    result.AppendCodePoint(codePoint.ctdp);
                    continue;
                }
                switch (codePoint.ctdp)
                {
                    // Code 34 is the double quote: the pending backslash run is appended twice,
                    // then a looked-up string is appended in place of the quote.
                    case 34:
                        {
                            string pending = backslashes.Builder.ToString();
                            result.Builder.Append(ObjectFormatter.ggpu(pending));
                            result.Builder.Append(ObjectFormatter.ggpu(pending));
                            backslashes = new TextBuilderWrapper();
                            result.Builder.Append(StringTable5.Lookup(-843613667));
                            break;
                        }
                    case 92:
                        backslashes.Builder.Append('\\');
                        break;
                    default:
                        {
                            Tolerance<int> other = codePoint;
                            if (backslashes.Builder.Length > 0)
                            {
                                string pending = backslashes.Builder.ToString();
                                result.Builder.Append(ObjectFormatter.ggpu(pending));
                                backslashes = new TextBuilderWrapper();
                            }
                            result.AppendCodePoint(other.ctdp);
                            break;
                        }
                }
            }
            string trailing = backslashes.Builder.ToString();
            result.Builder.Append(ObjectFormatter.ggpu(trailing));
            // Inside quotes, the trailing run is appended a second time before the closing quote,
            // so a value ending in two backslashes has that run pass through ggpu twice before the
            // quote.
            if (needsQuotes)
            {
                trailing = backslashes.Builder.ToString();
                result.Builder.Append(ObjectFormatter.ggpu(trailing));
                result.Builder.Append('"');
            }
            value = result.Builder.ToString();
        }
        if (escapeSpecial)
        {
            TextBuilderWrapper escaped = new TextBuilderWrapper();
            for (int j = 0; j < value.Length; j++)
            {
                int index = j;
                Tolerance<int> codePoint = TextHelper.CharIndexAt(value, index);
                if (CharComparer.evjh(codePoint.ctdp, default(Tolerance<int>)) >= 0)
                {
                    escaped.Builder.Append('^');
                }
                escaped.AppendCodePoint(codePoint.ctdp);
            }
            return escaped.Builder.ToString();
        }
        return value;
    }
}
