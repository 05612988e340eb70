/*
 * Graphics object that draws a rectangle from a bound node and serializes that binding.
 * ApplyAttribute keeps only a binding linked to PclParameter.BoundingBox, and a later match
 * replaces an earlier one. Accept draws nothing until such a binding exists. Write emits the
 * binding and then byte 152, the same value GetKey returns in hex form.
 */
using System.Drawing;

sealed class BoundingBoxRenderer : GraphicsObjectBase
{
    private NodeBinding2 _node;

    public override void Accept(IGraphicsContext3 a)
    {
        if (_node != null)
        {
            // The rectangle values read from the node are clamped against the target graphics
            // before they are drawn.
            RectangleF rect = GraphicsObjectBase.ClampRectangle(GraphicsObjectBase.GetRectValues(_node), a.GetGraphics());

            ((IGraphicsCanvas)a.GetGraphics()).DrawRectangle(rect, false);
        }
    }

    public override string GetKey()
    {
        return GraphicsObjectBase.ToHexString(152);
    }

    public override void Write(CompactBinaryWriter a)
    {
        GraphicsObjectBase.WriteAttribute(_node, a);
        a.WriteByte(152);
    }

    protected internal override void ApplyAttribute(NodeBinding2 a)
    {
        if (a.GetLink() == PclParameter.BoundingBox)
        {
            _node = a;
        }
    }

    public NodeBinding2 GetBoundingBoxNode()
    {
        var result = _node;

        return result;
    }

    public void SetBoundingBoxNode(NodeBinding2 newValue)
    {
        _node = newValue;
    }
}
