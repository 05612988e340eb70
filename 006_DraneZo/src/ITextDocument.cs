/*
 * Editable text document surface with selection (rys) and format (uen), each with a getter and a
 * setter, plus applying a format and reaching page setup, layout and renderer objects. Editing
 * commands cover inserting text, breaks, tabs, images at a position with a size, and arbitrary
 * objects. It also provides cut and paste, undo and redo, select all, moving to the start or end,
 * indentation, and clearing formatting.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal interface ITextDocument {
    void SetSelection(rys selection);
    rys GetSelection();
    void SetFormat(uen format);
    uen GetFormat();
    void ApplyFormat(uen format);
    IEventSink3 GetPageSetup();
    ILocalizer GetLayout();
    IEventSink2 GetRenderer();
    bool IsModified();
    string GetTitle();
    void InsertBreak();
    void InsertTab();
    void SetCulture(System.Globalization.CultureInfo culture);
    void SelectAll();
    void Undo();
    void Redo();
    void Cut();
    void InsertText(string text);
    void Paste();
    void InsertImage(int position, string path, string description, System.Drawing.SizeF size);
    void DeleteSelection();
    void MoveToStart();
    void MoveToEnd();
    IGraphicsCanvas GetParagraphs();
    void ClearFormatting();
    void IncreaseIndent();
    void DecreaseIndent();
    void InsertObject(object item);
}
