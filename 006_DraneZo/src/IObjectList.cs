/*
 * Described, enumerable sequence of IFileHeader entries whose first, last and found positions come
 * back as LinkedListNode values. A current entry is stepped with GetNext and GetPrevious and moved
 * back with Reset; Clone copies the list and Clear empties it.
 */
using System.Collections.Generic;

internal interface IObjectList : IDescribed, inp, System.Collections.Generic.IEnumerable<IFileHeader>, System.Collections.IEnumerable
{
    IFileHeader GetFirst();

    IFileHeader GetLast();

    System.Collections.Generic.LinkedListNode<IFileHeader> GetFirstNode();

    IFileHeader GetCurrent();

    System.Collections.Generic.LinkedListNode<IFileHeader> GetLastNode();

    IFileHeader GetNext();

    void Reset();

    IFileHeader GetPrevious();

    IObjectList Clone();

    void Clear();

    System.Collections.Generic.LinkedListNode<IFileHeader> Find(IFileHeader header);
}
