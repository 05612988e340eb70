/// <summary>
/// Holds a Document, an XmlTextWriter and an object array, each readable and settable, plus saved
/// and loaded status.
/// </summary>
internal interface IPdfDocumentWriter
{
    DraneZo.Document GetDocument();

    void SetDocument(DraneZo.Document value);

    System.Xml.XmlTextWriter GetWriter();

    void SetWriter(System.Xml.XmlTextWriter value);

    object[] GetValues();

    void SetValues(object[] value);

    bool IsSaved();

    bool IsLoaded();
}
