/// <summary>
/// Report element with no output for begin or the other node hook; only the end step does work,
/// loading bindings for itself.
/// </summary>
internal sealed class NullOperation : ReportElement
{
    public override string ElementName()
    {
        return StringDecoder2.GetString(1580717654);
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
