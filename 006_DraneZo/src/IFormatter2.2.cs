/// <summary>
/// Generic formatter that creates typed value readers and formats values, optionally using
/// IFormatOptions.
/// </summary>
internal interface IFormatter2

{
	IValueReader<T> Create<T>();

	string Format<T>(T value);

	string Format<T>(T value, IFormatOptions options);

}
