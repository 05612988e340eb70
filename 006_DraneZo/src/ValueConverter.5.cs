/// <summary>
/// Base class that converts a T1 into a T0 and extends lsp of T0.
/// </summary>
internal abstract class ValueConverter<T0, T1> : lsp<T0>
{
    protected abstract T0 ConvertValue(T1 p0);
}
