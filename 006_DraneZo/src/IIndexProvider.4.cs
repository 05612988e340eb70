/*
 * Disposable resource that returns an integer index array.
 */
using System;

internal interface IIndexProvider : IResourceBase, IDisposable
{
    int[] GetIndices();
}
