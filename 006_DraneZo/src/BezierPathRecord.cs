/*
 * Adds a cubic Bézier segment to the current path of a graphics context. The points come either
 * from an encoded byte list described by a count and a sample type, or from three separate point
 * attributes. ApplyAttribute fills the five attribute fields by matching each attribute's link,
 * and Accept reads them back when drawing. Write serializes them in a fixed order, then the
 * record's tag byte, then any raw byte list.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

internal sealed class BezierPathRecord : GraphicsObjectBase
{
	private NodeBinding2 controlPoint1;

	private NodeBinding2 controlPoint2;

	private NodeBinding2 endPoint;

	private NodeBinding2 numberOfPoints;

	private NodeBinding2 pointType;

	public override void Accept(IGraphicsContext3 context)
	{
		float[] points = null;
		// The encoded byte list takes priority. Once count, type and bytes are all present, the
		// three-point form is never tried, even if the size check below rejects the data and
		// nothing is drawn.
		if (numberOfPoints != null && pointType != null && GetBytes() != null)
		{
			int count = GetIntScalar(numberOfPoints);
			int type = GetIntScalar(pointType);
			// The list is decoded only when it holds 2 or 4 bytes per point, e.g. 12 bytes for 3
			// points gives 4. A count of zero is skipped.
			if (count != 0 && (GetBytes().Length / count == 2 || GetBytes().Length / count == 4))
			{
				// Each point is an x,y pair, so 3 points ask for 6 values.
				points = GraphDecoder.ReadFloatArray(GetBytes(), count * 2, (SampleFormat)type);
			}
		}
		else if (controlPoint1 != null && controlPoint2 != null && endPoint != null)
		{
			// The six values are ordered first control point, second control point, end point.
			// Only the first two entries of each point's values are used.
			points = new float[6];
			float[] first = GetPointValues(controlPoint1);
			points[0] = first[0];
			points[1] = first[1];
			float[] second = GetPointValues(controlPoint2);
			points[2] = second[0];
			points[3] = second[1];
			float[] end = GetPointValues(endPoint);
			points[4] = end[0];
			points[5] = end[1];
		}

		if (points != null)
		{
			context.GetCurrentPath().AddBezier(points, true);
		}
	}

	[SpecialName]
	public override string GetKey()
	{
		// The same 149 that Write emits as its tag byte.
		return ToHexString(149);
	}

	public override void Write(CompactBinaryWriter writer)
	{
		// Attributes are written before the tag byte, and unset ones are still passed to
		// WriteAttribute.
		WriteAttribute(controlPoint1, writer);
		WriteAttribute(controlPoint2, writer);
		WriteAttribute(endPoint, writer);
		WriteAttribute(numberOfPoints, writer);
		WriteAttribute(pointType, writer);
		writer.WriteByte(149);
		if (GetBytes() != null)
		{
			WriteByteArray(GetBytes(), writer);
		}
	}

	protected internal override void ApplyAttribute(NodeBinding2 attribute)
	{
		// An attribute whose link matches none of the five is ignored. A second attribute with the
		// same link replaces the first.
		if (attribute.GetLink() == PclParameter.ControlPoint1)
		{
			controlPoint1 = attribute;
			return;
		}

		if (attribute.GetLink() == PclParameter.ControlPoint2)
		{
			controlPoint2 = attribute;
			return;
		}

		if (attribute.GetLink() == PclParameter.EndPoint)
		{
			endPoint = attribute;
			return;
		}

		if (attribute.GetLink() == PclParameter.NumberOfPoints)
		{
			numberOfPoints = attribute;
			return;
		}

		if (attribute.GetLink() == PclParameter.PointType)
		{
			pointType = attribute;
		}
	}

	public NodeBinding2 GetControlPoint1()
	{
		return controlPoint1;
	}

	public void SetControlPoint1(NodeBinding2 value)
	{
		controlPoint1 = value;
	}

	public NodeBinding2 GetControlPoint2()
	{
		return controlPoint2;
	}

	public void SetControlPoint2(NodeBinding2 value)
	{
		controlPoint2 = value;
	}

	public NodeBinding2 GetEndPoint()
	{
		return endPoint;
	}

	public void SetEndPoint(NodeBinding2 value)
	{
		endPoint = value;
	}

	public NodeBinding2 GetNumberOfPoints()
	{
		return numberOfPoints;
	}

	public void SetNumberOfPoints(NodeBinding2 value)
	{
		numberOfPoints = value;
	}

	public NodeBinding2 GetPointType()
	{
		return pointType;
	}

	public void SetPointType(NodeBinding2 value)
	{
		pointType = value;
	}
}
