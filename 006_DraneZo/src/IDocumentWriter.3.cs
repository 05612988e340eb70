/*
 * Holds a Document, an XmlTextWriter and an object argument array, each with a getter and setter,
 * plus separate busy and ready flags.
 */
#nullable disable
internal interface IDocumentWriter
{
  DraneZo.Document GetDocument();

  void SetDocument(DraneZo.Document p0);

  System.Xml.XmlTextWriter GetWriter();

  void SetWriter(System.Xml.XmlTextWriter p0);

  object[] GetArgs();

  void SetArgs(object[] p0);

  bool IsBusy();

  bool IsReady();
}
