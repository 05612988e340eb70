/*
 * Get and set pairs for a Document, an XmlTextWriter and an argument array, plus read-only loaded
 * and ready flags.
 */
using System.Xml;

internal interface IDocumentState
{
    DraneZo.Document GetDocument();
    void SetDocument(DraneZo.Document document);
    XmlTextWriter GetXmlWriter();
    void SetXmlWriter(XmlTextWriter writer);
    object[] GetArguments();
    void SetArguments(object[] arguments);
    bool IsLoaded();
    bool IsReady();
}
