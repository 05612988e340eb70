/// <summary>
/// Value holder that reports emptiness, returns its value, and can be reset.
/// </summary>
internal interface IOptionalValue2
{
	bool IsEmpty();

	object GetValue();

	void Reset3();
}
