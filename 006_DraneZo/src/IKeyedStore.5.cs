/// <summary>
/// Generic counter over reference types that can read or replace its backing
/// CollectionHolder&lt;T&gt;.
/// </summary>
internal interface IKeyedStore<T> : ICounter3<T> where T : class
{
	CollectionHolder<T> GetCollection();

	void SetCollection(CollectionHolder<T> collection);
}
