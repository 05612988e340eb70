/*
 * Mutable value type grouping a shape's drawing style: its vertex list, fill, stroke, start and
 * end caps and arrows, and dash segments. Equality compares the two collections element by element
 * and in order, and the other fields by value. The hash folds the same eight fields together with
 * multiplier 397, casting the five cap, arrow and stroke fields to byte.
 */
using System;
using System.Linq;

internal struct ShapeStyle : IEquatable<ShapeStyle>
{
	/// <summary>
	/// A default ShapeStyle leaves vertices and segments null. Equals hands both to SequenceEqual,
	/// which throws ArgumentNullException on null, so set both before comparing.
	/// </summary>
	private System.Collections.ObjectModel.ReadOnlyCollection<ComparableValue> vertices;
	private FillStyle fill;
	private StrokeStyle stroke;
	private CapStyle startCap;
	private CapStyle endCap;
	private ArrowStyle startArrow;
	private ArrowStyle endArrow;
	private System.Collections.ObjectModel.ReadOnlyCollection<DashSegment> segments;

	internal System.Collections.ObjectModel.ReadOnlyCollection<ComparableValue> GetVertices()
	{
		return vertices;
	}

	/// <summary>
	/// Because this is a struct, each setter changes only the copy it is called on. A value taken
	/// from a field or collection must be stored back for the change to stick.
	/// </summary>
	internal void SetVertices(System.Collections.ObjectModel.ReadOnlyCollection<ComparableValue> value)
	{
		vertices = value;
	}

	internal StrokeStyle GetStroke()
	{
		return stroke;
	}

	internal void SetStroke(StrokeStyle value)
	{
		stroke = value;
	}

	internal CapStyle GetStartCap()
	{
		return startCap;
	}

	internal void SetStartCap(CapStyle value)
	{
		startCap = value;
	}

	internal CapStyle GetEndCap()
	{
		return endCap;
	}

	internal void SetEndCap(CapStyle value)
	{
		endCap = value;
	}

	internal ArrowStyle GetStartArrow()
	{
		return startArrow;
	}

	internal void SetStartArrow(ArrowStyle value)
	{
		startArrow = value;
	}

	internal ArrowStyle GetEndArrow()
	{
		return endArrow;
	}

	internal void SetEndArrow(ArrowStyle value)
	{
		endArrow = value;
	}

	internal System.Collections.ObjectModel.ReadOnlyCollection<DashSegment> GetSegments()
	{
		return segments;
	}

	internal void SetSegments(System.Collections.ObjectModel.ReadOnlyCollection<DashSegment> value)
	{
		segments = value;
	}

	internal FillStyle GetFill()
	{
		return fill;
	}

	internal void SetFill(FillStyle value)
	{
		fill = value;
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		if (obj is ShapeStyle)
		{
			return Equals((ShapeStyle)obj);
		}
		return false;
	}

	public bool Equals(ShapeStyle other)
	{
		// Collection order matters here: the same vertices listed in a different order are not
		// equal.
		if (vertices.SequenceEqual(other.vertices) && fill.Equals(other.fill) && stroke == other.stroke && startCap == other.startCap && endCap == other.endCap && startArrow == other.startArrow && endArrow == other.endArrow)
		{
			return segments.SequenceEqual(other.segments);
		}
		return false;
	}

	public override int GetHashCode()
	{
		// Each step multiplies the running hash by 397 and XORs in the next field, in the same
		// field order that Equals uses.
		return ((((((HashHelper.cibh(vertices) * 397 ^ fill.GetHashCode()) * 397 ^ (byte)stroke) * 397 ^ (byte)startCap) * 397 ^ (byte)endCap) * 397 ^ (byte)startArrow) * 397 ^ (byte)endArrow) * 397 ^ HashHelper.cibh(segments);
	}
}
