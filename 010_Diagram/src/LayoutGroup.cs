/*
 * Groups layout shapes and tracks their common bounding box: Recalculate rebuilds it from each
 * shape's center and size, Translate moves shapes and box together, and MoveOriginTo shifts
 * everything so the box's minimum corner lands on the given point.
 */
using System;
using System.Collections.Generic;

internal sealed class LayoutGroup
{
	public double minX;
	public double minY;
	public double maxX;
	public double maxY;
	public readonly List<LayoutNode3> shapes = new List<LayoutNode3>();

	public LayoutGroup()
	{
	}

	public double Width()
	{
		return maxX - minX;
	}

	public double Height()
	{
		return maxY - minY;
	}

	public void Recalculate()
	{
		// An empty group gets a zero-size box at the origin instead of the MaxValue/MinValue
		// starting values.
		if (shapes.Count == 0)
		{
			minX = minY = maxX = maxY = 0d;
			return;
		}
		minX = double.MaxValue;
		minY = double.MaxValue;
		maxX = double.MinValue;
		maxY = double.MinValue;
		for (int index = 0; index < shapes.Count; index++)
		{
			LayoutNode3 shape = shapes[index];
			// E.g. center (10, 20) and size 4 by 6 span x 8 to 12 and y 17 to 23.
			minX = Math.Min(minX, shape.CenterX - shape.Width / 2d);
			maxX = Math.Max(maxX, shape.CenterX + shape.Width / 2d);
			minY = Math.Min(minY, shape.CenterY - shape.Height / 2d);
			maxY = Math.Max(maxY, shape.CenterY + shape.Height / 2d);
		}
	}

	public void Translate(double dx, double dy)
	{
		for (int index = 0; index < shapes.Count; index++)
		{
			shapes[index].Translate(dx, dy);
		}
		minX += dx;
		maxX += dx;
		minY += dy;
		maxY += dy;
	}

	public void MoveOriginTo(double x, double y)
	{
		Translate(x - minX, y - minY);
	}
}
