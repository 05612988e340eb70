/*
 * Drives a text editing session. It covers selection, caret and anchor, undo and redo, and cut,
 * copy, paste and delete. It also handles text insertion and culture, and it can show, hide,
 * refresh, scroll, invalidate and close its view, which GetRenderer draws through.
 */
using System.Globalization;
internal interface IEditorSession {
    void SetSelection(ycx selection);
    ycx GetSelection();
    void SetCaret(xqt caret);
    xqt GetCaret();
    void SetAnchor(xqt anchor);
    IElementProcessor GetHistory();
    ILocaleHandler GetClipboard();
    IRenderVisitor GetFocus();
    bool IsModified();
    string GetText();
    void Undo();
    void Redo();
    void SetCulture(CultureInfo culture);
    void Cut();
    void Copy();
    void Paste();
    void Delete();
    void InsertText(string text);
    void SelectAll();
    void Layout(int width, string fontName, string text, System.Drawing.SizeF size);
    void Refresh();
    void Scroll();
    void Show();
    IGraphicsSurface GetRenderer();
    void Invalidate();
    void Hide();
    void Close();
    void Bind(object target);
}
