/*
 * Compares two record readers, directly or as linked-list nodes, producing a linked item list.
 */
using System.Collections.Generic;

internal interface IRangeComparer2
{
	ILinkedItemList Compare(IRecordReader first, IRecordReader second);

	ILinkedItemList Compare(LinkedListNode<IRecordReader> first, LinkedListNode<IRecordReader> second);
}
