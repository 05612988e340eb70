/*
 * Counts how many resources are in use against a capacity set at construction. Acquire throws
 * ParseFailureException when TryAcquire finds the limit reached, and Release hands a slot back.
 */
using System;

internal sealed class ResourceLimiter
{
    private int count;

    private int capacity;

    public ResourceLimiter(int capacity)
    {
        SetCapacity(capacity);
    }

    internal int GetCapacity()
    {
        return this.capacity;
    }

    private void SetCapacity(int value)
    {
        this.capacity = value;
    }

    public void Acquire()
    {
        if (!TryAcquire())
        {
            throw new ParseFailureException("The resource limit has been exceeded.");
        }
    }

    public bool TryAcquire()
    {
        // With a capacity of 2, the first two calls succeed and the third returns false; a
        // capacity of 0 or less never admits anything.
        if (this.count < GetCapacity())
        {
            this.count++;
            return true;
        }
        return false;
    }

    public void Release()
    {
        // Releasing more often than acquiring throws, so the count never goes below zero.
        if (this.count == 0)
        {
            throw new InvalidOperationException("No resource has been acquired.");
        }
        this.count--;
    }
}
