/// <summary>
/// Typed get and set of a value of type T.
/// </summary>
internal interface IValueHolder<T> : IValueHolderBase {
	T GetValue();
	void SetValue(T value);
}
