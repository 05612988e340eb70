/*
 * Linked list of metrics providers that can read both ends, pop from either end, search, reverse,
 * clone and clear.
 */
using System.Collections.Generic;

internal interface ILinkedItems : IIdentifiable, IPairComparer, IEnumerable<IMetricsProvider>
{
    IMetricsProvider GetCurrent();

    IMetricsProvider GetFirstItem();

    LinkedListNode<IMetricsProvider> GetFirstNode();

    IMetricsProvider GetLastItem();

    LinkedListNode<IMetricsProvider> GetLastNode();

    IMetricsProvider PopFirst();

    void Clear();

    IMetricsProvider PopLast();

    ILinkedItems Clone();

    void Reverse();

    /// <summary>
    /// Find returns the LinkedListNode rather than the item, so a caller can reach its neighbours
    /// through Next and Previous.
    /// </summary>
    LinkedListNode<IMetricsProvider> Find(IMetricsProvider item);
}
