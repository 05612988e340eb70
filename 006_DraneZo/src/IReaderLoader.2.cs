/*
 * Loads from a file path or an XmlTextReader, either whole or one element at a time, and can be
 * reset or closed.
 */
using System.Xml.XPath;

internal interface IReaderLoader
{
    void Reset();

    void Close();

    void ReadFrom(System.Xml.XmlTextReader reader);

    void ReadElement(System.Xml.XmlTextReader reader);

    void LoadFile(string path);
}
