/// <summary>
/// Working state for a DraneZo.Document. The document, its XmlTextWriter and an object array each
/// have a getter and setter, plus dirty and loaded checks.
/// </summary>
internal interface IDocumentState {
  DraneZo.Document GetDocument();
  void SetDocument(DraneZo.Document document);
  System.Xml.XmlTextWriter GetWriter();
  void SetWriter(System.Xml.XmlTextWriter writer);
  object[] GetItems();
  void SetItems(object[] items);
  bool IsDirty();
  bool IsLoaded();
}
