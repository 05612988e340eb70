internal sealed class TextEncoder : IEncodingSource
{
    private XmlDocumentWriter writer;

    public TextEncoder(OpenTypeFont font)
    {
        writer = new XmlDocumentWriter(font);
    }

    /// <summary>
    /// The writing order matters: sections, modules, root and entries must exist before links are
    /// built and the text is read.
    /// </summary>
    public string Complete()
    {
        writer.WriteSectionInfo();
        writer.WriteModuleInfo();
        writer.WriteRootEntry();
        writer.WriteEntries();
        writer.BuildLinks();
        return writer.GetXmlText();
    }

    public System.Text.Encoding GetEncoding()
    {
        return writer.GetEncoding();
    }
}
