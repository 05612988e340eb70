/*
 * Report element whose begin and content steps do nothing; at the end it loads bindings with
 * itself as the target.
 */
#nullable disable

internal sealed class ExampleActivity : ReportElement
{
    public override string ElementName()
    {
        return StringDecoder2.GetString(1580655864);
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
