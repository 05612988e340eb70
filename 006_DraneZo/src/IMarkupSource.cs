/*
 * Disposable container and layer with an index and a count that can each be set.
 */
using System;

internal interface IMarkupSource : IContainer, ILayer, IDisposable, jfn
{
    int GetIndex();

    void SetIndex(int index);

    int GetCount();

    void SetCount(int count);
}
