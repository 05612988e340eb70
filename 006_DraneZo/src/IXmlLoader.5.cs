/*
 * Open and Close calls, reading XML or an XML fragment from an XmlTextReader, and loading from a
 * file name.
 */
using System.Xml;

internal interface IXmlLoader
{
    void Open();
    void Close();
    void ReadXml(XmlTextReader reader);
    void ReadXmlFragment(XmlTextReader reader);
    void LoadFromFile(string fileName);
}
