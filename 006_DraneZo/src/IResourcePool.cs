/// <summary>
/// Extends ICounter&lt;T&gt; for reference types with a settable item source.
/// </summary>
internal interface IResourcePool<T> : ICounter<T> where T : class
{
    ItemSource<T> GetItemSource();
    void SetItemSource(ItemSource<T> source);
}
