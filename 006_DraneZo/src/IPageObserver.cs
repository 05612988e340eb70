/// <summary>
/// Is notified when an aaih page is added or removed.
/// </summary>
internal interface IPageObserver
{
    void OnAdded(aaih page);

    void OnRemoved(aaih page);
}
