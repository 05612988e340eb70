/*
 * Holds a document, an XmlTextWriter and an argument array, each with a paired getter and setter,
 * plus open and closed queries.
 */
using System.Xml;

#nullable disable
internal interface IDocumentHost
{
  DraneZo.Document GetDocument();

  void SetDocument(
    DraneZo.Document p0);

  XmlTextWriter GetXmlWriter();

  void SetXmlWriter(
    XmlTextWriter p0);

  object[] GetArguments();

  void SetArguments(
    object[] p0);

  bool IsOpen();

  bool IsClosed();
}
