/// <summary>
/// Loads one ArcTo row. OnProcess copies the IX and Del attributes from the source into the ArcTo
/// object. OnEnd walks the child elements and sends each of three recognised names to AppendArcX,
/// AppendArcY or AppendArcA, which pass the X, Y or A cell to ApplyValue.
/// </summary>
internal sealed class ArcToElement : ProcessingHandler
{
    private Aspose.Diagram.ArcTo arcTo;
    public ArcToElement(Aspose.Diagram.ArcTo arc, DisposableBase owner) : base(arc.GetOwnerDocument(), owner)
    {
        arcTo = arc;
    }
    protected override void OnEnd()
    {
        // The name is cleared before the loop, and ReadElement fills it for each child until it
        // returns false. Children whose names match none of the three keys are passed over.
        TokenReader token = new TokenReader();
        token.SetName(string.Empty);
        while (source.ReadElement(token, StringTable.GetString2(-231419251)))
        {
            if (token.GetName() == StringTable.GetString2(-231420291))
            {
                AppendArcX();
            }
            else if (token.GetName() == StringTable.GetString2(-231420323))
            {
                AppendArcY();
            }
            else if (token.GetName() == StringTable.GetString2(-231420797))
            {
                AppendArcA();
            }
        }
    }
    protected void DefineArcRelations()
    {
        // Registers the same three child names that OnEnd tests, each with one invoker named by a
        // string-table entry.
        GetOptions().Register(StringTable.GetString2(-231420291), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(-231420299))});
        GetOptions().Register(StringTable.GetString2(-231420323), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(-231420331))});
        GetOptions().Register(StringTable.GetString2(-231420797), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(-231420773))});
    }
    protected override void OnProcess()
    {
        arcTo.IX = GetSource().ReadAttribute(StringTable.GetString2(-231419198), arcTo.IX);
        arcTo.Del = GetSource().ReadAttribute(StringTable.GetString2(-231419205), arcTo.Del);
    }
    public void AppendArcX()
    {
        ApplyValue(arcTo.X);
    }
    public void AppendArcY()
    {
        ApplyValue(arcTo.Y);
    }
    public void AppendArcA()
    {
        ApplyValue(arcTo.A);
    }
}
