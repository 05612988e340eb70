/*
 * IStreamHeader collection built on LinkedListNode handles: first and last items or nodes, node
 * lookup for an item, remove, pop, clear, reverse, normalize, and sub-ranges through
 * ILinkedNodeRange.
 */
using System.Collections.Generic;

internal interface ILinkedCollection : IHasLabel, ILinkedNodeRange, IEnumerable<IStreamHeader>, System.Collections.IEnumerable
{
    IStreamHeader First();

    IStreamHeader Last();

    LinkedListNode<IStreamHeader> FirstNode();

    IStreamHeader Previous();

    LinkedListNode<IStreamHeader> LastNode();

    IStreamHeader Remove();

    void Clear();

    IStreamHeader Pop();

    ILinkedCollection Reverse();

    void Normalize();

    LinkedListNode<IStreamHeader> FindNode(IStreamHeader arg0);
}
