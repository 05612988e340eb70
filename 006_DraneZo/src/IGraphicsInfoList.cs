/*
 * Declares an ordered list of IGraphicsInfo items. Add returns a LinkedListNode, items can be
 * removed from either end, and the list can be cleared, reversed or cloned. GetCurrent sits beside
 * the first and last accessors.
 */
using System.Collections.Generic;

internal interface IGraphicsInfoList : INameProvider2, IComparerService, System.Collections.Generic.IEnumerable<IGraphicsInfo>, System.Collections.IEnumerable
{
    IGraphicsInfo GetFirst();

    IGraphicsInfo GetLast();

    System.Collections.Generic.LinkedListNode<IGraphicsInfo> GetFirstNode();

    IGraphicsInfo GetCurrent();

    System.Collections.Generic.LinkedListNode<IGraphicsInfo> GetLastNode();

    IGraphicsInfo RemoveFirst();

    void Clear();

    IGraphicsInfo RemoveLast();

    IGraphicsInfoList Clone();

    void Reverse();

    System.Collections.Generic.LinkedListNode<IGraphicsInfo> Add(IGraphicsInfo info);
}
