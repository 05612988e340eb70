/*
 * Abstract base that combines txb with IDisposable and leaves Dispose to each subclass.
 */
using System;

internal abstract class DisposableBase : txb, IDisposable
{
    public abstract void Dispose();
}
