internal sealed class SampledFunction4 : GraphicsObjectBase
{
	private NodeBinding2 endPoint;
	private NodeBinding2 numberOfPoints;
	private NodeBinding2 pointType;
	
	public override void Accept(IGraphicsContext3 context)
	{
		float[] array = null;
		if (numberOfPoints != null && pointType != null && GetBytes() != null)
		{
			int count = GraphicsObjectBase.GetIntScalar(numberOfPoints);
			int format = GraphicsObjectBase.GetIntScalar(pointType);
			// Sample bytes are read only when there are two or four bytes per point; a zero point
			// count is skipped.
			if (count != 0 && (GetBytes().Length / count == 2 || GetBytes().Length / count == 4))
			{
				// Two values per point are read, for example 5 points gives 10 floats.
				array = GraphDecoder.ReadFloatArray(GetBytes(), count * 2, (SampleFormat)format);
			}
		}
		else if (endPoint != null)
		{
			array = GraphicsObjectBase.GetPointValues(endPoint);
		}
		if (array != null)
		{
			((IGraphicsCanvas) context.GetCurrentPainter()).DrawHintingLines(array, false);
		}
	}

	public override string GetKey()
	{
		return GraphicsObjectBase.ToHexString(155);
	}

	public override void WriteTo(CompactBinaryWriter writer)
	{
		GraphicsObjectBase.WriteAttribute(endPoint, writer);
		GraphicsObjectBase.WriteAttribute(numberOfPoints, writer);
		GraphicsObjectBase.WriteAttribute(pointType, writer);
		// Attributes are written before the operator byte and the sample bytes after it; readers
		// rely on this order.
		writer.WriteByte(155);
		if (GetBytes() != null)
		{
			GraphicsObjectBase.WriteByteArray(GetBytes(), writer);
		}
	}

	protected internal override void ApplyAttribute(NodeBinding2 attribute)
	{
		if (attribute.GetLink() == PclParameter.EndPoint)
		{
			endPoint = attribute;
		}
		else if (attribute.GetLink() == PclParameter.NumberOfPoints)
		{
			numberOfPoints = attribute;
		}
		else if (attribute.GetLink() == PclParameter.PointType)
		{
			pointType = attribute;
		}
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
