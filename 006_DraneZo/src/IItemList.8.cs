/*
 * Linked list of IPixelInfo items that also carries a title and range comparison. It can read the
 * first, last or current item, peek, step forward, remove the first item, clone and clear. Add
 * returns the new item's LinkedListNode.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IItemList : ITitled, IRangeComparer, IEnumerable<IPixelInfo>, IEnumerable
{
	IPixelInfo GetFirst();

	IPixelInfo GetLast();

	LinkedListNode<IPixelInfo> GetFirstNode();

	IPixelInfo Peek();

	LinkedListNode<IPixelInfo> GetLastNode();

	IPixelInfo GetCurrent();

	void MoveNext();

	IPixelInfo RemoveFirst();

	IItemList Clone();

	void Clear();

	LinkedListNode<IPixelInfo> Add(IPixelInfo item);
}
