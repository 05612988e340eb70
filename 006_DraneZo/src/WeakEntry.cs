/*
 * Holds weak references to a key and a value beside a strongly held CacheItem.
 */
using System;

internal sealed class WeakEntry
{
    public WeakReference KeyReference;
    public WeakReference ValueReference;
    public CacheItem Item;
}
