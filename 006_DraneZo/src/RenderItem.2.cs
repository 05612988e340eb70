/*
 * Holds the color, style, bounds, layout items and children of one rendered element. The
 * constructor sets every value through private setters, and public getters expose them. No other
 * member of the class changes them.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class RenderItem
{
	private System.Drawing.Color color;

	private System.Collections.Generic.List<LayoutItem> items;

	private RenderStyle style;

	private System.Drawing.RectangleF bounds;

	private System.Collections.Generic.IEnumerable<LayoutChild> children;

	public RenderItem(System.Drawing.Color color, RenderStyle style, System.Collections.Generic.IEnumerable<LayoutItem> items, System.Drawing.RectangleF bounds, System.Collections.Generic.IEnumerable<LayoutChild> children)
	{
		SetColor(color);
		SetStyle(style);
		// ToList copies the incoming sequence into a new list, so later changes to the caller's
		// source do not reach it. GetItems returns that list itself. Children are stored as the
		// given reference, so a deferred sequence is evaluated again each time a caller enumerates
		// it.
		SetItems(System.Linq.Enumerable.ToList(items));
		SetBounds(bounds);
		SetChildren(children);
	}

	public System.Drawing.Color GetColor()
	{
		return color;
	}

	private void SetColor(System.Drawing.Color value)
	{
		color = value;
	}

	public System.Collections.Generic.List<LayoutItem> GetItems()
	{
		return items;
	}

	private void SetItems(System.Collections.Generic.List<LayoutItem> value)
	{
		items = value;
	}

	public RenderStyle GetStyle()
	{
		return style;
	}

	private void SetStyle(RenderStyle value)
	{
		style = value;
	}

	public System.Drawing.RectangleF GetBounds()
	{
		return bounds;
	}

	private void SetBounds(System.Drawing.RectangleF value)
	{
		bounds = value;
	}

	public System.Collections.Generic.IEnumerable<LayoutChild> GetChildren()
	{
		return children;
	}

	private void SetChildren(System.Collections.Generic.IEnumerable<LayoutChild> value)
	{
		children = value;
	}
}
