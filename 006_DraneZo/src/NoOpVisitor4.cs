/// <summary>
/// Writes nothing at the start; at the end it only loads its bindings.
/// </summary>
internal sealed class NoOpVisitor4 : ReportElement
{
    public override string ElementName()
    {
        return StringDecoder2.GetString(1580693753);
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
