/*
 * Editing context for a document that holds the cursor, selection and anchor and hands out the
 * layout engine, formatter, ruler and drawer. It also drives document-wide steps such as validate,
 * apply, commit, discard, lock, unlock and batching. ILayoutEngine takes this context as its
 * argument, so layout reads its state through these members.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

internal interface IDocumentContext
{
    void SetCursor(iqv cursor);

    iqv GetCursor();

    void SetSelection(ycd selection);

    ycd GetSelection();

    void SetAnchor(ycd anchor);

    ILayoutEngine GetLayout();

    IFormatter GetFormatter();

    INodeVisitor GetRuler();

    bool IsModified();

    string GetTitle();

    void ClearHistory();

    void Refresh();

    void SetCulture(CultureInfo culture);

    void Validate();

    void Apply();

    void Commit();

    void Discard();

    void SetName(string name);

    void Lock();

    void ResizeObject(int id, string name, string type, SizeF size);

    void Unlock();

    void BeginBatch();

    void EndBatch();

    IGraphicsDrawer GetDrawer();

    void Activate();

    void Deactivate();

    void Invalidate();

    void Notify(object state);
}
