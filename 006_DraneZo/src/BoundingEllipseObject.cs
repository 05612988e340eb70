/*
 * Draws an ellipse inside a bounding box and serializes itself as its two attributes followed by
 * the operator byte 163. ApplyAttribute stores each incoming node in a field chosen by its link.
 * Accept draws only after both fields are set, and it adjusts the box against the graphics state
 * before drawing.
 */
using System.Drawing;

internal sealed class BoundingEllipseObject : GraphicsObjectBase
{
    private NodeBinding2 boundingBoxAttribute;
    private NodeBinding2 ellipseDimensionAttribute;

    public override void Accept(IGraphicsContext3 context)
    {
        // If either attribute was never applied, nothing is drawn and no error is raised.
        if (boundingBoxAttribute != null && ellipseDimensionAttribute != null)
        {
            RectangleF bounds = ClampRectangle(GetRectValues(boundingBoxAttribute), context.GetGraphicsState());
            // The two values become the ellipse dimensions, and GetPointValues throws if the node
            // is neither a Point2Node nor a SliceNode.
            float[] dimensions = GetPointValues(ellipseDimensionAttribute);
            ((IGraphicsCanvas)context.GetGraphicsState()).DrawEllipse(bounds, dimensions[0], dimensions[1], true);
        }
    }

    public override string GetKey()
    {
        // Convert writes lowercase hex, so the key is "a3", the same value as the byte Write ends
        // with.
        return ToHexString(163);
    }

    public override void Write(CompactBinaryWriter writer)
    {
        // A null attribute writes nothing, and the operator byte always comes last.
        WriteAttribute(boundingBoxAttribute, writer);
        WriteAttribute(ellipseDimensionAttribute, writer);
        writer.WriteByte(163);
    }

    protected internal override void ApplyAttribute(NodeBinding2 attribute)
    {
        if (attribute.GetLink() == PclParameter.BoundingBox)
        {
            boundingBoxAttribute = attribute;
            return;
        }
        if (attribute.GetLink() == PclParameter.EllipseDimension)
        {
            ellipseDimensionAttribute = attribute;
        }
    }

    public NodeBinding2 GetBoundingBoxAttribute()
    {
        return boundingBoxAttribute;
    }

    public void SetBoundingBoxAttribute(NodeBinding2 attribute)
    {
        boundingBoxAttribute = attribute;
    }

    public NodeBinding2 GetEllipseDimensionAttribute()
    {
        return ellipseDimensionAttribute;
    }

    public void SetEllipseDimensionAttribute(NodeBinding2 attribute)
    {
        ellipseDimensionAttribute = attribute;
    }
}
