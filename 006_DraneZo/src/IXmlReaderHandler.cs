/// <summary>
/// Callbacks for reading XML: begin, reset, element start, element end and text.
/// </summary>
internal interface IXmlReaderHandler
{
    void BeginRead();
    void Reset();
    void ReadElement(System.Xml.XmlTextReader reader);
    void ReadEndElement(System.Xml.XmlTextReader reader);
    void ReadText(string text);
}
