/*
 * Abstract IBuffer base whose subclasses must provide the Dispose implementation.
 */
using System;

internal abstract class ResourceHolder2 : IBuffer, IDisposable
{
    public abstract void Dispose();
}
