/// <summary>
/// Describes an enum-valued property that reports IsEmptyElement as false and takes its accepted
/// keywords from one static lookup table. The static constructor fills that table once, mapping six
/// table strings to Keyword1 through Keyword6. GetKeywordTable returns that same table instance to
/// every caller, so any change to it is seen by all of them. The default value, Keyword2, is also
/// one of the six values in the table.
/// </summary>
internal sealed class SvgElementDescriptorA : ElementBase
{
    private static LookupTable<CssValue> keywordTable;

    static SvgElementDescriptorA()
    {
        keywordTable = new LookupTable<CssValue>();
        keywordTable.Add(StringTable.Get(-293272494), TypeRegistry.CssNamedValues.Keyword1);
        keywordTable.Add(StringTable.Get(-293272452), TypeRegistry.CssNamedValues.Keyword2);
        keywordTable.Add(StringTable.Get(-293493423), TypeRegistry.CssNamedValues.Keyword3);
        keywordTable.Add(StringTable.Get(-293272437), TypeRegistry.CssNamedValues.Keyword4);
        keywordTable.Add(StringTable.Get(-293230285), TypeRegistry.CssNamedValues.Keyword5);
        keywordTable.Add(StringTable.Get(-293272424), TypeRegistry.CssNamedValues.Keyword6);
    }

    public override string GetTagName()
    {
        return StringTable.Get(-293525334);
    }

    public override ColumnKind GetNodeKind()
    {
        return ColumnKind.EnumProperty;
    }

    public override bool IsEmptyElement()
    {
        return false;
    }

    public override CssValue GetDefaultElement()
    {
        return TypeRegistry.CssNamedValues.Keyword2;
    }

    public override LookupTable<CssValue> GetKeywordTable()
    {
        return keywordTable;
    }
}
