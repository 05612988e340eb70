/// <summary>
/// Creates a filter, cursors and an iterator from a NodeFilter or element reference, and exposes
/// defaults, options and status objects.
/// </summary>
internal interface IFilterFactory
{
    IElementQuery CreateFilter(NodeFilter filter, wrc options);
    IDocumentSession2 CreateCursor(ElementRef element);
    IDocumentSession2 CreateCursor(NodeFilter filter);
    IStyleSheetList CreateIterator(NodeFilter filter);
    IStyleState GetDefaults();
    IWriterVisitor GetOptions();
    IContentSerializer GetStatus();
}
