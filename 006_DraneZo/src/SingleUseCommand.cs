/// <summary>
/// Label command whose BuildLabel returns its label once, then null until Reset rearms it. When the
/// element's attributes hold a value under the looked-up key, the constructor takes it as the label
/// and registers the command with the element, which must then be a RuleHost. EmitEnd loads
/// bindings.
/// </summary>
internal sealed class SingleUseCommand : LabelBase
{
    // holds state of whether the label has been output
    private int emitState;

    public SingleUseCommand(ReportElement a, StringTable10 b, string c) : base(a, b, c)
    {
        if (this.Attributes[StringDecoder2.GetString(1580716958)] != null)
        {
            var aa = this.Attributes[StringDecoder2.GetString(1580716958)] as string;
            this.label = aa;
            ((RuleHost) a).Register(this);
        }

        this.emitState = 0;
    }

    public override void Reset()
    {
        emitState = 0;
    }

    public override string ElementName()
    {
        return StringDecoder2.GetString(1580717053);
    }

    public override void EmitEnd()
    {
        LoadBindings(this);
    }

    public override void SetPainter(LayoutNode6 a)
    {
        this.Painter = a;
    }

    public override string BuildLabel(bool a, bool b, bool c)
    {
        if (emitState == 0)
        {
            emitState = 1;
            return GetLabel();
        }

        return null;
    }
}
