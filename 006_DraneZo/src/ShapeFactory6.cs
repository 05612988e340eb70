/*
 * Implements IShapeFactory by passing position, size and the color resolver straight into a new
 * ChartLayer, and Initialize does nothing.
 */
using System;
using System.Drawing;

internal sealed class ShapeFactory6 : IShapeFactory
{
	public Chart CreateShape(double x, double y, double z, double width, double height, double depth, Func<string, Color> colorResolver)
	{
		ChartLayer result = new ChartLayer(x, y, z, width, height, depth, colorResolver);
		return result;
	}

	public void Initialize()
	{
	}
}
