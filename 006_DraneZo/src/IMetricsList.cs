/*
 * A list of IMetricsSource entries with first, last, current and previous access, node access
 * through LinkedListNode, and removal at either end. It can also be cleared, cloned and searched
 * for the node that holds a given entry. RemoveFirst returns an IMetricsSource, while RemoveLast
 * returns nothing.
 */
using System.Collections.Generic;

internal interface IMetricsList : IIdentifierSource, IRangeComparer, IEnumerable<IMetricsSource>, System.Collections.IEnumerable
{
    IMetricsSource GetFirst();

    IMetricsSource GetLast();

    LinkedListNode<IMetricsSource> GetFirstNode();

    IMetricsSource GetCurrent();

    LinkedListNode<IMetricsSource> GetLastNode();

    IMetricsSource GetPrevious();

    void Clear();

    IMetricsSource RemoveFirst();

    IMetricsList Clone();

    void RemoveLast();

    LinkedListNode<IMetricsSource> FindNode(IMetricsSource metrics);
}
