/// <summary>
/// Abstract get and set pair for a value of a reference type T.
/// </summary>
internal abstract class ConverterBase<T> where T : class
{
	public abstract T Get();

	public abstract void Set(T value);
}
