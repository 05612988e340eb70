/// <summary>
/// Formatter that turns a value of type T into a string using a FormatContext.
/// </summary>
internal interface INamedTransform<T> : IFormatter
{
	string Format(T value, FormatContext context);
}
