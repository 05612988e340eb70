/// <summary>
/// Writes one XML part from a list of items held by the worksheets' source object. WriteBody emits
/// a declaration, then a root element with a count, then one element per item. Each item has an
/// optional label and one nested element per typed entry, and every element is closed with a full
/// end element.
/// </summary>
internal sealed class AutoFilterWriter : PartWriterBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private IBookSource bookSource;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool alternate;

    internal AutoFilterWriter(ExportContext7 context, bool alternate)
    {
        this.bookSource = context.camw.Worksheets.cjgo().btbm;
        this.alternate = alternate;
    }

    internal override void WriteBody(XmlStreamWriter writer)
    {
        writer.WriteDeclaration();
        // When alternate is true, the bqhm list is used with a different root element and
        // attribute value; otherwise bqhe is used.
        System.Collections.Generic.List<ExportContext5> items = this.bookSource.bqhe;
        if (this.alternate)
        {
            items = this.bookSource.bqhm;
            writer.WriteSimpleElement(StringTable.xjd(-301116522));
            writer.WriteAttributeValue(StringTable.xjd(-301380479), StringTable.xjd(-301116739));
        }
        else
        {
            writer.WriteSimpleElement(StringTable.xjd(-301116422));
            writer.WriteAttributeValue(StringTable.xjd(-301380479), StringTable.xjd(-301132209));
        }
        // The count is taken from the chosen list, so it equals the number of item elements
        // written below.
        writer.WriteIntAttribute(StringTable.xjd(-301096491), items.Count);
        foreach (ExportContext5 item in items)
        {
            writer.WriteSimpleElement(StringTable.xjd(-301457276));
            if (!string.IsNullOrEmpty(item.Label))
            {
                writer.WriteEscapedAttribute(StringTable.xjd(-301371552), item.Label);
            }
            // If Entries is null, the item element is still written and counted, but it has no
            // children.
            if (item.Entries != null)
            {
                foreach (TypedValue value in item.Entries)
                {
                    writer.WriteSimpleElement(StringTable.xjd(-301284531));
                    writer.WriteEscapedAttribute(StringTable.xjd(-301110655), value.Text);
                    // The category attribute uses the same name key as the item label.
                    writer.WriteAttributeValue(StringTable.xjd(-301371552), TypedValue.FormatCategory(value.agob));
                    writer.WriteFullEndElement();
                }
            }
            writer.WriteFullEndElement();
        }
        writer.WriteFullEndElement();
        writer.WriteNewLineIfIndented();
    }
}
