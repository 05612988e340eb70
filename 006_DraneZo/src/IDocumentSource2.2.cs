/// <summary>
/// Extends IScriptValues with a page count, insertion of a named, typed value with a font, and page
/// retrieval one at a time or as a set that can include hidden pages.
/// </summary>
internal interface IDocumentSource2 : IScriptValues
{
    int GetCount();

    void Insert(string name, string value, string type, FontDescriptor font);

    PageHandle GetPage(int index);

    ResultSet<object> GetPages(bool includeHidden);
}
