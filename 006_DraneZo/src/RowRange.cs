/*
 * Holds a table's header properties, footer span data and row list, and exposes them as named
 * child style catalogs. WriteContent nests a new section under the caller's writer. It then writes
 * the context-level output, the header's export item and table style, and the footer. Next it
 * splits the rows into two groups by a flag on each row. Each non-empty group is written under its
 * own element carrying the same two attributes.
 */
using System;
using System.Collections.Generic;

internal sealed class RowRange : IStyleCatalog
{
    private TableProperties2 header;
    private SpanData footer;
    private List<TableRow2> items = new List<TableRow2>();

    public List<TableRow2> GetItems() => this.items;

    public void SetItems(List<TableRow2> value) => this.items = value;

    public TableProperties2 GetHeader() => this.header;

    public void SetHeader(TableProperties2 value) => this.header = value;

    public SpanData GetFooter() => this.footer;

    public void SetFooter(SpanData value) => this.footer = value;

    public NameValuePair2[] GetSheets() => new NameValuePair2[0];

    public ChildNode2[] GetRules()
    {
        List<ChildNode2> ruleList = new List<ChildNode2>();
        // Header and footer entries are added even when null, so the array always holds two
        // entries plus one for each row.
        ruleList.Add(new ChildNode2(StringTable5.Lookup(-844718007), (IStyleCatalog)this.header));
        ruleList.Add(new ChildNode2(StringTable5.Lookup(-844717865), (IStyleCatalog)this.footer));
        foreach (TableRow2 row in this.items)
            ruleList.Add(new ChildNode2(StringTable5.Lookup(-844717863), (IStyleCatalog)row));
        return ruleList.ToArray();
    }

    internal void WriteContent(ContentWriter writer, DocumentContext3 context, ReportTemplate template)
    {
        ContentWriter section = new ContentWriter(StringTable5.Lookup(-844717856));
        writer.bmmc((IXmlNodeChild)section);
        // From here on, all output goes into the new section rather than the caller's writer.
        writer = section;
        if (context.cpgf() != null)
            context.cpgf().fnav(writer, context, string.Empty);
        ExportItem exportItem = null;
        // The export item is looked up by the key of the header's style and is later handed to
        // every row; it stays null when the header or its style is missing.
        if (this.header != null && this.header.GetStyle() != null)
            exportItem = context.cpgk()[this.header.GetStyle().bzdf()];
        if (exportItem != null)
            exportItem.fnav(writer, context, string.Empty);
        if (this.header != null)
            this.header.WriteTableStyle(writer, context, string.Empty);
        if (this.footer != null)
            this.footer.gysq(writer);
        List<TableRow2> rowList1 = new List<TableRow2>();
        List<TableRow2> rowList2 = new List<TableRow2>();
        foreach (TableRow2 row in this.GetItems())
        {
            // A row joins the first group only when every link of this chain is non-null and the
            // final flag is true; a null anywhere sends it to the second group.
            if (row.ghqj() != null && row.ghqj().ckyy() != null && row.ghqj().ckyy().dilh())
                rowList1.Add(row);
            else
                rowList2.Add(row);
        }
        if (rowList1.Count > 0)
        {
            ContentWriter firstGroup = new ContentWriter(StringTable5.Lookup(-844717836));
            writer.bmmc((IXmlNodeChild)firstGroup);
            firstGroup.bmmb(new XmlAttribute2(StringTable5.Lookup(-844727986), StringTable5.Lookup(-844746791)));
            firstGroup.bmmb(new XmlAttribute2(StringTable5.Lookup(-844727973), StringTable5.Lookup(-844746791)));
            foreach (TableRow2 row in rowList1)
                row.ghqn(firstGroup, context, this, exportItem);
        }
        // An empty second group writes nothing, just as the first group is skipped when empty, so
        // no empty group element is produced.
        if (rowList2.Count <= 0)
            return;
        ContentWriter secondGroup = new ContentWriter(StringTable5.Lookup(-844717951));
        writer.bmmc((IXmlNodeChild)secondGroup);
        secondGroup.bmmb(new XmlAttribute2(StringTable5.Lookup(-844727986), StringTable5.Lookup(-844746791)));
        secondGroup.bmmb(new XmlAttribute2(StringTable5.Lookup(-844727973), StringTable5.Lookup(-844746791)));
        foreach (TableRow2 row in rowList2)
            row.ghqn(secondGroup, context, this, exportItem);
    }
}
