/// <summary>
/// Report element that keeps the painter it is given, passes EmitBegin on to its first child (cast
/// to FontField) and loads its own bindings on EmitEnd.
/// </summary>
internal sealed class ForwardingNode2 : ReportElement
{
    public override string ElementName()
    {
        return StringDecoder2.GetString(1580719023);
    }

    public override void EmitEnd()
    {
        LoadBindings(this);
    }

    public override void SetPainter(LayoutNode6 painter)
    {
        Painter = painter;
    }

    public override void EmitBegin(LayoutNode6 start)
    {
        var container = (FontField)this.Children[0];
        container.EmitBegin(start);
    }
}
