/*
 * An indexed, enumerable list of IXmpNode with a count, array conversion, add, and remove by node
 * or by index.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IOcaList : IEnumerable<IXmpNode>
{
    int GetCount();

    IXmpNode this[int index] { get; }

    IXmpNode[] ToArray();

    void Add(IXmpNode node);
    void Remove(IXmpNode node);

    void RemoveAt(int index);
}
