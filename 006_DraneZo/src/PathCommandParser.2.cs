/*
 * Parses a token span into an AngleInput. It walks the span's tokens with a cursor and feeds each
 * one to an AngleReader, and Build produces the result. Each token's kind either sets a unit code
 * directly or parses token text as a value or an offset. A missing token list, an unknown kind, or
 * a walk that does not end on the span's last index goes to Guards.Fail.
 */
using System.IO;

internal sealed class PathCommandParser : ValueParser<AngleInput>
{
    public override IValueReader<AngleInput> CreateReader(IDocumentContext context)
    {
        var dictEnumerator = context;
        return new AngleReader(dictEnumerator);
    }

    public override AngleInput ParseCommands(IDocumentContext context, TokenSpan span)
    {
        var dict = span.GetTokens();
        if (dict == null)
        {
            Guards.Fail();
        }
        AngleReader rt = (AngleReader)this.CreateReader(context);

        var e = TokenCursor.Create(dict);
        do
        {
            var key = e.GetToken();
            switch (key.GetKind())
            {
            // Kinds 24 and 17 both set the value, parsed with the invariant culture as a long for
            // 24 and as a float for 17.
            case 24:
                rt.SetValue(long.Parse(e.GetToken().GetText(), Cultures.Invariant));
                break;    
            case 45:
                rt.SetUnit(3);
                break;
            case 9:
				rt.SetUnit(2);
				break;
            case 18:
				rt.SetUnit(4);
				break;
            case 17:
				rt.SetValue(float.Parse(e.GetToken().GetText(), Cultures.Invariant));
				break;
			case 15:
				// Drops the first character of the text before parsing, so text such as "x12"
				// parses as 12.
				rt.SetOffset(long.Parse(e.GetToken().GetText().Substring(1), Cultures.Invariant));    
                break;
            default:
                Guards.Fail();
                break;
            }
        }
        while (e.MoveNext());

        // The cursor must stop on index end minus one. For example, a range ending at 10 requires
        // the last token to sit at index 9.
        if (e.GetToken().GetIndex() != (span.GetRange().GetEnd() - 1))
        {
            Guards.Fail();
        }

        return rt.Build();
    }
}
