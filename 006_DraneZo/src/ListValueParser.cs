/// <summary>
/// Describes an inherited property whose value is a list of colors, with an empty CssValueList as
/// the initial value. ComputeValue splits the input and switches on each item's Int16 code. Code 12
/// ends parsing at once with a list holding only EmptyValue and discards anything collected so far.
/// Code 0 is skipped. Codes 35 and 36 are looked up first among the three registered keywords, then
/// parsed by ColorParser. Any other code throws. For example, codes 35, 0, 36 give a two-element
/// list, while 35, 12 gives only EmptyValue.
/// </summary>
internal sealed class ListValueParser : NamedValueParser
{
    static Registry2<CssValue3> keywords;

    static ListValueParser()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Register(StringDecoder2.GetString(1580581439), ValueCatalog.Palette.ListValueA);
        keywords.Register(StringDecoder2.GetString(1580581573), ValueCatalog.Palette.ListValueB);
        keywords.Register(StringDecoder2.GetString(1580439821), ValueCatalog.Palette.ListValueC);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580657453);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.ColorList;
    }

    public override bool IsInherited()
    {
        return true;
    }

    public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
    {
        var items = TokenSplitter.SplitList(measurement);
        var values = new System.Collections.Generic.List<CssValue3>();

        foreach (var entry in items)
        {
            var item = entry;
            switch (item.GetInt16())
            {
                case 12:
                    if (values.Count > 0)
                    {
                        values.Clear();
                    }
                    values.Add(ValueCatalog.Palette.EmptyValue);
                    return new CssValueList(values);
                case 0:
                    continue;
                case 35:
                case 36:
                    break;
                default:
                    throw PropertyHandlerBase.CreateShort(item.GetInt16());
            }
            var value = GetKeywordMap().Find(item.GetLabel());
            if (value == null)
            {
                value = ColorParser.Parse(item.GetLabel());
            }

            values.Add(value);
        }

        return new CssValueList(values);
    }

    public override Registry2<CssValue3> GetKeywordMap()
    {
        return keywords;
    }

    public override CssValue3 GetInitialValue()
    {
        return new CssValueList();
    }
}
