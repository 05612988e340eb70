/*
 * Represents a line shape by its start and end points, which come either from a constructor or
 * from XML attributes. Visitors dispatch to it through Accept. Cloning builds a fresh instance
 * with an empty child list, copies the children deeply or shallowly, and then copies the points
 * and the base state through CopyFrom.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
internal sealed partial class LinePath : ShapeBase
{
	internal LinePath(ShapeParent parent, List<ShapeChild> children, PointF start, PointF end)
		: base(parent, children)
	{
		startPoint = start;
		endPoint = end;
	}

	internal LinePath(ShapeParent parent, PointF start, PointF end)
		: base(parent, new List<ShapeChild>())
	{
		startPoint = start;
		endPoint = end;
	}

	internal override void Initialize(XmlElement element)
	{
		// Both points are read from the element before the base shape reads the rest of it.
		startPoint = XmlAttributeReader.ReadPoint(element, ResourceStrings.GetString(1536993376), true);
		endPoint = XmlAttributeReader.ReadPoint(element, ResourceStrings.GetString(1536993407), true);
		base.Initialize(element);
	}

	internal override void Accept(ShapeVisitor visitor)
	{
		visitor.Visit(this);
	}

	public PointF GetStartPoint()
	{
		return startPoint;
	}

	public void SetStartPoint(PointF point)
	{
		startPoint = point;
	}

	public PointF GetEndPoint()
	{
		return endPoint;
	}

	public void SetEndPoint(PointF point)
	{
		endPoint = point;
	}

	internal override void Prepare()
	{
		base.Prepare();
	}

	public LinePath Clone()
	{
		// The public clone is always deep and keeps the same owner as this line.
		return (LinePath)Clone(true, Owner);
	}

	internal override ShapeCopyable Clone(bool deep, ShapeParent parent)
	{
		CheckState();
		LinePath linePath = new LinePath(parent, new List<ShapeChild>());
		if (deep)
		{
			linePath.DeepCopyChildren(this);
		}
		else
		{
			linePath.ShallowCopyChildren(this);
		}
		linePath.CopyFrom(this);
		return linePath;
	}

	internal override void CopyFrom(ShapeCopyable source)
	{
		LinePath linePath = (LinePath)source;
		startPoint = linePath.startPoint;
		endPoint = linePath.endPoint;
		base.CopyFrom(linePath);
	}
}
