/*
 * Forms a tree of quadrilaterals, each bounded by four line segments, whose rectangle is built
 * from the leftmost, topmost, rightmost and bottommost points of those sides. AddChild links a
 * child both ways. Each node also carries a visible flag that defaults to true, a selected flag
 * and an owner.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;

/// <summary>Represents a a quadralateral which is decared by four coordinates.</summary>
internal sealed class QuadNode
{
	internal QuadNode(LineSegment left, LineSegment top, LineSegment right, LineSegment bottom, bool isLeaf)
	{
		this.left = left;
		this.right = right;
		this.top = top;
		this.bottom = bottom;
		this.isLeaf = isLeaf;
		// Bounds are computed once, here, from the four sides' extreme points.
		this.bounds = RectangleF.FromLTRB(left.GetLeftPoint().X, top.GetTopPoint().Y, right.GetRightPoint().X, bottom.GetBottomPoint().Y);
	}

	internal void AddChild(QuadNode child)
	{
		this.children.Add(child);
		// Only the child's parent link is replaced; the child is not removed from any earlier
		// parent's children list.
		child.parent = this;
	}

	/// <summary>
	/// IndexerName exposes this indexer as "Child" to other .NET languages; an index out of range
	/// throws from the List.
	/// </summary>
	[IndexerName("Child")]
	internal QuadNode this[int index]
	{
		get
		{
			return this.children[index];
		}
	}

	internal int GetChildCount()
	{
		return this.children.Count;
	}

	internal bool IsLeaf()
	{
		return this.isLeaf;
	}

	internal LineSegment GetLeft()
	{
		return this.left;
	}

	internal LineSegment GetRight()
	{
		return this.right;
	}

	internal LineSegment GetTop()
	{
		return this.top;
	}

	internal LineSegment GetBottom()
	{
		return this.bottom;
	}

	internal RectangleF GetBounds()
	{
		return this.bounds;
	}

	internal ShapeGroup2 GetOwner()
	{
		// Throws until SetOwner has been given a non-null value.
		if (this.owner == null)
		{
			throw new ArgumentNullException("Collider");
		}
		return this.owner;
	}

	internal void SetOwner(ShapeGroup2 value)
	{
		this.owner = value;
	}

	internal bool IsVisible()
	{
		return this.visible;
	}

	internal void SetVisible(bool value)
	{
		this.visible = value;
	}

	public bool IsSelected()
	{
		return this.selected;
	}

	public void SetSelected(bool value)
	{
		this.selected = value;
	}

	private ShapeGroup2 owner;

	private RectangleF bounds;

	private LineSegment left;

	private LineSegment right;

	private LineSegment top;

	private LineSegment bottom;

	private bool selected;

	private QuadNode parent;

	private readonly bool isLeaf;

	private bool visible = true;

	private readonly List<QuadNode> children = new List<QuadNode>();
}
