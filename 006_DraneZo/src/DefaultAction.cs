/// <summary>
/// A report element with a decoded name whose only work is calling LoadBindings on itself at
/// EmitEnd.
/// </summary>
internal sealed class DefaultAction : ReportElement
{
    public override string ElementName() => StringDecoder2.GetString(1580636778);

    public override void EmitEnd()
    {
        LoadBindings(this);
    }

    public override void EmitContent(LayoutNode6 node)
    {
    }

    public override void EmitBegin(LayoutNode6 node)
    {
    }
}
