/// <summary>
/// Holds a document, an XML text writer and an object array through paired getters and setters, and
/// reports modified and loaded states.
/// </summary>
internal interface IDocumentStore {
    DraneZo.Document GetDocument();
    void SetDocument(DraneZo.Document document);
    System.Xml.XmlTextWriter GetWriter();
    void SetWriter(System.Xml.XmlTextWriter writer);
    object[] GetItems();
    void SetItems(object[] items);
    bool IsModified();
    bool IsLoaded();
}
