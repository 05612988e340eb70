/*
 * Stores the four attributes of a drawable element and draws them. ApplyAttribute and the setters
 * fill the same four fields, so whichever runs last wins. Accept turns the fields into a clamped
 * rectangle, two points and a direction flag for the canvas. SaveState writes them back, followed
 * by the element's code byte.
 */
using System.Drawing;

internal sealed class ArcElement : GraphicsObjectBase
{
    private NodeBinding2 boundingBox;

    private NodeBinding2 startPoint;

    private NodeBinding2 endPoint;

    private NodeBinding2 arcDirection;

    public override void Accept(IGraphicsContext3 canvas)
    {
        // Nothing is drawn unless the bounding box and both points are present; the direction is
        // optional.
        if (boundingBox != null && startPoint != null && endPoint != null)
        {
            // The rectangle is clamped to the canvas first, so a box reaching past the canvas edge
            // is cut back to it.
            RectangleF rectangle = GraphicsObjectBase.ClampRectangle(GraphicsObjectBase.GetRectValues(boundingBox), canvas.GetCanvas());
            float[] meshStart = GraphicsObjectBase.GetPointValues(startPoint);
            float[] meshEnd = GraphicsObjectBase.GetPointValues(endPoint);
            // The flag stays false unless a direction is present with integer value 0, so a
            // missing direction and any nonzero value both give false.
            bool clockWise = false;
            if (arcDirection != null)
            {
                if (GraphicsObjectBase.GetIntScalar(arcDirection) == 0)
                {
                    clockWise = true;
                }
            }

            ((IGraphicsCanvas)canvas.GetCanvas()).DrawGradientRect(rectangle, new PointF(meshStart[0], meshStart[1]),
                new PointF(meshEnd[0], meshEnd[1]), clockWise);
        }
    }

    public override string GetKey()
    {
        // The key is the hex form of 145, the same code SaveState writes as its last byte.
        return GraphicsObjectBase.ToHexString(145);
    }

    public override void SaveState(CompactBinaryWriter writer)
    {
        // Attributes go out in the fixed order box, start, end, direction, and then the code byte.
        GraphicsObjectBase.WriteAttribute(boundingBox, writer);
        GraphicsObjectBase.WriteAttribute(startPoint, writer);
        GraphicsObjectBase.WriteAttribute(endPoint, writer);
        GraphicsObjectBase.WriteAttribute(arcDirection, writer);
        writer.WriteByte(145);
    }

    protected internal override void ApplyAttribute(NodeBinding2 data)
    {
        // Each binding is routed by its link. A link matching none of the four is ignored, and a
        // later binding with the same link replaces the earlier one.
        if (data.GetLink() == PclParameter.BoundingBox)
        {
            boundingBox = data;
        }
        else if (data.GetLink() == PclParameter.StartPoint)
        {
            startPoint = data;
        }
        else if (data.GetLink() == PclParameter.EndPoint)
        {
            endPoint = data;
        }
        else if (data.GetLink() == PclParameter.ArcDirection)
        {
            arcDirection = data;
        }
    }

    public NodeBinding2 GetBoundingBox()
    {
        NodeBinding2 boundBox = boundingBox;
        return boundBox;
    }

    public void SetBoundingBox(NodeBinding2 boundBox)
    {
        boundingBox = boundBox;
    }

    public NodeBinding2 GetStartPoint()
    {
        NodeBinding2 start = startPoint;
        return start;
    }

    public void SetStartPoint(NodeBinding2 start)
    {
        startPoint = start;
    }

    public NodeBinding2 GetEndPoint()
    {
        NodeBinding2 end = endPoint;
        return end;
    }

    public void SetEndPoint(NodeBinding2 end)
    {
        endPoint = end;
    }

    public NodeBinding2 GetArcDirection()
    {
        NodeBinding2 direction = arcDirection;
        return direction;
    }

    public void SetArcDirection(NodeBinding2 direction)
    {
        arcDirection = direction;
    }
}
