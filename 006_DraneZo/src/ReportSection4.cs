/// <summary>
/// A report element named by a decoded string; it emits nothing at begin or for content, and at end
/// it calls LoadBindings on itself.
/// </summary>
internal sealed class ReportSection4 : ReportElement
{
    public override string ElementName()
    {
        return StringDecoder2.GetString(1580656221);
    }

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
