/// <summary>
/// Matches a non-repeatable value by running the base matcher across the whole token chain and
/// collecting the results in a ValueList. At most one list result and one single result are
/// accepted, in either order. A static table shared by every instance maps one keyword to
/// Registry6.Defaults.emyp. CreateValue wraps that same value in a new ValueList as the default.
/// </summary>
sealed class CssValueParser : CaseInsensitiveMatcher2
{
    private static readonly Registry2<CssValue> valueTable;

    static CssValueParser()
    {
        valueTable = new Registry2<CssValue>();
        valueTable.guzc(StringTable5.Lookup(-844740210), Registry6.Defaults.emyp);
    }

    public override bool IsRepeatable() => false;

    public override Registry2<CssValue> GetValueTable() => valueTable;

    public override CssValue CreateValue()
    {
        ValueList values = new ValueList();
        values.hbeh(Registry6.Defaults.emyp);
        return values;
    }

    public override string Keyword() => StringTable5.Lookup(-844957543);

    public override ValueKind3 Kind() => ValueKind3.jlvu;

    /// <summary>
    /// The do-while calls the base matcher once before token is tested for null.
    /// </summary>
    public override CssValue Match(Token4 token, ParseContext context)
    {
        ValueList values = new ValueList();
        bool endNotationFound = false;
        bool ruleFound = false;
        do
        {
            CssValue value = base.Match(token, context);
            values.hbeh(value);
            // A list result skips list.Length tokens, and a plain result skips one. A second
            // result of either kind throws the error from ErrorFactory.dwyk with that result's CSS
            // text. Because of this, the returned list holds at most two entries.
            if (value is ValueList list)
            {
                if (ruleFound) throw ErrorFactory.dwyk(list.CSSText);
                ruleFound = true;
                for (int i = 0; i < list.Length; i++)
                {
                    token = token.__n9974b8eb284b77717ada0960();
                }
            }
            else
            {
                if (endNotationFound) throw ErrorFactory.dwyk(value.CSSText);
                endNotationFound = true;
                token = token.__n9974b8eb284b77717ada0960();
            }
        } while (token != null);

        return values;
    }
}
