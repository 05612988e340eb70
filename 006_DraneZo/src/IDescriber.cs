/// <summary>
/// Formatter for T0 values: Format turns a T0 into a string using a FormatProvider.
/// </summary>
internal interface IDescriber<T0> : IFormatter
{
    string Format(T0 p0, FormatProvider p1);
}
