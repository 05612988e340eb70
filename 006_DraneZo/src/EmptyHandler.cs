/// <summary>
/// Report element whose begin and node callbacks do nothing; ending it only loads bindings for
/// itself.
/// </summary>
internal sealed class EmptyHandler : ReportElement
{
    public override string ElementName()
    {
        return StringDecoder2.GetString(1580679606);
    }

    public override void EmitEnd()
    {
        LoadBindings(this);
    }

    public override void __n50b323796cabb963a867b9cc(LayoutNode6 node)
    {
    }

    public override void EmitBegin(LayoutNode6 node)
    {
    }
}
