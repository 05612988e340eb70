/*
 * Container node that carries lists of (int, PathSegment) pairs and a root Paint alongside its
 * level and children. Both are stored by reference through the private setters, so changes made by
 * the caller stay visible.
 */
using System;
using System.Collections.Generic;

internal sealed partial class PathGroup : ContainerNode
{
	public PathGroup(List<TrackedList<Tuple<int, PathSegment>>> entryList, Paint paint, int level, IEnumerable<ContainerNode> children) : base(level, children)
	{
		SetEntries(entryList);
		SetRoot(paint);
	}

	internal List<TrackedList<Tuple<int, PathSegment>>> GetEntries()
	{
		return entries;
	}

	private void SetEntries(List<TrackedList<Tuple<int, PathSegment>>> entryList)
	{
		entries = entryList;
	}

	internal Paint GetRoot()
	{
		return root;
	}

	private void SetRoot(Paint paint)
	{
		root = paint;
	}
}
