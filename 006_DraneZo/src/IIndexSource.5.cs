/*
 * Disposable qom source that returns its indices as an int array.
 */
using System;

internal interface IIndexSource : qom, IDisposable
{
    int[] GetIndices();
}
