/*
 * Document context contract: a handler and a target that can be set and read, lookups for style
 * sheet, resources, scope, placer and language, open and close state, batch bracketing, and layout
 * steps named Layout, Arrange and Measure. It also sets culture, title and cursor, and commits,
 * discards or flushes pending work.
 */
using System.Drawing;
using System.Globalization;

internal interface IDocumentContext4
{
    void SetHandler(hod handler);

    hod GetHandler();

    void SetTarget(aauk target);

    aauk GetTarget();

    void Activate(aauk element);

    IStyleRule GetStyleSheet();

    ILocalizer GetResources();

    IEventSink3 GetScope();

    bool IsClosed();

    string GetLanguage();

    void Open();

    void Close();

    void SetCulture(CultureInfo culture);

    void BeginBatch();

    void EndBatch();

    void Refresh();

    void Validate();

    void SetTitle(string title);

    void Rebuild();

    void SetCursor(int cursorId, string cursor, string defaultCursor, SizeF rect);

    void Layout();

    void Arrange();

    void Measure();

    ILayoutPlacer GetPlacer();

    void Commit();

    void Discard();

    void Flush();

    void Attach(object target);
}
