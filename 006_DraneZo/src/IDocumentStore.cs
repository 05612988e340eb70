/*
 * Holds a DraneZo.Document, an XmlTextWriter and an object-array state, each with a getter and a
 * setter, plus modified and loaded queries.
 */
using System.Xml;

internal interface IDocumentStore {
    DraneZo.Document GetDocument();
    void SetDocument(DraneZo.Document document);
    System.Xml.XmlTextWriter GetXmlWriter();
    void SetXmlWriter(System.Xml.XmlTextWriter writer);
    object[] GetState();
    void SetState(object[] state);
    bool IsModified();
    bool IsLoaded();
}
