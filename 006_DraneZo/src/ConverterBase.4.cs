/// <summary>
/// Base converter whose subclasses turn a TSource into a TValue.
/// </summary>
internal abstract class ConverterBase<TValue, TSource> : ValueConverterBase<TValue>
{
    protected abstract TValue ConvertFrom(TSource source);
}
