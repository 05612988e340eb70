/// <summary>
/// Typed formatter that turns a T0 value into a string using options.
/// </summary>
internal interface IFormatter3<T0> : IFormatter
{
    string Format(T0 value, FormatOptions options);
}
