/*
 * Holds the three attributes of an arc-style path operator: bounding box, start point and end
 * point. VisitNode captures each one by attribute name as it is parsed. ApplyEntry draws through
 * the device only once all three are present. writeOpAttributes writes them in a fixed order
 * followed by opcode 151, the same code that LineOperatorName returns as hex.
 */
using System.Drawing;

internal sealed class ArcOperator : AttributeValue2
{
    private Attribute3 boundingBox;
    private Attribute3 startPoint;
    private Attribute3 endPoint;
    public override void ApplyEntry(RenderContext2 painter)
    {
        // If any of the three attributes is missing, nothing is drawn and no error is raised, so a
        // partly parsed operator is silently skipped.
        if (boundingBox != null && startPoint != null && endPoint != null)
        {
            float[] box = AttributeValue2.GetFloatQuad(boundingBox);
            // The four floats of the bounding box become a rectangle clamped against the current
            // device before it is passed to DrawPath with the two points.
            RectangleF rect = GetClampedRectangle(box, painter.getDevice());
            float[] start = AttributeValue2.GetFloatPair(startPoint);
            float[] end = AttributeValue2.GetFloatPair(endPoint);
            ((IDrawContext)painter.getDevice()).DrawPath(rect, new PointF(start[0], start[1]), new PointF(end[0], end[1]), true);
        }
    }
    public override string LineOperatorName()
    {
        return AttributeValue2.ToHexString(151);
    }
    public override void writeOpAttributes(Emitter4 dos)
    {
        // The order is box, start, then end, followed by opcode 151. An unset attribute is still
        // passed to WriteAttribute as null.
        AttributeValue2.WriteAttribute(boundingBox, dos);
        AttributeValue2.WriteAttribute(startPoint, dos);
        AttributeValue2.WriteAttribute(endPoint, dos);
        dos.writeOp(151);
    }
    protected internal override void VisitNode(Attribute3 attr)
    {
        // Names other than these three are ignored, and a later attribute with the same name
        // replaces the earlier one.
        if (attr.getName() == Aspose.Pcl.Creader.Attr.AttrName.BoundingBox)
        {
            boundingBox = attr;
        }
        else
        {
            if (attr.getName() == Aspose.Pcl.Creader.Attr.AttrName.StartPoint)
            {
                startPoint = attr;
            }
            else
            {
                if (attr.getName() == Aspose.Pcl.Creader.Attr.AttrName.EndPoint)
                {
                    endPoint = attr;
                }
            }
        }
    }
    /// <returns>Returns the boundingBox.</returns>
    public Attribute3 GetBoundingBox()
    {
        return boundingBox;
    }
    /// <param name="bb">The boundingBox to set.</param>
    public void SetBoundingBox(Attribute3 bb)
    {
        boundingBox = bb;
    }
    /// <returns>Returns the startPoint.</returns>
    public Attribute3 GetStartPoint()
    {
        return startPoint;
    }
    /// <param name="sp">The startPoint to set.</param>
    public void SetStartPoint(Attribute3 sp)
    {
        startPoint = sp;
    }
    /// <returns>Returns the endPoint.</returns>
    public Attribute3 GetEndPoint()
    {
        return endPoint;
    }
    /// <param name="ep">The endPoint to set.</param>
    public void SetEndPoint(Attribute3 ep)
    {
        endPoint = ep;
    }
}
