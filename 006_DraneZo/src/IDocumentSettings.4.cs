/// <summary>
/// Document-level contract with get/set pairs for title, author and creator, plus first and last
/// page, page count, annotations, forms, info source, a writer, and Open by font format.
/// </summary>
internal interface IDocumentSettings
{
    FontFormat GetStyle();
    string GetTitle();
    void SetTitle(string value);
    FontFlags GetFlags();
    string GetAuthor();
    void SetAuthor(string value);
    string GetCreator();
    void SetCreator(string value);
    Page2 GetFirstPage();
    Page2 GetLastPage();
    int GetPageCount();
    IColorSpace GetDocumentInfo();
    AnnotationCollection2 GetAnnotations();
    IItemCollection2 GetForms();
    ConvertedValue GetInfoSource();
    IStreamWriter4 GetWriter();
    NodeKey Open(FontFormat format);
}
