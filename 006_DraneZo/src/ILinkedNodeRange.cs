/*
 * Returns the ILinkedCollection between two bounds, given as items or as list nodes.
 */
using System.Collections.Generic;

internal interface ILinkedNodeRange
{
    ILinkedCollection Between(IStreamHeader arg0, IStreamHeader arg1);

    ILinkedCollection Between(LinkedListNode<IStreamHeader> arg0, LinkedListNode<IStreamHeader> arg1);
}
