/*
 * Builds ShapeDescriptor instances from a position, an index, a count and optional children.
 * Negative indexes are rejected before the index is cast to uint.
 */
using System;
using System.Collections.Generic;

internal sealed class CurveFactory
{
	public ShapeDescriptor CreateCurve(float x, float y, int index, int count)
	{
		if (index < 0)
		{
			throw new ArgumentException();
		}
		// The short form passes no children and uses the index as the order.
		return CreateCurve(x, y, index, count, null, index);
	}

	public ShapeDescriptor CreateCurve(float x, float y, int index, int count, List<ShapeDescriptor> children, int order)
	{
		if (index < 0)
		{
			throw new ArgumentException();
		}
		return new ShapeDescriptor(x, y, (uint)index, count, children, order);
	}
}
