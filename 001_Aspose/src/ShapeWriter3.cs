/// <summary>
/// Writes one shape as an XML element: a fixed attribute, two empty ones, the text of ceiz(), a
/// fixed flag, then an anchor child. The anchor carries placement flags and two position children
/// filled from the eight integers that ceiw() returns. The constructor reads the shape from the
/// context once and keeps it.
/// </summary>
internal sealed class ShapeWriter3 : PartWriterBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private ShapeContext context;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Aspose.Cells.Drawing.Shape shape;

    internal ShapeWriter3(ShapeContext context)
    {
        this.context = context;
        this.shape = this.context.bhsb;
    }

    internal override void WriteShape(XmlStreamWriter writer)
    {
        writer.WriteSimpleElement(StringTable.xjd(-301087023));
        writer.WriteEscapedAttribute(StringTable.xjd(-301087034), StringTable.xjd(-301087184));
        writer.WriteEscapedAttribute(StringTable.xjd(-301285261), string.Empty);
        writer.WriteEscapedAttribute(StringTable.xjd(-301285273), string.Empty);
        writer.WriteEscapedAttribute(StringTable.xjd(-301087108), EnumStringConverter.adba(this.shape.ceiz()));
        writer.WriteEscapedAttribute(StringTable.xjd(-301087122), StringTable.xjd(-301362082));
        this.WriteAnchor(writer);
        writer.WriteFullEndElement();
    }

    private void WriteAnchor(XmlStreamWriter writer)
    {
        int[] values = this.shape.ceiw();
        int value0 = values[0];
        int value1 = values[1];
        int value2 = values[2];
        int value3 = values[3];
        int value4 = values[4];
        int value5 = values[5];
        int value6 = values[6];
        int value7 = values[7];
        writer.WriteSimpleElement(StringTable.xjd(-301087132));

        // MoveAndSize writes both flag attributes, Move only the second, and any other placement
        // writes neither.
        if (this.shape.cejl() == Aspose.Cells.Drawing.PlacementType.MoveAndSize)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301087157), StringTable.xjd(-301362082));
            writer.WriteEscapedAttribute(StringTable.xjd(-301087161), StringTable.xjd(-301362082));
        }
        else if (this.shape.cejl() == Aspose.Cells.Drawing.PlacementType.Move)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301087161), StringTable.xjd(-301362082));
        }

        // Each group of four is written third, first, fourth, second. If ceiw() returns {10, 20,
        // 30, 40, 50, 60, 70, 80}, the first child gets 30, 10, 40, 20 and the second gets 70, 50,
        // 80, 60. Fewer than eight values throws IndexOutOfRangeException at the reads above.
        this.WritePosition(writer, StringTable.xjd(-301086799), value2, value0, value3, value1);
        this.WritePosition(writer, StringTable.xjd(-301086804), value6, value4, value7, value5);
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// The four values are written as attributes in the order received, each turned to text through
    /// adba.
    /// </summary>
    private void WritePosition(XmlStreamWriter writer, string elementName, int firstValue, int secondValue, int thirdValue, int fourthValue)
    {
        writer.WriteSimpleElement(elementName);
        writer.WriteEscapedAttribute(StringTable.xjd(-301261382), EnumStringConverter.adba(firstValue));
        writer.WriteEscapedAttribute(StringTable.xjd(-301207895), EnumStringConverter.adba(secondValue));
        writer.WriteEscapedAttribute(StringTable.xjd(-301086823), EnumStringConverter.adba(thirdValue));
        writer.WriteEscapedAttribute(StringTable.xjd(-301086839), EnumStringConverter.adba(fourthValue));
        writer.WriteFullEndElement();
    }
}
