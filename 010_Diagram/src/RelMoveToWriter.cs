/// <summary>
/// Writes one RelMoveTo as an XML Row element of type RelMoveTo, carrying IX and Del attributes and
/// X and Y value elements.
/// </summary>
internal sealed class RelMoveToWriter {
    private Aspose.Diagram.RelMoveTo relMoveTo;
    private XmlStreamWriter writer;

    internal RelMoveToWriter(Aspose.Diagram.RelMoveTo relMoveTo, XmlStreamWriter writer) {
        this.relMoveTo = relMoveTo;
        this.writer = writer;
    }

    internal void WriteMoveTo() {
        writer.StartElement("Row");
        writer.WriteNonEmptyAttribute("T", "RelMoveTo");
        writer.WriteAttribute("IX", relMoveTo.IX);
        writer.WriteAttribute("Del", relMoveTo.Del);
        // X and Y are written after every attribute, because attributes must come before child
        // content.
        WriteX();
        WriteY();
        writer.EndEmptyOrFullElement();
    }

    internal void WriteX() {
        writer.WriteDoubleValueElement("X", relMoveTo.X);
    }

    internal void WriteY() {
        writer.WriteDoubleValueElement("Y", relMoveTo.Y);
    }
}
