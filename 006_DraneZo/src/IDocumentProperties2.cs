/// <summary>
/// Declares document-level properties: author, subject and keywords as get-set pairs, plus styles,
/// header, footer, notes, comments, relations, settings and page count.
/// </summary>
internal interface IDocumentProperties2
{
    FontFormat GetFormat();
    string GetAuthor();
    void SetAuthor(string author);
    StyleCollection GetStyles();
    string GetSubject();
    void SetSubject(string subject);
    string GetKeywords();
    void SetKeywords(string keywords);
    HeaderFooter GetHeader();
    HeaderFooter GetFooter();
    int GetPageCount();
    IGeometryState GetRelations();
    IPointerTable GetCursor();
    IColumnSource GetComments();
    NoteCollection GetNotes();
    IStreamWriter3 GetSettings();
    /// <summary>
    /// Evaluate takes a FontFormat, the type GetFormat returns, and yields the matching paragraph
    /// collection.
    /// </summary>
    ParagraphCollection Evaluate(FontFormat format);
}
