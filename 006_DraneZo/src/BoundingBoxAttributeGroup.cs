/// <summary>
/// Keeps one bounding-box node, which ApplyAttribute stores only when its link is
/// PclParameter.BoundingBox, replacing any earlier one. Accept does nothing while that node is
/// null. Otherwise it clamps the node's rectangle values against the object returned by the
/// context's __na319ac8a7cbbde6d27a2be11 call, casts that same object to IGraphicsCanvas and passes
/// it the clamped rectangle with false. Serialization writes the node and then 160, the value
/// GetKey formats as hex.
/// </summary>
internal sealed class BoundingBoxAttributeGroup : GraphicsObjectBase
{
    private NodeBinding2 boundingBox;

    public override void Accept(IGraphicsContext3 context)
    {
        if (boundingBox
                !=
                null)
        {
            System.Drawing.RectangleF
                    bounds = GraphicsObjectBase.ClampRectangle(GraphicsObjectBase.GetRectValues(boundingBox),
                            context.__na319ac8a7cbbde6d27a2be11());

            IGraphicsCanvas canvas = (IGraphicsCanvas) context.__na319ac8a7cbbde6d27a2be11();
            canvas.
                    __n7247cbc1e2dc3de9dafa6feb(bounds, false);
        }
    }

    [System.
            Runtime.CompilerServices.
            SpecialName]
    public override string GetKey()
    {
        return GraphicsObjectBase.ToHexString(160);
    }

    public override void __nc8fb41e595cffe61f801d7f9(
            CompactBinaryWriter writer)
    {
        GraphicsObjectBase.WriteAttribute(boundingBox, writer);
        writer.WriteByte(160);
    }

    protected internal override void ApplyAttribute(NodeBinding2 attribute)
    {
        if (attribute.
                    GetLink() ==
                PclParameter.
                        BoundingBox)
        {
            boundingBox = attribute;
        }
    }

    public NodeBinding2 GetBoundingBox()
    {
        BoundingBoxAttributeGroup group = this;
        return group.
                boundingBox;
    }

    public void SetBoundingBox(NodeBinding2 value)
    {
        boundingBox = value;
    }
}
