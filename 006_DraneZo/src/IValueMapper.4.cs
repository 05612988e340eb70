/// <summary>
/// Generic mapper turning a TSource into a value source of TResult, and also an indexed-value
/// lookup.
/// </summary>
internal interface IValueMapper<TSource, TResult> : IMapSource, IEquatable2, IIndexedValues
{
    IValueSource2<TResult> MapValue(TSource value);
}
