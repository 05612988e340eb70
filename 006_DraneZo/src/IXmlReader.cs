/*
 * Declares Open and Close plus reading from an XmlTextReader, reading its children, and reading an
 * element by name.
 */
using System.Xml;

internal interface IXmlReader {
    void Open();
    void Close();
    void ReadFrom(XmlTextReader reader);
    void ReadChildren(XmlTextReader reader);
    void ReadElement(string name);
}
