/*
 * Abstract base that derives from oep and leaves Dispose for each subclass to implement.
 */
using System;

internal abstract class DisposableResource : oep, IDisposable
{
    public abstract void Dispose();
}
