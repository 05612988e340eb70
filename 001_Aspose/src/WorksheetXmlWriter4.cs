/*
 * Writes one XML part for a worksheet: a standalone declaration and a root element with one
 * attribute taken from the save context. The root holds one element per RangeReference from the
 * sheet's cjac(), each with a nested slot element that in turn holds one entry element. Each
 * element is opened, given its attributes, filled with children and closed with a full end tag
 * before the next sibling starts.
 */
using System.Diagnostics;

internal sealed class WorksheetXmlWriter4 : PartWriterBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    private SheetSaveWriter writer;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    private Aspose.Cells.Worksheet sheet;

    internal WorksheetXmlWriter4(SheetSaveWriter saveWriter)
    {
        writer = saveWriter;
        // The sheet is taken once from the save writer at construction.
        sheet = saveWriter.Sheet;
    }

    internal override void WriteBody(XmlStreamWriter c)
    {
        c.WriteStandalone(true);
        c.WriteSimpleElement(StringTable.xjd(-301154381));
        c.WriteEscapedAttribute(StringTable.xjd(-301380479), writer.Context.caor.abjl());
        // Ranges are written in the order cjac() yields them; an empty sequence leaves the root
        // with no children.
        foreach (RangeReference range in sheet.cjac())
        {
            WriteRange(c, range);
        }
        c.WriteFullEndElement();
        c.WriteNewLineIfIndented();
        c.Flush();
    }

    private void WriteRange(XmlStreamWriter c, RangeReference e)
    {
        c.WriteSimpleElement(StringTable.xjd(-301154394));
        // Numeric values get their text from EnumStringConverter.adba, and the area text is
        // written as it is. All attributes go out before WriteSlot opens the nested element.
        c.WriteEscapedAttribute(StringTable.xjd(-301379500), EnumStringConverter.adba(e.Position()));
        c.WriteEscapedAttribute(StringTable.xjd(-301432573), e.AreaText());
        c.WriteEscapedAttribute(StringTable.xjd(-301119030), EnumStringConverter.adba(e.Ordinal2()));
        WriteSlot(c, e.Criteria());
        c.WriteFullEndElement();
    }

    private void WriteSlot(XmlStreamWriter c, ValueSlot e)
    {
        c.WriteSimpleElement(StringTable.xjd(-301154422));
        c.WriteEscapedAttribute(StringTable.xjd(-301379500), EnumStringConverter.adba(e.axsh()));
        // The label attribute is left out when the label is null or empty, instead of being
        // written empty.
        if (e.GetLabel() != null && e.GetLabel().Length != 0)
        {
            c.WriteEscapedAttribute(StringTable.xjd(-301108382), e.GetLabel());
        }
        WriteEntry(c, e.GetOwner());
        c.WriteFullEndElement();
    }

    private void WriteEntry(XmlStreamWriter c, NameEntry2 e)
    {
        c.WriteSimpleElement(StringTable.xjd(-301154310));
        c.WriteEscapedAttribute(StringTable.xjd(-301156015), EnumStringConverter.adba(e.GetNumber()));
        c.WriteEscapedAttribute(StringTable.xjd(-301156019), e.GetText());
        // AlignmentCode.leq turns the kind into text.
        c.WriteEscapedAttribute(StringTable.xjd(-301154631), AlignmentCode.leq(e.GetKind()));
        c.WriteFullEndElement();
    }
}
