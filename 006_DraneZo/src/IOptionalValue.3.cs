/// <summary>
/// Reports whether a value is present and wraps a bool as a WrappedValue.
/// </summary>
internal interface IOptionalValue
{
    WrappedValue Wrap(bool value);
    bool HasValue();
}
