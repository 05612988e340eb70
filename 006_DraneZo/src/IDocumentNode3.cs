/// <summary>
/// Document node with a readable and settable title, subject and author, plus accessors for id,
/// kind, handlers, depth, font set, encoding, root, context and writer; Attach turns a FontFormat
/// into a PdfElement.
/// </summary>
internal interface IDocumentNode3 {
    FontFormat Id();
    string Title();
    void SetTitle(string title);
    ElementKind6 Kind();
    string Subject();
    void SetSubject(string subject);
    string Author();
    void SetAuthor(string author);
    LocaleTable2 Handler();
    LocaleTable2 DefaultHandler();
    int Depth();
    IShapeStyle FontSet();
    IObjectTable Encoding();
    IPdfNode Root();
    FontFile2 Context();
    IContentWriter3 AsNode();
    PdfElement Attach(FontFormat format);
}
