/*
 * Defines a disposable sink with a settable capacity and count that appends a sequence of
 * ILayoutNode items.
 */
using System;

internal interface IBufferedSink : IElementSet, IDocumentNode2, System.IDisposable, ISinkBase
{
    int GetCapacity();
    void SetCapacity(int capacity);
    int GetCount();
    void SetCount(int count);
    void Append(System.Collections.Generic.IEnumerable<ILayoutNode> nodes);
}
