/// <summary>
/// Formatter that turns a value of type T into a string using noo options.
/// </summary>
internal interface IValueFormatter<T> : IFormatter
{
	string Format(T value, noo options);
}
