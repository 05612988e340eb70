/*
 * Handles one code point by reporting problem characters through parser.Send and appending the
 * escaped character to the root token's Argument.
 */
using System.Text;

sealed class CharacterAccumulator : CommandBase4
{
    public override void Apply(TemplateParser parser, CharCursor3 cursor)
    {
        switch (cursor.CurrentCodePoint())
        {
            // End of input (-1) leaves the argument unchanged.
            case -1:
                break;
            // A zero code point is reported and, unlike the default case, not appended.
            case 0:
                parser.Send(StringDecoder2.GetString(1580254441));
                break;
            // Reports do not stop processing: the escaped code point is appended even after a
            // Send.
            default:
                if (!CharClass.IsUrlCodePoint(cursor.CurrentCodePoint()) && cursor.CurrentCodePoint() != 37)
                {
                    parser.Send(StringDecoder2.GetString(1580254441));
                }

                if (cursor.CurrentCodePoint() == 37 && !cursor.MatchClass(16, false, 2))
                {
                    parser.Send(StringDecoder2.GetString(1580254441));
                }

                System.Text.StringBuilder builder = new System.Text.StringBuilder(parser.GetRootToken().Argument);
                builder.Append(UriEscaper.EscapeChar(cursor.CurrentCodePoint(), UriEscaper.ExtendedFilter));
                parser.GetRootToken().Argument = builder.ToString();
                break;
        }
    }
}
