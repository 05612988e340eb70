/*
 * Builds PathPoint lists for shapes, and converts attribute text with a fallback value.
 */
using System.Collections.Generic;

internal static partial class ShapeFactory2
{
	/// <summary>
	/// Starts at (x + r, y) and visits the four points at distance r from (x, y), ending where it
	/// began. With x = 0, y = 0, r = 10 they are (0, 10), (-10, 0), (0, -10), (10, 0).
	/// </summary>
	public static List<PathPoint> BuildHandles(float x, float y, float r)
	{
		List<PathPoint> list = new List<PathPoint>();
		list.Add(new AbsolutePoint(x + r, y));
		list.Add(new xoy(x, y + r, r, r, 0f, false, true));
		list.Add(new xoy(x - r, y, r, r, 0f, false, true));
		list.Add(new xoy(x, y - r, r, r, 0f, false, true));
		list.Add(new xoy(x + r, y, r, r, 0f, false, true));
		return list;
	}

	public static List<PathPoint> BuildRoundedRect(float x, float y, float width, float height, float rx, float ry)
	{
		// Corner steps appear only when both radii are positive. kgv steps take an x value and
		// ContainerNode3 steps take a y value. With x = y = 0, width 100, height 50 and radii 10,
		// the path runs (10, 0), x 90, corner to (100, 10), y 40, corner to (90, 50), x 10, corner
		// to (0, 40), y 10, corner to (10, 0), then closes.
		bool rounded = rx > 0f && ry > 0f;
		List<PathPoint> list = new List<PathPoint>();
		list.Add(new AbsolutePoint(x + rx, y));
		list.Add(new kgv(x + width - rx));
		if (rounded)
		{
			list.Add(new xoy(x + width, y + ry, rx, ry, 0f, false, true));
		}
		list.Add(new ContainerNode3(y + height - ry));
		if (rounded)
		{
			list.Add(new xoy(x + width - rx, y + height, rx, ry, 0f, false, true));
		}
		list.Add(new kgv(x + rx));
		if (rounded)
		{
			list.Add(new xoy(x, y + height - ry, rx, ry, 0f, false, true));
		}
		list.Add(new ContainerNode3(y + ry));
		if (rounded)
		{
			list.Add(new xoy(x + rx, y, rx, ry, 0f, false, true));
		}
		list.Add(new SvgPathSegClosePath());
		return list;
	}

	/// <summary>
	/// The type tests run in a fixed order and the first match wins; a shape of none of these types
	/// gives an empty list.
	/// </summary>
	public static List<PathPoint> BuildShapes(ElementKind41 shape)
	{
		ColorValue2 colorValue = shape as ColorValue2;
		if (colorValue != null)
		{
			return ShapeFactory2.BuildShapes(colorValue);
		}
		PolylineElement polyline = shape as PolylineElement;
		if (polyline != null)
		{
			return ShapeFactory2.BuildShapes(polyline);
		}
		SvgCircleElement circle = shape as SvgCircleElement;
		if (circle != null)
		{
			return ShapeFactory2.BuildShapes(circle);
		}
		ElementKind37 kind37 = shape as ElementKind37;
		if (kind37 != null)
		{
			return ShapeFactory2.BuildShapes(kind37);
		}
		ElementKind53 kind53 = shape as ElementKind53;
		if (kind53 != null)
		{
			return ShapeFactory2.BuildShapes(kind53);
		}
		ElementKind51 kind51 = shape as ElementKind51;
		if (kind51 != null)
		{
			return ShapeFactory2.BuildShapes(kind51);
		}
		SvgLineElement line = shape as SvgLineElement;
		if (line != null)
		{
			return ShapeFactory2.BuildShapes(line);
		}
		return new List<PathPoint>();
	}

	private static T GetAttributeValue<T>(this SvgElement tag, string attribute, CreationContext documentContext, sze<T> conversion, string valueOnException)
	{
		AttributeNode2 attributeNode = tag.Attributes[attribute];
		// A missing attribute or a null value uses valueOnException. If converting fails with
		// InvalidUrlException or CodedException, valueOnException is converted instead; other
		// exceptions, and any failure of that second conversion, reach the caller.
		string text = attributeNode != null && attributeNode.Value != null ? attributeNode.Value : valueOnException;
		try
		{
			return conversion.__n0be15fcf8c067a840c9fa6bb(documentContext, text);
		}
		catch (InvalidUrlException)
		{
		}
		catch (CodedException)
		{
		}
		return conversion.__n0be15fcf8c067a840c9fa6bb(documentContext, valueOnException);
	}
}
