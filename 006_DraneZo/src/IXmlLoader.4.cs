/// <summary>
/// Loads and saves XML, reading the header and content from an XmlTextReader or loading from a
/// path.
/// </summary>
internal interface IXmlLoader {
    void Load();
    void Save();
    void ReadHeader(System.Xml.XmlTextReader reader);
    void ReadContent(System.Xml.XmlTextReader reader);
    void LoadFile(string path);
}
