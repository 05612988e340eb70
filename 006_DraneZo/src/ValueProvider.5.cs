/// <summary>
/// Abstract yjj&lt;T&gt; over reference types; TrySetValue reports success as a bool.
/// </summary>
internal abstract class ValueProvider<T>: yjj<T>
where T: class
{
	public abstract T GetValue();
	public abstract bool TrySetValue(T value);
}
