/*
 * Export state made of a document, an XmlTextWriter and an object array, each settable, plus dirty
 * and closed flags.
 */
using DraneZo;


internal interface IXmlExportContext
{
  Document GetDocument();

  void SetDocument(Document p0);

  System.Xml.XmlTextWriter GetXmlWriter();

  void SetXmlWriter(System.Xml.XmlTextWriter p0);

  object[] GetItems();

  void SetItems(object[] p0);

  bool IsDirty();

  bool IsClosed();
}
