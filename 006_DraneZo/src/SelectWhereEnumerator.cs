/// <summary>
/// Enumerator that filters and projects a sequence, getting the source enumerator lazily on first
/// use. MoveNext skips items until filter accepts one, and Current applies selector again on every
/// read.
/// </summary>
internal sealed class SelectWhereEnumerator<TSource, TResult> : System.Collections.Generic.IEnumerator<TResult>, System.IDisposable, System.Collections.IEnumerator
{
    private System.Lazy<System.Collections.Generic.IEnumerator<TSource>> source;

    private readonly System.Func<TSource, TResult> selector;

    private readonly System.Func<TSource, bool> filter;

    private static readonly System.Func<TSource, bool> acceptAll = delegate
    {
        return true;
    };

    public SelectWhereEnumerator(System.Collections.Generic.IEnumerable<TSource> items, System.Func<TSource, TResult> selector, System.Func<TSource, bool> filter)
    {
        // GetEnumerator runs only when MoveNext, Current, Reset or Dispose first touches Value, so
        // disposing an unused instance creates an enumerator and then disposes it.
        source = new System.Lazy<System.Collections.Generic.IEnumerator<TSource>>(() => items.GetEnumerator());
        this.selector = selector;
        this.filter = filter;
    }

    public void Dispose()
    {
        source.Value.Dispose();
    }

    public bool MoveNext()
    {
        bool hasNext;
        do
        {
            // With source 1, 2, 3 and an even-only filter, the first call consumes 1 and 2 and
            // returns true; the next consumes 3 and returns false.
            hasNext = source.Value.MoveNext();
            if (!hasNext)
            {
                break;
            }
        } while (!filter(source.Value.Current));
        return hasNext;
    }

    public void Reset()
    {
        source.Value.Reset();
    }

    object System.Collections.IEnumerator.Current => Current;

    public TResult Current => selector(source.Value.Current);
}
