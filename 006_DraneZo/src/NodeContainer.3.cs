/*
 * Holds a node's parent, next link and child list, each stored exactly as given. The constructor
 * creates an empty child list, and GetChildren hands out that live list for callers to change.
 * Accept passes this node to the visitor.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

[Serializable]
internal sealed class NodeContainer : yni
{
	private yni parent;

	private List<hau> children;

	private yni next;

	public NodeContainer()
	{
		SetChildren(new List<hau>());
	}

	public yni GetParent()
	{
		return parent;
	}

	public void SetParent(yni value)
	{
		parent = value;
	}

	public List<hau> GetChildren()
	{
		return children;
	}

	private void SetChildren(List<hau> value)
	{
		children = value;
	}

	public yni GetNext()
	{
		return next;
	}

	public void SetNext(yni value)
	{
		next = value;
	}

	[DebuggerStepThrough]
	public override void Accept(IVisitor5 visitor)
	{
		visitor.__n119570d285566061b2621577(this);
	}
}
