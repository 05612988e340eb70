/// <summary>
/// Property value parsed from a keyword table.
/// </summary>
internal class KeywordValueParser : ColorValueBase
{
    /// <summary>
    /// Filled once by the static constructor with three registrations and shared by all instances.
    /// GetKeywordTable returns this same object.
    /// </summary>
    private static Registry2<CssValue> keywordTable;

    static KeywordValueParser()
    {
        KeywordValueParser.keywordTable = new Registry2<CssValue>();
        KeywordValueParser.keywordTable.guzc(StringTable5.Lookup(-844740210), Registry6.Defaults.emyp);
        KeywordValueParser.keywordTable.guzc(StringTable5.Lookup(-844985265), Registry6.Defaults.eoca);
        KeywordValueParser.keywordTable.guzc(StringTable5.Lookup(-844985251), Registry6.Defaults.eocb);
    }

    public Registry2<CssValue> GetKeywordTable()
    {
        return KeywordValueParser.keywordTable;
    }

    /// <summary>
    /// A token with code 35 is lower-cased before lookup, so keywords match case-insensitively. A
    /// hit returns the shared registered value, and a miss throws through dwyi with the original
    /// text. Every other token is handled by the base parser.
    /// </summary>
    public override CssValue ParseValue(Token4 contentItem, ParseContext context)
    {
        this.GetKeywordTable();
        if (contentItem.__n8122039cc8f56f8135d1af73() == 35)
        {
            string str = contentItem.__nbdf3de18be5b39524ca52f8e().ToLowerInvariant();
            CssValue propValue = this.GetKeywordTable().guzd(str);
            if (propValue != null)
            {
                return propValue;
            }
            else
            {
                throw ErrorFactory.dwyi(contentItem.__nbdf3de18be5b39524ca52f8e());
            }
        }

        return base.ParseValue(contentItem, context);
    }
}
