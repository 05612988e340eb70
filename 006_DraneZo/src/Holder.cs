/// <summary>
/// Mutable box holding one value of T in a public field.
/// </summary>
internal class Holder<T>
{
	public T Value;

	public Holder(T value)
	{
		Value = value;
	}
}
