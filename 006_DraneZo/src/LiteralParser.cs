internal sealed class LiteralParser : RequestSenderBase2
{
    internal Maybe<IResourceProvider6> ParseLiteral(string text)
    {
        CharCursor3 cursor = new CharCursor3(text);
        cursor.Advance();
        while (!cursor.AtEnd())
        {
            // Code point 37 is '%', which is let through so existing percent-escapes survive while
            // any other flagged character rejects the whole literal.
            if (CharClass.hakr(cursor.CurrentCodePoint()) && cursor.CurrentCodePoint() != 37)
            {
                Send(StringDecoder2.GetString(1580254768));
                return new Maybe<IResourceProvider6>();
            }
            cursor.Advance();
        }
        System.Text.StringBuilder builder = StringBuilderPool.Rent();
        // The second pass rewinds and skips the first position again, matching the validation
        // pass.
        cursor.Reset();
        cursor.Advance();
        while (!cursor.AtEnd())
        {
            builder.Append(UriEscaper.EscapeChar(cursor.CurrentCodePoint(), UriEscaper.ExtendedFilter));
            cursor.Advance();
        }
        string escaped = builder.ToString();
        // The string is taken before the builder goes back to the pool.
        StringBuilderPool.Return(builder);
        return new Maybe<IResourceProvider6>(new TypedKey(escaped, ErrorCategory.Url));
    }
}
