/*
 * Keeps a thread-safe reference count: GetX increments it and GetY decrements it atomically, each
 * returning the new count.
 */
using System.Threading;

internal abstract class ElementBase9 : ICoordinateSource
{
    private volatile int referenceCount;

    public int GetX()
    {
        return Interlocked.Increment(ref referenceCount);
    }

    public int GetY()
    {
        return Interlocked.Decrement(ref referenceCount);
    }

    public int GetReferenceCount()
    {
        return referenceCount;
    }
}
