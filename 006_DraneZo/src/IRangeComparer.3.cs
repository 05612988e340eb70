using System.Collections.Generic;

internal interface IRangeComparer
{
    /// <summary>
    /// Compares two sources directly, or the linked-list nodes that hold them.
    /// </summary>
    ILinkedNodeList Compare(IMetricsSource2 first, IMetricsSource2 second);
    ILinkedNodeList Compare(LinkedListNode<IMetricsSource2> first, LinkedListNode<IMetricsSource2> second);
}
