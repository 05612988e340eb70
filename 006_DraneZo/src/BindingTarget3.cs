/// <summary>
/// Report element that, when its end is emitted, loads its own bindings, and that keeps whatever
/// painter it is given.
/// </summary>
internal sealed class BindingTarget3 : ReportElement
{
    public override string ElementName()
    {
        return StringDecoder2.GetString(1580672034);
    }
    public override void EmitEnd()
    {
        this.LoadBindings(this);
    }
    public override void SetPainter(LayoutNode6 t)
    {
        Painter = t;
    }
}
