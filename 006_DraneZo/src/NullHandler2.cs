/// <summary>
/// GroupLayout with a fixed decoded element name; EmitEnd passes itself to LoadBindings, and
/// SetPainter just stores the node.
/// </summary>
internal sealed class NullHandler2 : GroupLayout
{
    public override string ElementName()
    {
        return StringDecoder2.GetString(1580663169);
    }
    public override void EmitEnd()
    {
        LoadBindings(this);
    }
    public override void SetPainter(LayoutNode6 node)
    {
        Painter = node;
    }
}
