/*
 * Declares an abstract resource holder whose subclasses must implement Dispose.
 */
using System;

internal abstract class ResourceHolderBase : ResourceBase3, IDisposable
{
    public abstract void Dispose();
}
