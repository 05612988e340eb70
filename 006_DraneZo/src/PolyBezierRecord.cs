/// <summary>
/// Draws a cubic Bezier path from its stored attributes and writes itself back out. Accept builds a
/// flat array of x,y floats for the path builder. When a point count, a point type and raw bytes
/// are all present, the coordinates come from the bytes: count times two values in the given sample
/// format. This happens only if the byte length divided by the count is 2 or 4, using integer
/// division, so 8 bytes over 4 points gives 2. Once that branch is entered, the three explicit
/// points are ignored even if it produced no array. Without it, the two control points and the end
/// point give six values. ApplyAttribute keeps each attribute by its parameter link and drops any
/// other link. Serialize writes the five attributes, then tag 147, then the bytes.
/// </summary>
internal sealed class PolyBezierRecord : GraphicsObjectBase
{
  private NodeBinding2 controlPoint1;
  private NodeBinding2 controlPoint2;
  private NodeBinding2 endPoint;
  private NodeBinding2 numberOfPoints;
  private NodeBinding2 pointType;
  public override void Accept(IGraphicsContext3 context)
  {
    float[] points = null;
    bool fromData = false;
    if (numberOfPoints != null)
    {
      if (pointType != null && GetBytes() != null)
      {
        fromData = true;
        // A count of zero is skipped below, so nothing is drawn.
        int count = GetIntScalar(numberOfPoints);
        int type = GetIntScalar(pointType);
        if (count != 0 && (GetBytes().Length / count == 2 || GetBytes().Length / count == 4))
        {
          points = GraphDecoder.ReadFloatArray(GetBytes(), count * 2, (SampleFormat)type);
        }
      }
    }

    if (!fromData && (controlPoint1 != null && controlPoint2 != null) && endPoint != null)
    {
      points = new float[6];
      float[] first = GetPointValues(controlPoint1);
      points[0] = first[0];
      points[1] = first[1];
      float[] second = GetPointValues(controlPoint2);
      points[2] = second[0];
      points[3] = second[1];
      float[] last = GetPointValues(endPoint);
      points[4] = last[0];
      points[5] = last[1];
    }

    if (points != null)
    {
      context.GetPathBuilder().AddBezierPoints(points, false);
    }
  }
  [System.Runtime.CompilerServices.SpecialName]
  public override string GetKey()
  {
    return GraphicsObjectBase.ToHexString(147);
  }
  public override void Serialize(CompactBinaryWriter writer)
  {
    GraphicsObjectBase.WriteAttribute(controlPoint1, writer);
    GraphicsObjectBase.WriteAttribute(controlPoint2, writer);
    GraphicsObjectBase.WriteAttribute(endPoint, writer);
    GraphicsObjectBase.WriteAttribute(numberOfPoints, writer);
    GraphicsObjectBase.WriteAttribute(pointType, writer);
    writer.WriteByte(147);
    if (GetBytes() != null)
    {
      GraphicsObjectBase.WriteByteArray(GetBytes(), writer);
    }
  }
  protected internal override void ApplyAttribute(NodeBinding2 attribute)
  {
    if (attribute.GetLink() == PclParameter.ControlPoint1)
    {
      controlPoint1 = attribute;
    }
    else
    {
      if (attribute.GetLink() == PclParameter.ControlPoint2)
      {
        controlPoint2 = attribute;
      }
      else
      {
        if (attribute.GetLink() == PclParameter.EndPoint)
        {
          endPoint = attribute;
        }
        else
        {
          if (attribute.GetLink() == PclParameter.NumberOfPoints)
          {
            numberOfPoints = attribute;
          }
          else
          {
            if (attribute.GetLink() == PclParameter.PointType)
            {
              pointType = attribute;
            }
          }
        }
      }
    }
  }
  public NodeBinding2 GetControlPoint1()
  {
    return this.controlPoint1;
  }
  public void SetControlPoint1(NodeBinding2 value)
  {
    controlPoint1 = value;
  }
  public NodeBinding2 GetControlPoint2()
  {
    return this.controlPoint2;
  }
  public void SetControlPoint2(NodeBinding2 value)
  {
    controlPoint2 = value;
  }
  public NodeBinding2 GetEndPoint()
  {
    return this.endPoint;
  }
  public void SetEndPoint(NodeBinding2 value)
  {
    endPoint = value;
  }
  public NodeBinding2 GetNumberOfPoints()
  {
    return this.numberOfPoints;
  }
  public void SetNumberOfPoints(NodeBinding2 value)
  {
    numberOfPoints = value;
  }
  public NodeBinding2 GetPointType()
  {
    return this.pointType;
  }
  public void SetPointType(NodeBinding2 value)
  {
    pointType = value;
  }
}
