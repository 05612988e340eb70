/// <summary>
/// Holds a settable DraneZo.Document, XmlTextWriter and object argument array, plus dirty and
/// read-only queries.
/// </summary>
internal interface IDocumentState2 {
    DraneZo.Document GetDocument();
    void SetDocument(DraneZo.Document document);
    System.Xml.XmlTextWriter GetWriter();
    void SetWriter(System.Xml.XmlTextWriter writer);
    object[] GetArguments();
    void SetArguments(object[] arguments);
    bool IsDirty();
    bool IsReadOnly();
}
