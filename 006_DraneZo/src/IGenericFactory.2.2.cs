/// <summary>
/// Creates typed result readers and formats a value of any type, optionally with a filter context.
/// </summary>
internal interface IGenericFactory
{
	IResultReader<T> Create<T>();

	string Format<T>(T value);

	string Format<T>(T value, FilterContext context);
}
