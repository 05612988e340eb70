/*
 * Writes XML nodes, elements, text, and whole documents with a schema to a TextWriter. Every write
 * method has a twin ending in WithOptions that also takes SerializeOptions.
 */
using System.IO;

internal interface ITextSerializer
{
    void WriteCki(IXmlNode node, TextWriter writer);
    void WriteCkiWithOptions(IXmlNode node, TextWriter writer, SerializeOptions options);
    void WriteEab(IXmlElement element, TextWriter writer);
    void WriteEabWithOptions(IXmlElement element, TextWriter writer, SerializeOptions options);
    void WriteExp(IXmlText text, TextWriter writer);
    void WriteExpWithOptions(IXmlText text, TextWriter writer, SerializeOptions options);
    void WriteDocument(IXmlDocument document, IXmlSchema schema, TextWriter writer);
    void WriteDocumentWithOptions(IXmlDocument document, IXmlSchema schema, TextWriter writer, SerializeOptions options);
}
