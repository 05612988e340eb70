/*
 * Loads XML from a text reader, whole or as a fragment, or opens a path.
 */
using System.Xml;

internal interface IXmlReaderSink {
    void Reset();
    void Flush();
    void Load(XmlTextReader reader);
    void LoadFragment(XmlTextReader reader);
    void Open(string path);
}
