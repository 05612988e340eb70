/*
 * Produces text for a TtfFont through a TtfXmlWriter. ReadName runs the head, font, .notdef, glyph
 * and kerning steps in that order and returns GetXml.
 */
using System.Text;
using Aspose.Font.Ttf;

internal sealed class NameReader : NameReaderBase
{
    private TtfXmlWriter xmlWriter;

    public NameReader(TtfFont font)
    {
        xmlWriter = new TtfXmlWriter(font);
    }

    public string ReadName()
    {
        xmlWriter.WriteHeadElement();
        xmlWriter.WriteFontElement();
        xmlWriter.WriteNotDefGlyph();
        xmlWriter.WriteGlyphs();
        xmlWriter.WriteKerning();
        return xmlWriter.GetXml();
    }

    public Encoding TextEncoding()
    {
        return xmlWriter.GetEncoding();
    }
}
