/// <summary>
/// Reads and writes a single content value of type T.
/// </summary>
internal interface IValueHolder<T> : zey
{
	T GetContent();

	void SetContent(T value);
}
