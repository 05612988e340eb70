/// <summary>
/// Stores one string and, on close, writes a fixed opening string, then the stored text, then a
/// closing brace to the printer.
/// </summary>
internal sealed class TextNode4 : ElementRendererBase
{
    private string text;

    internal TextNode4(string text)
    {
        this.text = text;
    }

    internal string GetText()
    {
        return text;
    }

    internal override void WriteClose(DocumentPrinter printer, bool flag)
    {
        DocumentPrinter opened = printer.AppendText(StringTable5.Lookup(-843640645));
        opened.AppendText(text).AppendChar('}');
    }
}
