/// <summary>
/// Disposable content session that holds a replaceable List of pending page entries, a root node
/// and a settable current item.
/// </summary>
internal interface IPageContainer : IContentSession, IElementNode3, System.IDisposable
{
    System.Collections.Generic.List<PendingEntry> GetPages();
    void SetPages(System.Collections.Generic.List<PendingEntry> pages);
    ResourceInfo GetRootNode();
    PageItem GetCurrentItem();
    void SetCurrentItem(PageItem item);
}
