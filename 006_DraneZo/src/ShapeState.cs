/// <summary>
/// A report element, named by a decoded string, that holds size, anchor, rank and order values.
/// Ending emission loads its bindings, SetPainter stores the node, and beginning emission does
/// nothing.
/// </summary>
internal sealed class ShapeState : ReportElement
{
    public float Width;
    public float Height3;
    public float Depth3;
    public ReadFlags Anchor;
    public int Rank;
    public int Order;

    public override string ElementName()
    {
        return StringDecoder2.GetString(1580695505);
    }

    public override void EmitEnd()
    {
        LoadBindings(this);
    }

    public override void SetPainter(LayoutNode6 node)
    {
        Painter = node;
    }

    public override void EmitBegin(LayoutNode6 node)
    {
    }
}
