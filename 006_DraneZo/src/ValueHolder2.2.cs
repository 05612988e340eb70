/// <summary>
/// Base holder for a reference-type value, with abstract get and set.
/// </summary>
internal abstract class ValueHolder2<T> where T : class
{
	public abstract T GetValue();
	public abstract void SetValue(T value);
}
