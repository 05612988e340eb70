/*
 * Draws a gradient-filled rectangle from three attribute bindings: a bounding box, and a start and
 * end point for the gradient. ApplyAttribute sorts each incoming binding into one of the three
 * fields by its link. Accept draws only once all three are set. WriteCompact writes the three
 * attributes and then the tag byte 150, the same number GetKey renders as hex.
 */
using System.Drawing;

internal sealed class ConnectorShape3 : GraphicsObjectBase
{
    private NodeBinding2 boundingBox;

    private NodeBinding2 startPoint;

    private NodeBinding2 endPoint;

    public override void Accept(IGraphicsContext3 a)
    {
        // If any of the three bindings is still missing, nothing is drawn.
        if (boundingBox != null && startPoint != null && endPoint != null)
        {
            // The box is clamped to the canvas before it is filled.
            RectangleF rectangleF = ClampRectangle(GetRectValues(boundingBox), a.GetCanvas());
            float[] array = GetPointValues(startPoint);
            float[] array2 = GetPointValues(endPoint);
            ((IGraphicsCanvas)a.GetCanvas()).FillGradientRect(rectangleF, new PointF(array[0], array[1]), new PointF(array2[0], array2[1]), false);
        }
    }

    public override string GetKey()
    {
        return ToHexString(150);
    }

    public override void WriteCompact(CompactBinaryWriter a)
    {
        WriteAttribute(boundingBox, a);
        WriteAttribute(startPoint, a);
        WriteAttribute(endPoint, a);
        a.WriteByte(150);
    }

    protected internal override void ApplyAttribute(NodeBinding2 a)
    {
        // A binding with any other link is ignored, and a second binding for the same link
        // replaces the first.
        if (a.GetLink() == PclParameter.BoundingBox)
        {
            boundingBox = a;
        }
        else if (a.GetLink() == PclParameter.StartPoint)
        {
            startPoint = a;
        }
        else if (a.GetLink() == PclParameter.EndPoint)
        {
            endPoint = a;
        }
    }

    public NodeBinding2 GetBoundingBox()
    {
        return boundingBox;
    }

    public void SetBoundingBox(NodeBinding2 a)
    {
        boundingBox = a;
    }

    public NodeBinding2 GetStartPoint()
    {
        return startPoint;
    }

    public void SetStartPoint(NodeBinding2 a)
    {
        startPoint = a;
    }

    public NodeBinding2 GetEndPoint()
    {
        return endPoint;
    }

    public void SetEndPoint(NodeBinding2 a)
    {
        endPoint = a;
    }
}
