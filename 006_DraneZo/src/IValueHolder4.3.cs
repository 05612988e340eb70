/// <summary>
/// Holds a value of type T with a getter and a setter.
/// </summary>
internal interface IValueHolder4<T> : tol
{
	T GetValue();

	void SetValue(T value);
}
