/*
 * Plain data holder pairing a stored value, an owner reference and an offset, with no behavior.
 */
#pragma warning disable
using System;

internal sealed class DeferredItem
{
    internal Object storedValue;

    internal Object ownerRef;

    internal long offset;

    public DeferredItem()
    {
    }
}
