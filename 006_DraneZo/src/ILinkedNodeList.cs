/*
 * Linked-list contract over IMetricsSource2 items: access and removal at both ends, LinkedListNode
 * access to the first and last nodes, a current item, search by value, sorting, reversal returning
 * a list, and enumeration.
 */
using System.Collections;
using System.Collections.Generic;

internal interface ILinkedNodeList : IKeyed, IRangeComparer, IEnumerable<IMetricsSource2>, IEnumerable
{
    IMetricsSource2 GetFirst();
    IMetricsSource2 GetLast();
    LinkedListNode<IMetricsSource2> GetFirstNode();
    IMetricsSource2 GetCurrent();
    LinkedListNode<IMetricsSource2> GetLastNode();
    IMetricsSource2 RemoveFirst();
    void Clear();
    IMetricsSource2 RemoveLast();
    ILinkedNodeList Reverse();
    void Sort();
    LinkedListNode<IMetricsSource2> Find(IMetricsSource2 val);
}
