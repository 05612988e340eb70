/*
 * Writes the six alignment flags of an Align object as boolean value elements through an
 * XmlStreamWriter. WriteAll emits the horizontal flags (left, center, right) before the vertical
 * ones (top, middle, bottom). Each single writer can also be called alone.
 */
using Aspose.Diagram;

internal sealed class ShapeAlignmentWriter
{
    private Align align;

    private XmlStreamWriter writer;

    internal ShapeAlignmentWriter(Align align, XmlStreamWriter writer)
    {
        this.align = align;
        this.writer = writer;
    }

    internal void WriteAll()
    {
        // Element order in the output follows these calls, so reordering them changes the written
        // XML.
        WriteLeft();
        WriteCenter();
        WriteRight();
        WriteTop();
        WriteMiddle();
        WriteBottom();
    }

    internal void WriteLeft()
    {
        writer.WriteBoolValueElement(StringTable.GetString2(-231419899), align.AlignLeft);
    }

    internal void WriteCenter()
    {
        writer.WriteBoolValueElement(StringTable.GetString2(-231419699), align.AlignCenter);
    }

    internal void WriteRight()
    {
        writer.WriteBoolValueElement(StringTable.GetString2(-231419725), align.AlignRight);
    }

    internal void WriteTop()
    {
        writer.WriteBoolValueElement(StringTable.GetString2(-231420042), align.AlignTop);
    }

    internal void WriteMiddle()
    {
        writer.WriteBoolValueElement(StringTable.GetString2(-231420125), align.AlignMiddle);
    }

    internal void WriteBottom()
    {
        writer.WriteBoolValueElement(StringTable.GetString2(-231419935), align.AlignBottom);
    }
}
