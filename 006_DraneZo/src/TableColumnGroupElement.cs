/// <summary>
/// Turns a document context into ColumnItem objects, one per ElementEntry that a NodeWalker yields
/// from fmbi(false), each paired with this instance and the result of ewmi. The constructor passes
/// string-table values to the base and to ewmh.
/// </summary>
internal sealed class TableColumnGroupElement : CatalogBase, IElementStyleable, IElementSchema
{
    public TableColumnGroupElement()
    : base(StringTable2.GetString2(2122071203), StringTable2.GetString2(2122071213))
    {
        ewmh(StringTable2.GetString2(2122071174));
    }

    internal override System.Collections.Generic.IList<ColumnItem> BuildItems(DocumentContext2 context)
    {
        System.Collections.Generic.List<ColumnItem> items = new System.Collections.Generic.List<ColumnItem>();
        NodeWalker walker = new NodeWalker(context, 7d);
        foreach (ElementEntry entry in walker.fmbi(false))
        {
            items.Add(new ColumnItem(this, ewmi(), entry));
        }
        return items;
    }
}
