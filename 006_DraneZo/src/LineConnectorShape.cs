#pragma warning disable  1591, 1574, 0067
using System.Drawing;

/// <summary>
/// Shape that fills its bounding box with a gradient running from a start point to an end point.
/// </summary>
internal sealed class LineConnectorShape : GraphicsObjectBase
{
    private NodeBinding2 boundingBox;

    private NodeBinding2 startPoint;

    private NodeBinding2 endPoint;

    /// <summary>
    /// Fills the bounding box with a gradient when all attributes are set.
    /// </summary>
    /// <param name="context">The graphics context.</param>
    public override void Accept(IGraphicsContext3 context)
    {
        // Nothing is drawn until all three attributes are set; they can arrive one at a time
        // through ApplyAttribute.
        if (this.boundingBox != null && this.startPoint != null && this.endPoint != null)
        {
            // The rectangle is clamped to the canvas before filling, so the gradient never runs
            // past the canvas edges.
            RectangleF bounds = GraphicsObjectBase.ClampRectangle(GraphicsObjectBase.GetRectValues(this.boundingBox), context.GetCanvas());
            float[] start = GraphicsObjectBase.GetPointValues(this.startPoint);
            float[] end = GraphicsObjectBase.GetPointValues(this.endPoint);
            IGraphicsCanvas canvas = (IGraphicsCanvas)context.GetCanvas();
            canvas.FillGradientRect(bounds, new PointF(start[0], start[1]), new PointF(end[0], end[1]), true);
        }
    }

    /// <summary>
    /// Gets the key of the shape.
    /// </summary>
    /// <returns>The key of the shape.</returns>
    public override string GetKey()
    {
        // The key comes from the same code 151 that WriteTo writes after the attributes.
        return GraphicsObjectBase.ToHexString(151);
    }

    /// <summary>
    /// Writes the attributes of the shape followed by its type code.
    /// </summary>
    /// <param name="writer">The writer.</param>
    public override void WriteTo(CompactBinaryWriter writer)
    {
        // The attributes are written in a fixed order, bounding box, start point and end point,
        // with the type code written after them.
        GraphicsObjectBase.WriteAttribute(boundingBox, writer);
        GraphicsObjectBase.WriteAttribute(startPoint, writer);
        GraphicsObjectBase.WriteAttribute(endPoint, writer);
        writer.WriteByte(151);
    }

    /// <summary>
    /// Stores the attribute according to the parameter it belongs to.
    /// </summary>
    /// <param name="attribute">The attribute.</param>
    protected internal override void ApplyAttribute(NodeBinding2 attribute)
    {
        // An attribute for any other parameter is ignored; a repeated parameter replaces the
        // earlier value.
        if (attribute.GetLink() == PclParameter.BoundingBox)
        {
            boundingBox = attribute;
        }
        else if (attribute.GetLink() == PclParameter.StartPoint)
        {
            startPoint = attribute;
        }
        else if (attribute.GetLink() == PclParameter.EndPoint)
        {
            endPoint = attribute;
        }
    }

    /// <summary>
    /// Gets the bounding box.
    /// </summary>
    public NodeBinding2 GetBoundingBox()
    {
        return this.boundingBox;
    }

    /// <summary>
    /// Sets the bounding box.
    /// </summary>
    public void SetBoundingBox(NodeBinding2 value)
    {
        this.boundingBox = value;
    }

    /// <summary>
    /// Gets the start point.
    /// </summary>
    public NodeBinding2 GetStartPoint()
    {
        return this.startPoint;
    }

    /// <summary>
    /// Sets the start point.
    /// </summary>
    public void SetStartPoint(NodeBinding2 value)
    {
        this.startPoint = value;
    }

    /// <summary>
    /// Gets the end point.
    /// </summary>
    public NodeBinding2 GetEndPoint()
    {
        return this.endPoint;
    }

    /// <summary>
    /// Sets the end point.
    /// </summary>
    public void SetEndPoint(NodeBinding2 value)
    {
        this.endPoint = value;
    }
}
