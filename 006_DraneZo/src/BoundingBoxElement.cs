using System.Drawing;

internal sealed class BoundingBoxElement : GraphicsObjectBase
{
    private NodeBinding2 boundingBox;

    /// <summary>
    /// Draws only when a bounding box attribute was applied; the rectangle is clamped before being
    /// passed on.
    /// </summary>
    public override void Accept(IGraphicsContext3 context)
    {
        if (boundingBox != null)
        {
            System.Drawing.RectangleF rect = GraphicsObjectBase.ClampRectangle(GraphicsObjectBase.GetRectValues(boundingBox), context.__na319ac8a7cbbde6d27a2be11());
            ((IGraphicsCanvas)context.__na319ac8a7cbbde6d27a2be11()).__n7247cbc1e2dc3de9dafa6feb(rect, true);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
        return GraphicsObjectBase.ToHexString(161);
    }

    /// <summary>
    /// The attribute is written before the element's own byte 161, the same value GetKey renders as
    /// hex.
    /// </summary>
    public override void __nc8fb41e595cffe61f801d7f9(CompactBinaryWriter writer)
    {
        GraphicsObjectBase.WriteAttribute(boundingBox, writer);
        writer.WriteByte(161);
    }

    /// <summary>
    /// Only the bounding box parameter is kept; any other binding is ignored.
    /// </summary>
    protected internal override void ApplyAttribute(NodeBinding2 binding)
    {
        if (binding.GetLink() == PclParameter.BoundingBox)
        {
            boundingBox = binding;
        }
    }

    public NodeBinding2 GetBoundingBox()
    {
        return boundingBox;
    }

    public void SetBoundingBox(NodeBinding2 binding)
    {
        boundingBox = binding;
    }
}
