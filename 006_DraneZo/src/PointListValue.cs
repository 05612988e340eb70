/*
 * Draws a polygon from attributes collected by VisitNode, using either packed point data or a
 * single end point. It writes the attributes back out, followed by tag 155 and the raw point
 * bytes.
 */
using Aspose.Pcl.Creader.Attr;
using DraneZo;

internal sealed class PointListValue : AttributeValue2
{
	private Attribute3 endPoint;

	private Attribute3 numberOfPoints;

	private Attribute3 pointType;

	public override void ApplyEntry(RenderContext2 context)
	{
		float[] floatData = null;
		// Packed data wins when the count, the type and the bytes are all present; the end point
		// is used only otherwise.
		if (numberOfPoints != null && pointType != null && __n5514c7aa17a58222ba8d7ef4() != null)
		{
			int num = AttributeValue2.GetIntValue(numberOfPoints);
			int num2 = AttributeValue2.GetIntValue(pointType);
			// Bytes per point, found by integer division, must be 2 or 4. Three points in 12 bytes
			// gives 4 and passes, three in 9 gives 3 and is skipped, and three in 7 gives 2 and
			// passes. A zero count is skipped before the division.
			if (num != 0 && (__n5514c7aa17a58222ba8d7ef4().Length / num == 2 || __n5514c7aa17a58222ba8d7ef4().Length / num == 4))
			{
				// Asks for num * 2 values, an x and a y for each point, read with the scalar type
				// that pointType gives.
				floatData = PathUtils.ajpe(__n5514c7aa17a58222ba8d7ef4(), num * 2, (ScalarType)num2);
			}
		}
		else if (endPoint != null)
		{
			floatData = AttributeValue2.GetFloatPair(endPoint);
		}
		// If neither source qualified, nothing is drawn.
		if (floatData != null)
		{
			((IDrawContext)context.__nb905b5d755922750d24dffae()).DrawPolygon(floatData, false);
		}
	}

	public override string GetObjectType()
	{
		return AttributeValue2.ToHexString(155);
	}

	public override void __ne615c8d6406eccdde53b4a9c(Emitter4 writer)
	{
		AttributeValue2.WriteAttribute(endPoint, writer);
		AttributeValue2.WriteAttribute(numberOfPoints, writer);
		AttributeValue2.WriteAttribute(pointType, writer);
		// The attributes are written before the tag byte and the point data after it.
		writer.godk(155);
		if (__n5514c7aa17a58222ba8d7ef4() != null)
		{
			AttributeValue2.WriteByteArray(__n5514c7aa17a58222ba8d7ef4(), writer);
		}
	}

	/// <summary>
	/// Stores the known attributes by name. Unknown names are ignored, and a repeated name replaces
	/// the earlier one.
	/// </summary>
	protected internal override void VisitNode(Attribute3 attribute)
	{
		if (attribute.gfnf() == AttrName.EndPoint)
		{
			endPoint = attribute;
		}
		else if (attribute.gfnf() == AttrName.NumberOfPoints)
		{
			numberOfPoints = attribute;
		}
		else if (attribute.gfnf() == AttrName.PointType)
		{
			pointType = attribute;
		}
	}

	public Attribute3 GetEndPoint()
	{
		return endPoint;
	}

	public void SetEndPoint(Attribute3 value)
	{
		endPoint = value;
	}

	public Attribute3 GetNumberOfPoints()
	{
		return numberOfPoints;
	}

	public void SetNumberOfPoints(Attribute3 value)
	{
		numberOfPoints = value;
	}

	public Attribute3 GetPointType()
	{
		return pointType;
	}

	public void SetPointType(Attribute3 value)
	{
		pointType = value;
	}
}
