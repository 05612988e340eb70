/*
 * Compares two ILayoutInfo values, either directly or as linked-list nodes, and gives a ueg
 * result.
 */
using System.Collections.Generic;

internal interface INodeComparer
{
    ueg Compare(ILayoutInfo p0, ILayoutInfo p1);
    ueg Compare(LinkedListNode<ILayoutInfo> p0, LinkedListNode<ILayoutInfo> p1);
}
