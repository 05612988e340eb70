/*
 * Abstract ObservableBase subclass that implements IDisposable but leaves Dispose to each concrete
 * subclass.
 */
using System;

internal abstract class DisposableScope : ObservableBase, IDisposable
{
    public abstract void Dispose();
}
