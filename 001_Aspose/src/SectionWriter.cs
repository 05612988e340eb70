/// <summary>
/// Writes one XML part: it marks the document standalone, opens a root element carrying four
/// attributes (the last two values come from the export settings), opens a child element holding a
/// fixed raw string, emits the exporter's shape items inside it, then closes both elements and
/// flushes. The exporter and context come in through the constructor and are only read here.
/// </summary>
internal sealed class SectionWriter : PartWriterBase
{
    [System.Diagnostics.DebuggerBrowsable(
        System.Diagnostics.DebuggerBrowsableState.Never)]
    private DrawingExporter exporter;

    [System.Diagnostics.DebuggerBrowsable(
        System.Diagnostics.DebuggerBrowsableState.Never)]
    [FieldFlag]
    private ExportContext7 context;

    internal SectionWriter(DrawingExporter c, ExportContext7 e)
    {
        exporter = c;
        context = e;
    }

    internal override void WriteContent(XmlStreamWriter c)
    {
        _ = exporter.sheetRef.Worksheet;
        c.WriteStandalone(true);
        c.WriteSimpleElement(StringTable.Get(-301137640));
        c.WriteQualifiedAttribute(
            StringTable.Get(-301380479),
            StringTable.Get(-301137490),
            null,
            StringTable.Get(-301137650));
        c.WriteQualifiedAttribute(
            StringTable.Get(-301380479),
            StringTable.Get(-301137585),
            null,
            StringTable.Get(-301137595));
        c.WriteQualifiedAttribute(
            StringTable.Get(-301380479),
            StringTable.Get(-301288514),
            null,
            context.Settings.GetPrimaryNamespace());
        c.WriteQualifiedAttribute(
            StringTable.Get(-301380479),
            StringTable.Get(-301432573),
            null,
            context.Settings.GetSecondaryNamespace());
        c.WriteSimpleElement(StringTable.Get(-301136250));
        c.WriteRawString(StringTable.Get(-301136139));
        WriteShapes(c);
        // These two end calls close the child element and then the root, matching the two elements
        // opened above.
        c.WriteFullEndElement();
        c.WriteFullEndElement();
        c.WriteNewLineIfIndented();
        c.Flush();
    }

    private void WriteShapes(XmlStreamWriter c)
    {
        // A null or empty item array writes no shapes, leaving the child element with only the raw
        // string.
        if (exporter.items == null ||
            exporter.items.Length == 0)
        {
            return;
        }

        foreach (ShapeContext i in exporter.items)
        {
            // Items without a shape are skipped.
            if (i.Shape != null)
            {
                WriteShape(i, c);
            }
        }
    }

    private void WriteShape(ShapeContext c, XmlStreamWriter e)
    {
        new NodeEmitter(c)
        {
            // The prefix is the same string table entry used in the second root attribute.
            Prefix = StringTable.Get(-301137585),
        }.Write(e);
    }
}
