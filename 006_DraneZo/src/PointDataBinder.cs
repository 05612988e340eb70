/*
 * Graphics object for point data, bound from three attributes (end point, number of points and
 * point type) that ApplyAttribute routes by PclParameter. Accept decodes a float array from the
 * raw bytes when a count, a type and bytes are all present, or from the end point binding
 * otherwise, and passes the array to the context's canvas. The writer method emits the three
 * attributes, then the code 157 that GetKey formats as hex, then the raw bytes when present.
 */
using System.Text;

internal sealed class PointDataBinder : GraphicsObjectBase
{
    private NodeBinding2 endPoint;

    private NodeBinding2 numberOfPoints;

    private NodeBinding2 pointType;

    public override void Accept(IGraphicsContext3 context)
    {
        float[] values = default;
        if (numberOfPoints != null
            && pointType != null
            && GetBytes() != null)
        {
            int pointCount = GraphicsObjectBase.GetIntScalar(numberOfPoints);
            int format = GraphicsObjectBase.GetIntScalar(pointType);
            // Raw bytes are used only when they work out to exactly 2 or 4 bytes per point under
            // integer division. For example, 40 bytes with 10 points gives 4 and decodes 20
            // floats, two per point, while 30 bytes gives 3 and leaves values null. A point count
            // of zero throws DivideByZeroException here.
            if (GetBytes().Length / pointCount
                    == 2
                || GetBytes().Length / pointCount == 4)
            {
                values = GraphDecoder.ReadFloatArray(
                    GetBytes(), pointCount * 2,
                    (SampleFormat)format);
            }
        }
        else
        {
            // The end point fallback is used only when one of the three raw inputs is missing; a
            // failed size check does not fall back to it.
            if (endPoint != null)
            {
                values = GraphicsObjectBase.GetPointValues(endPoint);
            }
        }

        // If nothing was decoded, nothing is drawn.
        if (values != null)
        {
            ((IGraphicsCanvas)context.__na319ac8a7cbbde6d27a2be11())
                .__ne3697d08532957d4faeff8f1(values, true);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
        return GraphicsObjectBase.ToHexString(157);
    }

    public override void __nc8fb41e595cffe61f801d7f9(CompactBinaryWriter writer)
    {
        GraphicsObjectBase.WriteAttribute(this.endPoint, writer);
        GraphicsObjectBase.WriteAttribute(this.numberOfPoints, writer);
        GraphicsObjectBase.WriteAttribute(this.pointType, writer);
        // The code sits between the attributes and the payload, so a reader must consume them in
        // this order; the payload is left out entirely when the bytes are null.
        writer.WriteByte(157);
        if (this.GetBytes() != null)
        {
            GraphicsObjectBase.WriteByteArray(this.GetBytes(), writer);
        }
    }

    protected internal override void ApplyAttribute(
        NodeBinding2 binding)
    {
        // A binding whose link matches none of the three parameters is ignored, and a repeated
        // link overwrites the earlier binding.
        if (binding.GetLink() == PclParameter.EndPoint)
        {
            endPoint = binding;
        }
        else
        {
            if (binding.GetLink() == PclParameter.NumberOfPoints)
            {
                numberOfPoints = binding;
            }
            else
            {
                if (binding.GetLink() == PclParameter.PointType)
                {
                    pointType = binding;
                }
            }
        }
    }

    public NodeBinding2 GetEndPoint()
    {
        PointDataBinder self = this;
        NodeBinding2 result = self.endPoint;
        return result;
    }

    public void SetEndPoint(NodeBinding2 value)
    {
        endPoint = value;
    }

    public NodeBinding2 GetNumberOfPoints()
    {
        PointDataBinder self = this;
        NodeBinding2 result = self.numberOfPoints;
        return result;
    }

    public void SetNumberOfPoints(NodeBinding2 value)
    {
        numberOfPoints = value;
    }

    public NodeBinding2 GetPointType()
    {
        PointDataBinder self = this;
        NodeBinding2 result = self.pointType;
        return result;
    }

    public void SetPointType(NodeBinding2 value)
    {
        pointType = value;
    }
}
