/*
 * Declares a disposable resource handle with settable integer handle and length, and a setter that
 * replaces its data sources from any enumerable.
 */
using System;
using System.Collections.Generic;

internal interface IResourceHandle : IContainerNode2, IInputSource, IDisposable, IItemSource
{
    int GetHandle();
    void SetHandle(int handle);
    int GetLength();
    void SetLength(int length);
    void SetSources(IEnumerable<IDataSource2> sources);
}
