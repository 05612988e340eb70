/// <summary>
/// Recycler of class instances that also holds a pooled list and a pooled collection, each
/// settable.
/// </summary>
internal interface IListContainer<T0> : IRecycler<T0> where T0 : class
{
	PooledList<T0> GetList();

	void SetList(PooledList<T0> A_0);

	PooledCollection<T0> GetCollection();

	void SetCollection(PooledCollection<T0> A_0);
}
