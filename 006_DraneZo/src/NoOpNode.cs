/// <summary>
/// Report element named EPS whose layout hooks do nothing; EmitEnd only passes itself to
/// LoadBindings.
/// </summary>
internal sealed class NoOpNode : ReportElement
{
    public override string ElementName()
    {
        return "EPS";
    }

    public override void EmitEnd()
    {
        LoadBindings(this);
    }

    public override void __n50b323796cabb963a867b9cc(LayoutNode6 layout)
    {
    }

    public override void EmitBegin(LayoutNode6 layout)
    {
    }
}
