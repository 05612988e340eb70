/// <summary>
/// Writes a text transform's seven values as double-valued elements through XmlStreamWriter.
/// WriteTextXForm calls the writers for pin X and Y, width, height, local pin X and Y, and then
/// angle, in that order. It opens no enclosing element, so the values land inside whatever element
/// the caller has open.
/// </summary>
internal sealed class TextTransformWriter {
    private Aspose.Diagram.TextXForm textXForm;
    private XmlStreamWriter writer;

    internal TextTransformWriter(Aspose.Diagram.TextXForm source, XmlStreamWriter target) {
        textXForm = source;
        writer = target;
    }

    internal void WriteTextXForm() {
        WriteTxtPinX();
        WriteTxtPinY();
        WriteTxtWidth();
        WriteTxtHeight();
        WriteTxtLocPinX();
        WriteTxtLocPinY();
        WriteTxtAngle();
    }

    internal void WriteTxtPinX() {
        // Each writer passes the whole cell to WriteDoubleValueElement, not just its number.
        writer.WriteDoubleValueElement(StringTable.GetString2(-231456291), textXForm.TxtPinX);
    }

    internal void WriteTxtPinY() {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231456301), textXForm.TxtPinY);
    }

    internal void WriteTxtWidth() {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231456351), textXForm.TxtWidth);
    }

    internal void WriteTxtHeight() {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231456336), textXForm.TxtHeight);
    }

    internal void WriteTxtLocPinX() {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231456384), textXForm.TxtLocPinX);
    }

    internal void WriteTxtLocPinY() {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231456367), textXForm.TxtLocPinY);
    }

    internal void WriteTxtAngle() {
        writer.WriteDoubleValueElement(StringTable.GetString2(-231456670), textXForm.TxtAngle);
    }
}
