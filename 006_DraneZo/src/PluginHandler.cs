/// <summary>
/// Report element whose Initialize loads its bindings through LoadBindings(this), whose begin and
/// end emit hooks produce no output, and whose element name comes from StringDecoder2.
/// </summary>
internal sealed class PluginHandler : ReportElement
{
    public override string ElementName()
    {
        return StringDecoder2.GetString(1580655766);
    }

    public override void Initialize()
    {
        LoadBindings(this);
    }

    public override void EmitEnd(LayoutNode6 node)
    {
    }

    public override void EmitBegin(LayoutNode6 node)
    {
    }
}
