/// <summary>
/// Report element whose end step calls LoadBindings on itself; its begin and body steps do nothing,
/// and its name is a decoded string.
/// </summary>
internal sealed class DefaultTask2 : ReportElement
{
    public override string ElementName()
    {
        return StringDecoder2.GetString(1580671607);
    }

    public override void EmitEnd()
    {
        LoadBindings(this);
    }

    public override void EmitBody(LayoutNode6 a)
    {
    }

    public override void EmitBegin(LayoutNode6 a)
    {
    }
}
