/// <summary>
/// Reader callbacks for XML: begin and end, elements, attributes and text.
/// </summary>
internal interface IXmlReaderHandler
{
    void BeginRead();
    void EndRead();
    void ReadElement(System.Xml.XmlTextReader reader);
    void ReadAttributes(System.Xml.XmlTextReader reader);
    void ReadText(string text);
}
