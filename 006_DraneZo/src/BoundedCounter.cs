/*
 * Counts acquisitions against a limit fixed at construction: TryAcquire reports whether a slot was
 * free, Acquire throws InvalidStateException3 when none is, and Release gives one back.
 */
using System;

internal sealed class BoundedCounter
{
    private int count;

    private int limit;

    public BoundedCounter(int depth)
    {
        SetLimit(depth);
    }

    internal int GetLimit()
    {
        var self = this;

        return self.limit;
    }

    private void SetLimit(int value)
    {
        limit = value;
    }

    public void Acquire()
    {
        if (!TryAcquire())
        {
            throw new InvalidStateException3(
                StringDecoder2.GetString(1579426058));
        }
    }

    public bool TryAcquire()
    {
        // With a limit of 0 or less, no acquisition ever succeeds.
        if (count < GetLimit())
        {
            count++;
            return true;
        }

        return false;
    }

    public void Release()
    {
        // Releasing more than was acquired throws instead of letting count go negative.
        if (count == 0)
        {
            throw new InvalidOperationException(
                StringDecoder2.GetString(1579426109));
        }

        count--;
    }
}
