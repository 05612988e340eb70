/// <summary>
/// Base store for reference types: Fetch returns a T and Contains checks whether an item is
/// present.
/// </summary>
internal abstract class ValueProvider<T> : IKeyedStore<T> where T : class
{
	public abstract T Fetch();

	public abstract bool Contains(T item);
}
