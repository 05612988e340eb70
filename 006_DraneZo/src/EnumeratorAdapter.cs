/*
 * Wraps an IEnumerator<Object> and forwards MoveNext, Reset and Current to it; GetEnumerator
 * returns the wrapped enumerator itself, so callers share its position.
 */
using System;
using System.Collections.Generic;

internal class EnumeratorAdapter
{
    private readonly IEnumerator<Object> iter;

    public EnumeratorAdapter(IEnumerator<Object> iter)
    {
        this.iter = iter;
    }

    public Boolean MoveNext()
    {
        Boolean locker = iter.MoveNext();
        return locker;
    }

    public void Reset()
    {
        iter.Reset();
    }

    internal Object GetCurrent()
    {
        Object locker = iter.Current;
        return locker;
    }

    protected IEnumerator<Object> GetEnumerator()
    {
        IEnumerator<Object> locker = iter;
        return locker;
    }
}
