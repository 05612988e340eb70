/*
 * Holds an indexed, enumerable list of XMP values that can be added, removed and counted.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IItemList : IEnumerable<IXmpValue>, IEnumerable
{
    int GetCount();
    IXmpValue this[int index] { get; }
    IXmpValue[] ToArray();
    void Add(IXmpValue item);
    void Remove(IXmpValue item);
    void RemoveAt(int index);
}
