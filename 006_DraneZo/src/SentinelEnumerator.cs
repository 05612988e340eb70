/*
 * A callback is wrapped in an enumerator: each MoveNext calls it and stores the result as Current,
 * until Current is the ItemDescriptor3.End object itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Enumerates records produced by a callback until the end marker has been returned.
/// </summary>
internal sealed class SentinelEnumerator : IEnumerator<IRecordReader>
{
    private Func<IRecordReader> next;

    private IRecordReader current;

    public SentinelEnumerator(Func<IRecordReader> next)
    {
        this.next = next;
    }

    public IRecordReader Current
    {
        get { return this.current; }
    }

    private void SetCurrent(IRecordReader value)
    {
        this.current = value;
    }

    object IEnumerator.Current
    {
        get { return this.Current; }
    }

    /// <summary>
    /// End is compared by reference. It is still exposed once as Current with true returned, and
    /// only the following call returns false, without calling the callback again.
    /// </summary>
    public bool MoveNext()
    {
        if (object.ReferenceEquals(this.Current, ItemDescriptor3.End))
        {
            return false;
        }

        this.SetCurrent(this.next());
        return true;
    }

    public void Reset()
    {
        throw new NotSupportedException();
    }

    public void Dispose()
    {
    }
}
