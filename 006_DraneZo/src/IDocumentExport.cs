/*
 * Holds export state: a DraneZo document, an XmlTextWriter and an object array of state, each with
 * a getter and setter, plus exported and validity checks.
 */
using System.Xml;

internal interface IDocumentExport
{
    DraneZo.Document GetDocument();
    void SetDocument(DraneZo.Document p0);
    XmlTextWriter GetWriter();
    void SetWriter(XmlTextWriter p0);
    object[] GetState();
    void SetState(object[] p0);
    bool IsExported();
    bool IsValid();
}
