/// <summary>
/// An optional, clearable value of T, with HasValue to test for it and GetValue to read it.
/// </summary>
internal interface IOptionalValue<T>
{
	bool HasValue();

	T GetValue();

	void Clear();
}
