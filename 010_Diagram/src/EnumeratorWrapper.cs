/*
 * Forwards MoveNext, Reset and Current of a non-generic IEnumerator unchanged, exposing Current as
 * a method; subclasses reach the wrapped enumerator through GetEnumerator.
 */
using System.Collections;
using System.Collections.Generic;

internal class EnumeratorWrapper
{
    private readonly IEnumerator enumerator;

    public EnumeratorWrapper(IEnumerator enumerator)
    {
        this.enumerator = enumerator;
    }

    public bool MoveNext()
    {
        return enumerator.MoveNext();
    }

    public void Reset()
    {
        enumerator.Reset();
    }

    public object GetCurrent()
    {
        return enumerator.Current;
    }

    protected IEnumerator GetEnumerator()
    {
        return enumerator;
    }
}
