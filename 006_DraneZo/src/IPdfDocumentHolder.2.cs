/*
 * Holds a document, an XML text writer and a parameter array, and reports whether it can read and
 * write.
 */
using System.Xml;

internal interface IPdfDocumentHolder
{
    DraneZo.Document GetDocument();
    void SetDocument(DraneZo.Document document);
    XmlTextWriter GetWriter();
    void SetWriter(XmlTextWriter writer);
    object[] GetParameters();
    void SetParameters(object[] parameters);
    bool CanRead();
    bool CanWrite();
}
