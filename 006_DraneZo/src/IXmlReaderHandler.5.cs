/*
 * Callbacks for document start and end, element start and end through an XmlTextReader, and text
 * content.
 */
using System.Xml;

interface IXmlReaderHandler
{
    void OnStartDocument();

    void OnEndDocument();

    void OnStartElement(XmlTextReader reader);

    void OnEndElement(XmlTextReader reader);

    void OnText(string text);
}
