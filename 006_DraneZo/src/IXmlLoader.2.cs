/*
 * XML loading that reads from System.Xml's XmlTextReader whole or by element, loads a file by
 * path, and can Reset.
 */
using System.Xml;

internal interface IXmlLoader
{
    void Load();

    void Reset();

    void ReadFrom(XmlTextReader reader);

    void ReadElement(XmlTextReader reader);

    void LoadFile(string path);
}
