/// <summary>
/// Writes a text object's value as raw markup inside one element, named from the string table,
/// through the given XML writer.
/// </summary>
internal sealed class TextValueWriter
{
    private Aspose.Diagram.Text text;
    private XmlStreamWriter writer;

    internal TextValueWriter(Aspose.Diagram.Text text, XmlStreamWriter dst)
    {
        this.text = text;
        this.writer = dst;
    }

    internal void WriteText()
    {
        writer.StartElement(StringTable.GetString2(-231390958));
        writer.WriteRawMarkup(text.Value.Text);
        writer.EndEmptyOrFullElement();
    }
}
