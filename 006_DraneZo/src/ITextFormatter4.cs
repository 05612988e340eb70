/// <summary>
/// Typed ITextFormatter that turns a T value into a string using aahw options.
/// </summary>
internal interface ITextFormatter4<T> : ITextFormatter
{
    string Format(T value, aahw options);
}
