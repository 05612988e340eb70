/// <summary>
/// Returns a held reference-type T0 and tests a candidate against it with IsMatch.
/// </summary>
internal interface IValueHolder<T0> where T0 : class
{
	T0 GetValue();

	bool IsMatch(T0 p0);
}
