/*
 * Renders a group of scene nodes: it sets the group's level as the line cap, hands over any
 * non-empty region maps, then renders the children in order before beginning a figure.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class ShapeGroup4 : SceneNode
{
	private IDictionary<int, List<RectangleF>> regions;

	private IDictionary<int, IDictionary<ElementKey, RectangleF>> keyedRegions;

	private int level;

	internal int GetLevel()
	{
		return level;
	}

	internal void SetLevel(int value)
	{
		level = value;
	}

	internal override void Render(IGraphicsOps graphics)
	{
		// In immediate display mode, layout runs at render time, starting from a null key and map.
		if (TextMeasureContext.GetCurrent().GetLayoutEngine().GetDisplayMode() == DisplayMode4.Immediate)
		{
			ElementKey key = null;
			ObjectMap map = null;
			Layout(ref key, ref map);
		}
		graphics.SetLineCap(level);
		if (regions != null && regions.Count > 0)
		{
			graphics.SetRegions(regions);
		}
		if (keyedRegions != null && keyedRegions.Count > 0)
		{
			graphics.SetKeyedRegions(keyedRegions);
		}
		int index = 0;
		foreach (SceneNode child in this)
		{
			// Each child gets its zero-based position as the fill mode before it renders.
			graphics.SetFillMode(index++);
			child.Render(graphics);
		}
		graphics.BeginFigure();
	}

	internal void AcceptLastChild(IGraphicsOps graphics)
	{
		SceneNode last = this[GetChildCount() - 1];
		last.Render(graphics);
	}

	internal override void Layout(ref ElementKey key, ref ObjectMap map)
	{
		foreach (SceneNode child in this)
		{
			child.Layout(ref key, ref map);
		}
	}
}
