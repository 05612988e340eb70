/*
 * Compares two metrics providers, directly or as linked-list nodes, yielding ILinkedItems.
 */
using System.Collections.Generic;

internal interface IPairComparer
{
    ILinkedItems Compare(IMetricsProvider first, IMetricsProvider second);

    ILinkedItems CompareNodes(LinkedListNode<IMetricsProvider> first, LinkedListNode<IMetricsProvider> second);
}
