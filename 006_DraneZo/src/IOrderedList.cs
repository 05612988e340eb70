/*
 * Ordered list of image descriptors built on LinkedListNode, with access and removal at both ends,
 * copy, reverse and node-returning insertion. First and PeekFirst have the same signature, both
 * returning one descriptor.
 */
using DraneZo;
using System.Collections;
using System.Collections.Generic;

#pragma warning disable 1591

internal interface IOrderedList : IDescriptionProvider, IListMerger, IEnumerable<IImageDescriptor>, IEnumerable
{
	IImageDescriptor First();
	IImageDescriptor Last();
	LinkedListNode<IImageDescriptor> FirstNode();
	IImageDescriptor PeekFirst();
	LinkedListNode<IImageDescriptor> LastNode();
	IImageDescriptor TakeFirst();
	void Clear();
	IImageDescriptor TakeLast();
	IOrderedList Copy();
	void Reverse();
	LinkedListNode<IImageDescriptor> AddNode(IImageDescriptor descriptor);
}

#pragma warning restore 1591
