/// <summary>
/// Factory base that creates items of class type T and tests whether it contains one.
/// </summary>
internal abstract class ObjectFactoryBase<T> : IFactory3<T> where T : class
{
	public abstract T Create();

	public abstract bool Contains(T item);
}
