/// <summary>
/// Draws a line from a start point to an end point inside a bounding rectangle that is clamped to
/// the graphics. The three values are held as bindings, which ApplyAttribute fills by matching each
/// binding's link. Serialize writes the three attributes and then the byte 159, the same number
/// GetKey formats as hex.
/// </summary>
internal sealed class ConnectorShape2 : GraphicsObjectBase {
    private NodeBinding2 boundingBox;
    private NodeBinding2 startPoint;
    private NodeBinding2 endPoint;
    public override void Accept(IGraphicsContext3 context) {
        // Drawing is skipped entirely unless all three bindings are set. The rectangle is clamped
        // against the context's graphics before it is used.
        if (boundingBox != null && startPoint != null && endPoint != null) {
            System.Drawing.RectangleF rect = GraphicsObjectBase.ClampRectangle(GraphicsObjectBase.GetRectValues(boundingBox), context.GetGraphics());
            float[] start = GraphicsObjectBase.GetPointValues(startPoint);
            float[] end = GraphicsObjectBase.GetPointValues(endPoint);
            ((IGraphicsCanvas)(object)context.GetGraphics()).DrawLine(rect, new System.Drawing.PointF(start[0], start[1]), new System.Drawing.PointF(end[0], end[1]), true);
        }
    }
    public override string GetKey() {
        return GraphicsObjectBase.ToHexString(159);
    }
    public override void Serialize(CompactBinaryWriter writer) {
        GraphicsObjectBase.WriteAttribute(boundingBox, writer);
        GraphicsObjectBase.WriteAttribute(startPoint, writer);
        GraphicsObjectBase.WriteAttribute(endPoint, writer);
        writer.WriteByte(159);
    }
    /// <summary>
    /// A binding whose link matches none of the three parameters is ignored. A later binding with
    /// the same link replaces the earlier one.
    /// </summary>
    protected internal override void ApplyAttribute(NodeBinding2 binding) {
        if (binding.GetLink() == PclParameter.BoundingBox) {
            boundingBox = binding;
            return;
        }
        if (binding.GetLink() == PclParameter.StartPoint) {
            startPoint = binding;
            return;
        }
        if (binding.GetLink() == PclParameter.EndPoint) {
            endPoint = binding;
        }
    }
    public NodeBinding2 GetBoundingBox() {
        return boundingBox;
    }
    public void SetBoundingBox(NodeBinding2 value) {
        boundingBox = value;
    }
    public NodeBinding2 GetStartPoint() {
        return startPoint;
    }
    public void SetStartPoint(NodeBinding2 value) {
        startPoint = value;
    }
    public NodeBinding2 GetEndPoint() {
        return endPoint;
    }
    public void SetEndPoint(NodeBinding2 value) {
        endPoint = value;
    }
}
