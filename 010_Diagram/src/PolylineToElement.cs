/// <summary>
/// Maps one PolylineTo row to and from markup. ReadAttributes and WriteAttributes handle IX and
/// Del, and ReadChildren and WriteChildren handle the X, Y and A values in that order.
/// RegisterHandlers ties the same three child names to named methods.
/// </summary>
internal sealed class PolylineToElement : ElementBase
{
    private Aspose.Diagram.PolylineTo polylineTo;
    public PolylineToElement(Aspose.Diagram.PolylineTo polyline, DisposableBase2 owner) : base(polyline.GetOwnerDocument(), owner)
    {
        polylineTo = polyline;
    }
    protected override void RegisterHandlers()
    {
        // Each child name gets two invokers named by string-table entries. The names are the same
        // keys that ReadChildren and WriteChildren use.
        GetHandlerRegistry().Register(StringTable.GetString2(-231420291), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(-231420299)), new MethodInvoker(this, StringTable.GetString2(-231420343))});
        GetHandlerRegistry().Register(StringTable.GetString2(-231420323), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(-231420331)), new MethodInvoker(this, StringTable.GetString2(-231420375))});
        GetHandlerRegistry().Register(StringTable.GetString2(-231420797), new MethodInvoker[]{new MethodInvoker(this, StringTable.GetString2(-231420773)), new MethodInvoker(this, StringTable.GetString2(-231421073))});
    }
    protected override void ReadChildren()
    {
        TokenReader token = new TokenReader();
        // Loops until ReadElement returns false for the string-table name passed with it. Children
        // with other names are passed over.
        while (GetReader().ReadElement(token, StringTable.GetString2(-231466332)))
        {
            string name = token.GetName();
            if (name == StringTable.GetString2(-231420291))
            {
                AppendX();
            }
            else if (name == StringTable.GetString2(-231420323))
            {
                AppendY();
            }
            else if (name == StringTable.GetString2(-231420797))
            {
                AppendA();
            }
        }
    }
    protected override void WriteChildren()
    {
        // The element names written here are the same keys ReadChildren tests, so this class can
        // read back what it writes.
        AppendNamedX(StringTable.GetString2(-231420291));
        AppendNamedY(StringTable.GetString2(-231420323));
        AppendNamedA(StringTable.GetString2(-231420797));
    }
    protected override void ReadAttributes()
    {
        // Each attribute is read into the same property whose current value is passed in.
        // WriteAttributes uses the same two names.
        polylineTo.IX = GetReader().ReadAttribute(StringTable.GetString2(-231419198), polylineTo.IX);
        polylineTo.Del = GetReader().ReadAttribute(StringTable.GetString2(-231419205), polylineTo.Del);
    }
    protected override void WriteAttributes()
    {
        GetWriter().WriteAttribute(StringTable.GetString2(-231419198), polylineTo.IX);
        GetWriter().WriteAttribute(StringTable.GetString2(-231419205), polylineTo.Del);
    }
    public void AppendX()
    {
        this.AppendValue(polylineTo.X);
    }
    public void AppendY()
    {
        this.AppendValue(polylineTo.Y);
    }
    public void AppendA()
    {
        this.AppendValue(polylineTo.A);
    }
    public void AppendNamedX(string name)
    {
        this.AppendValue(name, polylineTo.X);
    }
    public void AppendNamedY(string name)
    {
        this.AppendValue(name, polylineTo.Y);
    }
    public void AppendNamedA(string name)
    {
        this.AppendValue(name, polylineTo.A);
    }
}
