/// <summary>
/// Generic source that returns a value of type T and is also an iterator source and flushable.
/// </summary>
internal interface IValueProvider<T> : IIteratorSource, IFlushable2
{
    T Value();
}
