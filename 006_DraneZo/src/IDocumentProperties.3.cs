/*
 * COM-visible contract for document metadata: title, author, subject and style sheet as get and
 * set pairs, plus an info object that can only be read.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Flags2(DispatchKind.All)]
internal interface IDocumentProperties
{
    string GetTitle();

    void SetTitle(string title);

    string GetAuthor();

    void SetAuthor(string author);

    string GetSubject();

    void SetSubject(string subject);

    StyleSheetInfo GetStyleSheet();

    void SetStyleSheet(StyleSheetInfo styleSheet);

    NameFilter GetInfo();

    /// <summary>
    /// The modified flag can be both read and set, so a caller can mark the document as changed or
    /// unchanged.
    /// </summary>
    bool IsModified();

    void SetModified(bool modified);
}
