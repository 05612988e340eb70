/*
 * Holds one elliptical arc segment of a path: its end point, radii, rotation angle, large-arc flag
 * and sweep direction, and writes them out as path data. The constructor and setters fill five
 * fields that AppendPathData reads. CopyFrom copies the same five fields and then passes the
 * remaining state to the base class. AppendPathData takes the running last point by reference and
 * moves it to this arc's end, so segments must be written in path order.
 */
using System.Drawing;
using Aspose.Page.XPS.XpsModel;

internal sealed partial class ArcSegment : ChildNode
{
	internal ArcSegment(ParameterBox parameters, PointF origin, SizeF size, float rotationAngle, bool isLargeArc, XpsSweepDirection sweepDirection, bool isStroked = true)
		: base(parameters, isStroked)
	{
		this.origin = origin;
		this.size = size;
		this.rotationAngle = rotationAngle;
		this.isLargeArc = isLargeArc;
		this.sweepDirection = sweepDirection;
	}

	internal sealed override void Accept(IGeometryVisitor visitor)
	{
		visitor.VisitArcSegment(this);
	}

	public PointF GetOrigin()
	{
		return origin;
	}

	public void SetOrigin(PointF value)
	{
		origin = value;
	}

	public SizeF GetSize()
	{
		return size;
	}

	public void SetSize(SizeF value)
	{
		size = value;
	}

	public float GetRotationAngle()
	{
		return rotationAngle;
	}

	public void SetRotationAngle(float value)
	{
		rotationAngle = value;
	}

	public bool GetIsLargeArc()
	{
		return isLargeArc;
	}

	public void SetIsLargeArc(bool value)
	{
		isLargeArc = value;
	}

	public XpsSweepDirection GetSweepDirection()
	{
		return sweepDirection;
	}

	public void SetSweepDirection(XpsSweepDirection value)
	{
		sweepDirection = value;
	}

	/// <summary>
	/// The result is 14 pieces: the prefix, width and height, the angle, the two flags, then the
	/// end point, with separators from the string table between them. Both flags are chosen from
	/// the same pair of entries, so true and Clockwise give the same output. In a relative segment
	/// the end point is written as an offset: with origin (30,40) and lastPoint (10,15), this
	/// writes 20 and 25. Otherwise it writes the absolute 30 and 40.
	/// </summary>
	internal sealed override string AppendPathData(string prefix, ref PointF lastPoint)
	{
		string[] parts = new string[14];
		parts[0] = prefix;
		parts[1] = NumberFormatter.Format(GetSize().Width);
		parts[2] = StringTable.Get(408898061);
		parts[3] = NumberFormatter.Format(GetSize().Height);
		parts[4] = StringTable.Get(408900662);
		parts[5] = NumberFormatter.Format(GetRotationAngle());
		parts[6] = StringTable.Get(408900662);
		parts[7] = (GetIsLargeArc() ? StringTable.Get(408880126) : StringTable.Get(408909113));
		parts[8] = StringTable.Get(408900662);
		parts[9] = ((GetSweepDirection() == XpsSweepDirection.Clockwise) ? StringTable.Get(408880126) : StringTable.Get(408909113));
		parts[10] = StringTable.Get(408900662);
		float x = GetOrigin().X;
		parts[11] = NumberFormatter.Format(x - (IsRelative() ? lastPoint.X : 0f));
		parts[12] = StringTable.Get(408898061);
		float y = GetOrigin().Y;
		parts[13] = NumberFormatter.Format(y - (IsRelative() ? lastPoint.Y : 0f));
		string result = string.Concat(parts);
		// lastPoint gets the absolute origin, not the offset just written, so the next relative
		// segment measures from the true end point.
		lastPoint = GetOrigin();
		return result;
	}

	public ArcSegment CloneTyped()
	{
		return (ArcSegment)CreateCopy(true, Parameters);
	}

	internal sealed override ICopyable Clone(bool deep, ParameterBox parameters)
	{
		EnsureLoaded();
		ArcSegment arc = new ArcSegment(parameters);
		arc.CopyFrom(this);
		return arc;
	}

	internal sealed override void CopyFrom(ICopyable source)
	{
		ArcSegment other = (ArcSegment)source;
		origin = other.origin;
		size = other.size;
		rotationAngle = other.rotationAngle;
		isLargeArc = other.isLargeArc;
		sweepDirection = other.sweepDirection;
		// The base state is copied after the arc's own five fields.
		base.CopyFrom(other);
	}
}
