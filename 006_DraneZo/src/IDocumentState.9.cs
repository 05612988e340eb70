/*
 * Holds the document, XML writer and argument array being worked on, with IsComplete and IsFailed
 * reporting the outcome.
 */
using System.Security.Permissions;
using System.Xml;

using DraneZo;

internal interface IDocumentState
{
    DraneZo.Document GetDocument();

    void SetDocument(DraneZo.Document document);

    System.Xml.XmlTextWriter GetXmlWriter();

    void SetXmlWriter(System.Xml.XmlTextWriter writer);

    object[] GetArguments();

    void SetArguments(object[] arguments);

    bool IsComplete();

    bool IsFailed();
}
