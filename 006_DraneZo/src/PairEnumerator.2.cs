using System;
using System.Collections.Generic;

internal sealed class PairEnumerator : IEnumerator<string[]>, IDisposable, System.Collections.IEnumerator
{
    private yrd source;
    private readonly int count;
    private int index = -1;

    internal PairEnumerator(yrd a)
    {
        source = a;
        // The count is fixed here, so pairs added later are not enumerated.
        count = a.gjfy.Count;
    }

    public void Dispose()
    {
        source = null;
    }

    public bool MoveNext()
    {
        index++;
        return index < count;
    }

    public void Reset()
    {
        index = -1;
    }

    public string[] Current
    {
        // This is null before the first MoveNext and after the end. Each read allocates a new
        // two-element array.
        get { return index == -1 || index >= count ? null : new string[] { source.gjfy[index].Item1, source.gjfy[index].Item2 }; }
    }

    object System.Collections.IEnumerator.Current
    {
        get { return Current; }
    }
}
