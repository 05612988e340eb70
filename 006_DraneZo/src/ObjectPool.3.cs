/// <summary>
/// Abstract holder of a class-typed item, read by Value() and set by Value(item).
/// </summary>
internal abstract class ObjectPool<T> where T : class
{
	public abstract T Value();

	public abstract void Value(T item);
}
