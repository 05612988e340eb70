/// <summary>
/// Describes a leaf property that reports IsEmptyElement as true. Its static keyword table has a
/// single entry, which maps one table string to LeafDefault. Because that value is also the
/// default, the only keyword and the default are the same, and every caller of GetKeywordTable
/// receives the same table instance.
/// </summary>
internal sealed class SvgElementDescriptorB : LeafElement
{
    private static LookupTable<CssValue> keywordTable;

    static SvgElementDescriptorB()
    {
        keywordTable = new LookupTable<CssValue>();
        keywordTable.Add(StringTable.Get(-293208442), TypeRegistry.CssNamedValues.LeafDefault);
    }

    public override string GetTagName()
    {
        return StringTable.Get(-293546623);
    }

    public override ColumnKind GetNodeKind()
    {
        return ColumnKind.LeafProperty;
    }

    public override bool IsEmptyElement()
    {
        return true;
    }

    public override CssValue GetDefaultElement()
    {
        return TypeRegistry.CssNamedValues.LeafDefault;
    }

    public override LookupTable<CssValue> GetKeywordTable()
    {
        return keywordTable;
    }
}
