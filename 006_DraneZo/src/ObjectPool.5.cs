/// <summary>
/// Abstract pool in which Rent returns an item and Return takes one back, returning a bool.
/// </summary>
internal abstract class ObjectPool<T> : PoolBase<T> where T : class
{
	public abstract T Rent();

	public abstract bool Return(T item);
}
