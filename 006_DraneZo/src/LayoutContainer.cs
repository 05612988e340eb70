/*
 * Stacks child elements vertically at a fixed width. AddChild places each new child directly below
 * the existing ones, then applies the container's horizontal alignment. The reported height is the
 * sum of the child heights plus the two padding values. Moving the container shifts every child by
 * the same offset, removing a child pulls the later ones up, and inserting rebuilds the whole
 * stack. GetChildren puts style-set annotations before the children, and SetOwner can pass an
 * owner down to nested containers.
 */
using System.Collections.Generic;
using System.Drawing;

internal abstract class LayoutContainer : NodeList5
{
	protected TableBuilder2 styleSet;

	protected vqj alignment;

	protected float spacing;

	protected LinkInfo2 owner;

	protected LayoutContainer(float spacing, Orientation2 padding, TableBuilder2 styleSet)
	{
		this.spacing = spacing;
		SetPadding(padding);
		this.styleSet = styleSet;
		alignment = vqj.Left;
	}

	public override SizeF GetSize()
	{
		// The width is the spacing passed to the constructor, not the sum of the children's
		// widths.
		return new SizeF(spacing, GetOuterHeight());
	}

	public virtual float GetOuterHeight()
	{
		return SumChildHeights() + GetPadding().dbux + GetPadding().dbva;
	}

	public virtual float SumChildHeights()
	{
		float num = 0f;
		foreach (DrawableElement item in this)
		{
			num += item.GetSize().Height;
		}
		return num;
	}

	public virtual float SumChildWidths()
	{
		float num = 0f;
		foreach (DrawableElement item in this)
		{
			num += item.GetSize().Width;
		}
		return num;
	}

	public virtual void Align(vqj alignment)
	{
		this.alignment = alignment;
		for (int i = 0; i < GetCount(); i++)
		{
			Align(i, this.alignment);
		}
	}

	public virtual void Align(int index, vqj alignment)
	{
		DrawableElement elem = GetChild(index);
		Align(elem, alignment);
	}

	public virtual void Align(DrawableElement elem, vqj alignment)
	{
		RectangleF rectangleF = GetBounds();
		switch (alignment)
		{
		case vqj.Left:
			elem.SetLocation2(new PointF(rectangleF.X, elem.GetLocation().Y));
			break;
		case vqj.Center:
			// Example: bounds X 10, width 100 and child width 40 give X = 10 + (100 - 40) / 2 =
			// 40. The child's Y is kept.
			elem.SetLocation2(new PointF(rectangleF.X + (rectangleF.Width - elem.GetSize().Width) / 2f, elem.GetLocation().Y));
			break;
		case vqj.Right:
			elem.SetLocation2(new PointF(rectangleF.X + (rectangleF.Width - elem.GetSize().Width), elem.GetLocation().Y));
			break;
		case vqj.Justify:
			elem.SetLocation2(new PointF(rectangleF.X, elem.GetLocation().Y));
			// Justify only left-aligns other element types; only a TextLine4 is stretched to the
			// full bounds width.
			if (elem is TextLine4)
			{
				(elem as TextLine4).Rescale(rectangleF.Width);
			}
			break;
		}
	}

	public override DrawableElement AddChild(DrawableElement item)
	{
		RectangleF rectangleF = GetBounds();
		// The Y offset is summed before the base call, so it counts only the children already
		// present. For example, existing heights 12 and 8 place the new child at bounds Y + 20.
		PointF location = new PointF(rectangleF.X, rectangleF.Y + SumChildHeights());
		DrawableElement added = base.AddChild(item);
		added.SetLocation2(location);
		Align(added, alignment);
		return added;
	}

	public override void SetLocation(PointF pp)
	{
		// The deltas must be taken before base.SetLocation moves the container. Children get
		// SetLocation, so nested containers also shift their own children.
		float num = pp.X - base.GetLocation().X;
		float num2 = pp.Y - base.GetLocation().Y;
		base.SetLocation(pp);
		foreach (DrawableElement item in this)
		{
			PointF pointF = item.GetLocation();
			item.SetLocation(new PointF(pointF.X + num, pointF.Y + num2));
		}
	}

	public override void RemoveChildAt(int index)
	{
		DrawableElement removed = GetChild(index);
		// Removing the last child moves nothing. Otherwise every later child moves up by
		// GetItemHeight of the removed one.
		if (index < GetCount() - 1)
		{
			float num = 0f - GetItemHeight(removed);
			for (int i = index + 1; i < GetCount(); i++)
			{
				GetChild(i).MoveVertical(num);
			}
		}
		base.RemoveChildAt(index);
	}

	protected virtual float GetItemHeight(DrawableElement element)
	{
		return element.GetSize().Height;
	}

	public override DrawableElement InsertChild(int index, DrawableElement elem)
	{
		// Rebuilds the whole stack so locations are recomputed. The new element goes at the given
		// index.
		List<DrawableElement> list = new List<DrawableElement>();
		foreach (DrawableElement item in this)
		{
			list.Add(item);
		}
		list.Insert(index, elem);
		ClearChildren();
		foreach (DrawableElement item2 in list)
		{
			AddChild(item2);
		}
		return elem;
	}

	public override PointF GetLocation()
	{
		return base.GetLocation();
	}

	public override void SetLocation2(PointF pp)
	{
		SetLocation(pp);
	}

	public override Node5[] GetChildren()
	{
		List<Node5> list = new List<Node5>();
		list.AddRange(styleSet.GetDrawState().BuildFallbackAnnotations(this));
		list.AddRange(styleSet.GetDrawState().GetAnnotations(this));
		list.AddRange(base.GetChildren());
		return list.ToArray();
	}

	public LinkInfo2 GetOwner()
	{
		return owner;
	}

	public virtual void SetOwner(LinkInfo2 positioning, bool recursive)
	{
		owner = positioning;
		if (!recursive)
		{
			return;
		}
		for (int i = 0; i < GetCount(); i++)
		{
			LayoutContainer child = GetChild(i) as LayoutContainer;
			// Children that already have an owner are skipped, and so are their descendants.
			if (child != null && child.GetOwner() == null)
			{
				child.SetOwner(positioning, recursive);
			}
		}
	}

	public void SetOwner(LinkInfo2 positioning)
	{
		SetOwner(positioning, recursive: false);
	}
}
