/// <summary>
/// Report element with no fields whose SetPainter and EmitBegin ignore their input; EmitEnd loads
/// bindings for this element.
/// </summary>
internal sealed class EmptyContentNode : ReportElement
{
    public override string ElementName()
    {
        return StringDecoder2.GetString(1580679239);
    }

    public override void EmitEnd()
    {
        LoadBindings(this);
    }

    public override void SetPainter(LayoutNode6 node)
    {
    }

    public override void EmitBegin(LayoutNode6 node)
    {
    }
}
