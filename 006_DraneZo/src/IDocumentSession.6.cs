/// <summary>
/// Holds the document, XML writer and argument array for one session, each with a getter and a
/// setter, and reports whether the session is valid or closed.
/// </summary>
interface IDocumentSession
{
    DraneZo.Document GetDocument();

    void SetDocument(DraneZo.Document document);

    System.Xml.XmlTextWriter GetWriter();

    void SetWriter(System.Xml.XmlTextWriter writer);

    object[] GetArguments();

    void SetArguments(object[] arguments);

    bool IsValid();

    bool IsClosed();
}
