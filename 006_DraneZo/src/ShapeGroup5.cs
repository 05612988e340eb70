/*
 * Keeps a tree of shapes in which a group is itself a shape whose children may be groups, and
 * merges incoming shapes into it. Combine recurses into children and drops, replaces or splits
 * each one against the incoming shape. Changes are queued and applied after each loop, because the
 * loop indexes the live child list. SplitAgainst, SplitPair and SplitWith cut targets with
 * QuadShape2.Intersect and move a split group's children under the new pieces. CollectPaths and
 * CollectRegion walk the tree depth-first to flatten its leaves.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;

internal sealed class ShapeGroup5 : QuadShape2
{
	private readonly List<QuadShape2> children = new List<QuadShape2>();

	internal ShapeGroup5(GraphicsPath2 path) : base(path)
	{
	}

	internal ShapeGroup5(QuadShape2 shape) : base(shape)
	{
	}

	/// <summary>
	/// Paints the group's own shape first and then the children in list order, so later children
	/// cover earlier ones.
	/// </summary>
	public override void Draw(Graphics graphics, PointF offset)
	{
		base.Draw(graphics, offset);
		int i = 0;
		while (i < this.GetChildCount())
		{
			this[i].Draw(graphics, offset);
			i++;
		}
	}

	/// <summary>
	/// Any index outside 0 to Count − 1 throws ArgumentOutOfRangeException, for both get and set.
	/// </summary>
	[IndexerName("Child")]
	internal QuadShape2 this[int index]
	{
		get
		{
			if (index < this.children.Count && this.children.Count != 0 && index >= 0)
			{
				return this.children[index];
			}
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580669208));
		}
		set
		{
			if (index < this.children.Count && this.children.Count != 0 && index >= 0)
			{
				this.children[index] = value;
				return;
			}
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580669208));
		}
	}

	/// <summary>
	/// Returns Combine's result, so true also means shape has been merged into this group's tree.
	/// </summary>
	internal bool Overlaps(QuadShape2 shape)
	{
		return ShapeGroup5.Combine(shape, this);
	}

	internal ItemCollection12 GetPaths()
	{
		ItemCollection12 paths = new ItemCollection12();
		ShapeGroup5.CollectPaths(this, paths);
		return paths;
	}

	internal static void CollectPaths(QuadShape2 shape, ItemCollection12 paths)
	{
		if (shape.IsComposite())
		{
			ShapeGroup5 group = (ShapeGroup5)shape;
			int i = 0;
			while (i < group.GetChildCount())
			{
				ShapeGroup5.CollectPaths(group[i], paths);
				i++;
			}
			return;
		}
		QuadShape2 clone;
		if (shape.TryCloneSimilar(out clone))
		{
			// The clone takes its layer from the leaf's parent group.
			clone.SetLayer(shape.GetGroup().GetLayer());
			paths.AddItem(clone);
		}
	}

	internal SegmentChain GetRegion()
	{
		SegmentChain chain = new SegmentChain();
		ShapeGroup5.CollectRegion(this, chain);
		return chain;
	}

	private static void CollectRegion(QuadShape2 shape, SegmentChain chain)
	{
		if (shape.IsComposite())
		{
			ShapeGroup5 group = (ShapeGroup5)shape;
			int i = 0;
			while (i < group.GetChildCount())
			{
				ShapeGroup5.CollectRegion(group[i], chain);
				i++;
			}
			return;
		}
		// Only degenerate leaves add an edge.
		if (shape.IsDegenerate())
		{
			chain.Add(shape.CreateDividingEdge());
		}
	}

	/// <summary>
	/// Returns false when shape.UnionMatches(target) fails, or when a group absorbs nothing and has
	/// shape's fill color. A matched plain target always returns true.
	/// </summary>
	internal static bool Combine(QuadShape2 shape, QuadShape2 target)
	{
		bool flag = false;
		if (shape.UnionMatches(target))
		{
			if (target.IsComposite())
			{
				ShapeGroup5 group = (ShapeGroup5)target;
				ItemCollection12 removed = new ItemCollection12();
				ItemCollection12 added = new ItemCollection12();
				for (int i = 0; i < group.GetChildCount(); i++)
				{
					// Children under one unit wide or high are removed instead of compared.
					if (group[i].Bounds().Width < 1f || group[i].Bounds().Height < 1f)
					{
						removed.AddItem(group[i]);
					}
					else
					{
						// The first child that absorbs shape ends the scan; changes queued for
						// earlier children are still applied below.
						if (ShapeGroup5.Combine(shape, group[i]))
						{
							flag = true;
							break;
						}
						if (group[i].UnionMatches(shape))
						{
							// A matched child with the group's own color is removed; otherwise
							// shape takes its slot in place.
							if (GeometryUtils.SameColor(shape.FillColor(), group.FillColor()))
							{
								removed.AddItem(group[i]);
							}
							else
							{
								group[i] = shape;
								shape.SetGroup(group);
							}
							flag = true;
						}
						else
						{
							ShapeGroup5.SplitAgainst(shape, group[i], added, removed);
						}
					}
				}
				group.AddChildren(added);
				group.RemoveChildren(removed);
				ShapeGroup5.RemoveEmptyShapes(group);
				// An unabsorbed shape is appended only when its color differs from the group's,
				// which is the case RemoveEmptyShapes would keep.
				if (!flag && !GeometryUtils.SameColor(shape.FillColor(), group.FillColor()))
				{
					group.AddChild(shape);
					flag = true;
				}
			}
			else
			{
				if (!GeometryUtils.SameColor(shape.FillColor(), target.FillColor()))
				{
					// Wrap puts a new group in target's parent, and shape joins that group as a
					// child.
					ShapeGroup5.Wrap(target).AddChild(shape);
				}
				flag = true;
			}
		}
		return flag;
	}

	internal static void RemoveEmptyShapes(ShapeGroup5 group)
	{
		// Walks backward so RemoveChildAt does not shift children not yet visited; it removes each
		// child whose fill matches the group's.
		int i = group.GetChildCount() - 1;
		while (i >= 0)
		{
			if (GeometryUtils.SameColor(group.FillColor(), group[i].FillColor()))
			{
				group.RemoveChildAt(i);
			}
			i--;
		}
	}

	internal static void SplitAgainst(QuadShape2 shape, QuadShape2 target, ItemCollection12 added, ItemCollection12 removed)
	{
		// A group's children are split first with their own queues, and then the group is split as
		// a whole.
		if (target.IsComposite())
		{
			ShapeGroup5 group = (ShapeGroup5)target;
			ItemCollection12 innerRemoved = new ItemCollection12();
			ItemCollection12 innerAdded = new ItemCollection12();
			for (int i = group.GetChildCount() - 1; i >= 0; i--)
			{
				ShapeGroup5.SplitAgainst(shape, group[i], innerAdded, innerRemoved);
			}
			group.AddChildren(innerAdded);
			group.RemoveChildren(innerRemoved);
			ShapeGroup5.SplitPair(shape, target, added, removed);
			return;
		}
		ShapeGroup5.SplitPair(shape, target, added, removed);
	}

	internal static void SplitPair(QuadShape2 shape, QuadShape2 target, ItemCollection12 added, ItemCollection12 removed)
	{
		// A null result leaves target alone, an empty result removes it, and otherwise the pieces
		// replace it.
		ItemCollection12 parts = QuadShape2.Intersect(shape, target);
		if (parts != null)
		{
			if (parts.GetCount() == 0)
			{
				removed.AddItem(target);
				return;
			}
			if (target.IsComposite())
			{
				ShapeGroup5.SplitWith(parts, (ShapeGroup5)target);
			}
			added.AppendAll(parts);
			removed.AddItem(target);
		}
	}

	internal static void SplitWith(ItemCollection12 parts, ShapeGroup5 group)
	{
		// Each child moves under at most one piece, the first it matches, and that piece is
		// replaced in parts by a wrapping group.
		for (int i = 0; i < group.GetChildCount(); i++)
		{
			for (int j = 0; j < parts.GetCount(); j++)
			{
				if (group[i].UnionMatches(parts[j]))
				{
					ShapeGroup5 wrapper = new ShapeGroup5(parts[j]);
					parts[j] = wrapper;
					wrapper.AddChild(group[i]);
					break;
				}
			}
		}
	}

	internal static ShapeGroup5 Wrap(QuadShape2 shape)
	{
		ShapeGroup5 group = new ShapeGroup5(shape);
		if (shape.GetGroup() != null)
		{
			// The wrapper is appended to the old parent, not inserted at the shape's position.
			shape.GetGroup().RemoveChild(shape);
			shape.GetGroup().AddChild(group);
		}
		return group;
	}

	internal void AddChild(QuadShape2 shape)
	{
		this.children.Add(shape);
		shape.SetGroup(this);
	}

	private void AddChildren(ItemCollection12 shapes)
	{
		for (int i = 0; i < shapes.GetCount(); i++)
		{
			this.AddChild(shapes[i]);
		}
	}

	private void RemoveChild(QuadShape2 shape)
	{
		this.children.Remove(shape);
	}

	private void RemoveChildAt(int index)
	{
		this.children.RemoveAt(index);
	}

	private void RemoveChildren(ItemCollection12 shapes)
	{
		for (int i = 0; i < shapes.GetCount(); i++)
		{
			this.RemoveChild(shapes[i]);
		}
	}

	internal override bool IsComposite()
	{
		return true;
	}

	internal int GetChildCount()
	{
		return this.children.Count;
	}
}
