/// <summary>
/// Abstract base whose subclasses implement Convert to turn a T1 value into a T0 value.
/// </summary>
internal abstract class ConverterBase<T0, T1> : IConverterBase<T0>
{
    protected abstract T0 Convert(T1 value);
}
