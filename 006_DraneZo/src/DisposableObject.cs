/*
 * Abstract base that joins zou with IDisposable and leaves Dispose to each subclass.
 */
using System;

internal abstract class DisposableObject : zou, IDisposable
{
    public abstract void Dispose();
}
