internal sealed partial class Literal : LiteralBase
{
    internal sealed partial class LiteralParser : ParserBase
    {
        public override LiteralBase Parse(ParseContext context, string text, ParseSettings settings)
        {
            // num is the index of the last character, so text of length 0 or 1 skips both quote
            // stripping and name resolution.
            int num = text.Length - 1;
            if (num > 0)
            {
                char quote = text[0];
                if (quote == '"' || quote == '\'')
                {
                    if (text[num] == quote)
                    {
                        // Matching quotes are removed: "ab" in quotes gives num 3 and Substring(1,
                        // 2) yields ab. A mismatched closing quote falls through to name
                        // resolution.
                        return new Literal(text.Substring(1, num - 1));
                    }
                }
                string resolved = ResolveName(text);
                // A null result leaves the text unchanged.
                if (resolved != null)
                {
                    text = resolved;
                }
            }
            return Literal.Create(text);
        }
    }
}
