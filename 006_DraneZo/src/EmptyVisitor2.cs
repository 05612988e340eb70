/// <summary>
/// Report element whose begin and child hooks do nothing; ending it passes itself to LoadBindings.
/// </summary>
internal sealed class EmptyVisitor2 : ReportElement
{
    public override string ElementName()
    {
        return StringDecoder2.GetString(1580679896);
    }

    public override void EmitEnd()
    {
        LoadBindings(this);
    }

    public override void EmitChild(LayoutNode6 e)
    {
    }

    public override void EmitBegin(LayoutNode6 e)
    {
    }
}
