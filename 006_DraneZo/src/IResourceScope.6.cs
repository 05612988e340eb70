/*
 * Disposable scope that acquires named resource handles, optionally creating them.
 */
using System;

internal interface IResourceScope : IDisposable
{
    IResourceHandle Acquire(string name, bool create);
}
