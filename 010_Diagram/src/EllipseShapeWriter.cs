/*
 * Writes an Ellipse geometry row as XML: a row element with a type attribute, the IX index and the
 * Del flag, followed by the six numeric cells X, Y, A, B, C and D in that fixed order. The row
 * element name, the type attribute name and its value are the same table entries GeomSerializer
 * checks for and maps to its ellipse case.
 */
using Aspose.Diagram;
internal sealed class EllipseShapeWriter
{
    private Ellipse ellipse;
    private XmlStreamWriter writer;
    internal EllipseShapeWriter(Ellipse ellipse, XmlStreamWriter writer)
    {
        this.ellipse = ellipse;
        this.writer = writer;
    }

    internal void WriteEllipse()
    {
        writer.StartElement(StringTable.GetString2(-231419251));
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231466427), StringTable.GetString2(-231451098));
        writer.WriteAttribute(StringTable.GetString2(-231419198), ellipse.IX);
        writer.WriteAttribute(StringTable.GetString2(-231419205), ellipse.Del);
        WriteXCell();
        WriteYCell();
        WriteACell();
        WriteBCell();
        WriteCCell();
        WriteDCell();
        // Closes the row opened by StartElement, so it must come after all six cell writes.
        writer.EndEmptyOrFullElement();
    }

    internal void WriteXCell()
    {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231420291), ellipse.X);
    }

    internal void WriteYCell()
    {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231420323), ellipse.Y);
    }

    internal void WriteACell()
    {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231420797), ellipse.A);
    }

    internal void WriteBCell()
    {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231412290), ellipse.B);
    }

    internal void WriteCCell()
    {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231422198), ellipse.C);
    }

    internal void WriteDCell()
    {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231421462), ellipse.D);
    }
}
