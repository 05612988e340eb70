/// <summary>
/// Generic cwu formatter that turns a T value into a string using a umi context.
/// </summary>
internal interface IFormatter2<T> : cwu
{
	string Format(T value, umi context);
}
