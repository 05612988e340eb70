/// <summary>
/// Generic sink that accepts either a typed value or an untyped object.
/// </summary>
internal interface IValueSink<T>
{
	void Accept(T value);

	void AcceptObject(object value);
}
