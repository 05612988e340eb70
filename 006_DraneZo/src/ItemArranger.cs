/*
 * Lays out one text element per added item in a row or column, then shifts the whole group to the
 * chosen anchors. Each AddItem rebuilds the layout from scratch through Arrange, so values changed
 * through the setters take effect only at the next AddItem. With a fixed size, ComputeSpacing
 * spreads the items to fill it and scales them on the cross axis; without one, each item's own
 * spacing is used.
 */
using System;
using System.Drawing;

internal sealed class ItemArranger : GroupElement2
{
	private ItemList4 items = new ItemList4();

	private SizeF fixedSize;

	private Direction2 direction;

	private TextAlignment2 horizontalAnchor;

	private TextVerticalAlignment verticalAnchor;

	private float horizontalSpacing;

	private float verticalSpacing;

	public ItemArranger(SizeF size)
	{
		fixedSize = size;
	}

	public void AddItem(string text, StyledFont font, ColorValue6 color, float spacing)
	{
		items.__n897c274c303602056f2af4a6(tfo.fbdv(text, font, color, spacing));
		Arrange();
	}

	public Direction2 GetAlignment()
	{
		return direction;
	}

	public void SetAlignment(Direction2 value)
	{
		direction = value;
	}

	public TextAlignment2 GetHorizontalAnchor()
	{
		return horizontalAnchor;
	}

	public void SetHorizontalAnchor(TextAlignment2 value)
	{
		horizontalAnchor = value;
	}

	public TextVerticalAlignment GetVerticalAnchor()
	{
		return verticalAnchor;
	}

	public void SetVerticalAnchor(TextVerticalAlignment value)
	{
		verticalAnchor = value;
	}

	public float GetHorizontalSpacing()
	{
		return horizontalSpacing;
	}

	public void SetHorizontalSpacing(float value)
	{
		horizontalSpacing = value;
	}

	public float GetVerticalSpacing()
	{
		return verticalSpacing;
	}

	public void SetVerticalSpacing(float value)
	{
		verticalSpacing = value;
	}

	private bool HasFixedSize()
	{
		// SizeF.IsEmpty holds only when both dimensions are zero, so one non-zero side is enough
		// to make the size fixed.
		return !fixedSize.IsEmpty;
	}

	private void Arrange()
	{
		if (items.Count == 0)
		{
			return;
		}
		__n129aabc99679f19f842381af();
		// x and y form a cursor that MoveBefore and MoveAfter advance around each item according
		// to direction.
		float x = 0f;
		float y = 0f;
		float spacing = 1f;
		float scaleX = 1f;
		float scaleY = 1f;
		if (HasFixedSize())
		{
			ComputeSpacing(out spacing, out scaleX, out scaleY);
		}
		foreach (tfo item in GetItems())
		{
			TextElement element = item.fbdu();
			__n0e5adb02bc38ca699b6bf8d1(element);
			if (!HasFixedSize())
			{
				spacing = item.fbds();
			}
			// LEFT and DOWN move the cursor before an item is placed, RIGHT and UP after it. For
			// example, RIGHT with widths 30 and 20 and spacing 5 puts the items at x 0 and 35.
			MoveBefore(item, ref x, ref y, spacing);
			// A new matrix replaces the element's previous one on every Arrange, before the cursor
			// position is passed to ceyb.
			element.cifu(new TransformMatrix2());
			element.__n62113db0f464700548065f01().ceyb(x, y);
			if (HasFixedSize())
			{
				element.__n62113db0f464700548065f01().ceya(scaleX, scaleY);
			}
			MoveAfter(item, ref x, ref y, spacing);
		}
		Align();
	}

	private void Align()
	{
		RectangleF bounds = default(RectangleF);
		// Child i is paired with items[i], so children and items must keep the same order.
		for (int i = 0; i < __n64eb089132e564ee1e3fe61e(); i++)
		{
			TextElement element = this[i] as TextElement;
			tfo item = items[i];
			float x = element.cigh().X + element.__n62113db0f464700548065f01().ceyv();
			float y = element.cigh().Y + element.__n62113db0f464700548065f01().ceyw();
			RectangleF rect = new RectangleF(x, y, item.fbdt().Width, Math.Abs(element.cigi()));
			// RectangleF.IsEmpty is also true for a zero width or height, so a bounds like that is
			// replaced instead of unioned.
			if (bounds.IsEmpty)
			{
				bounds = rect;
				continue;
			}
			bounds = RectangleF.Union(bounds, rect);
		}
		float offsetX = 0f;
		float offsetY = 0f;
		switch (GetHorizontalAnchor())
		{
		case TextAlignment2.ContinuousHorizontal:
			// Here horizontalSpacing acts as a fraction of the total width: a width of 200 and a
			// spacing of 0.5 give -100.
			offsetX = (HasFixedSize() ? ((0f - fixedSize.Width) * horizontalSpacing) : ((0f - items.dtmc()) * horizontalSpacing));
			break;
		case TextAlignment2.Right:
			// Right, Left and Centre move the bounds' right edge, left edge or middle to x 0.
			offsetX = 0f - bounds.Width - bounds.X;
			break;
		case TextAlignment2.Left:
			offsetX = 0f - bounds.X;
			break;
		case TextAlignment2.Centre:
			offsetX = 0f - bounds.Width / 2f - bounds.X;
			break;
		}
		switch (GetVerticalAnchor())
		{
		case TextVerticalAlignment.ContinuousVertical:
			offsetY = (HasFixedSize() ? (fixedSize.Height * GetVerticalSpacing()) : (items.dtmd() * GetVerticalSpacing()));
			break;
		case TextVerticalAlignment.Base:
			// Base and Bottom both put the bounds' bottom at y 0, and Cap and Top put its top
			// there.
			offsetY = 0f - bounds.Height - bounds.Y;
			break;
		case TextVerticalAlignment.Bottom:
			offsetY = 0f - bounds.Height - bounds.Y;
			break;
		case TextVerticalAlignment.Cap:
			offsetY = 0f - bounds.Y;
			break;
		case TextVerticalAlignment.Half:
			offsetY = 0f - bounds.Height / 2f - bounds.Y;
			break;
		case TextVerticalAlignment.Top:
			offsetY = 0f - bounds.Y;
			break;
		}
		for (int j = 0; j < __n64eb089132e564ee1e3fe61e(); j++)
		{
			((TextElement)this[j]).__n62113db0f464700548065f01().ceyb(offsetX, offsetY);
		}
	}

	private ItemList4 GetItems()
	{
		return items;
	}

	private void MoveBefore(tfo item, ref float x, ref float y, float spacing)
	{
		switch (direction)
		{
		case Direction2.LEFT:
			x -= item.fbdt().Width + spacing;
			break;
		case Direction2.UP:
			// UP and DOWN centre each item on x 0.
			x = -(item.fbdt().Width / 2f);
			break;
		case Direction2.DOWN:
			x = -(item.fbdt().Width / 2f);
			y += item.fbdt().Height + spacing;
			break;
		}
	}

	private void MoveAfter(tfo item, ref float x, ref float y, float spacing)
	{
		switch (direction)
		{
		case Direction2.RIGHT:
			x += item.fbdt().Width + spacing;
			break;
		case Direction2.UP:
			y -= item.fbdt().Height + spacing;
			break;
		}
	}

	private void ComputeSpacing(out float spacing, out float scaleX, out float scaleY)
	{
		if (direction == Direction2.LEFT || direction == Direction2.RIGHT)
		{
			// The leftover width is shared between the gaps: a width of 100, dtmc 70 and 4 items
			// give a spacing of 10. A single item gets 0.
			spacing = ((items.Count > 1) ? ((fixedSize.Width - items.dtmc()) / (float)(items.Count - 1)) : 0f);
			// The cross axis is fitted to the fixed height by dividing it by dtme.
			scaleY = fixedSize.Height / items.dtme();
			scaleX = 1f;
		}
		else
		{
			spacing = ((items.Count > 1) ? ((fixedSize.Height - items.dtmd()) / (float)(items.Count - 1)) : 0f);
			scaleX = fixedSize.Width / items.dtmf();
			scaleY = 1f;
		}
	}
}
