/// <summary>
/// Event that marks the start of a mapping, adding an implicit flag and a break style to the values
/// kept by its base class. It reports the MappingStart kind and a fixed priority of 1, and
/// CanHandle is true only when the mapping is not implicit. ToString fills a decoded format string
/// with the owner, the source, the implicit flag and the style. Accepting a visitor calls the
/// visitor's handler with this instance.
/// </summary>
internal sealed class MappingStartEvent : ContextualHandler2
{
    private bool isImplicit;
    private BreakMode style;

    public MappingStartEvent(AnchorValue a, PathPattern b, bool c, BreakMode d, LayerGrid e, LayerGrid f) : base(a, b, e, f)
    {
        SetImplicit(c);
        SetStyle(d);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int GetPriority()
    {
        return 1;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override EventKind Build()
    {
        return EventKind.MappingStart;
    }

    internal bool IsImplicit()
    {
        MappingStartEvent t = this;
        return t.isImplicit;
    }

    private void SetImplicit(bool a)
    {
        isImplicit = a;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool CanHandle()
    {
        return !IsImplicit();
    }

    internal BreakMode GetStyle()
    {
        MappingStartEvent t = this;
        return t.style;
    }

    private void SetStyle(BreakMode a)
    {
        style = a;
    }

    public override string ToString()
    {
        string result = StringDecoder2.GetString(1579474871);
        object[] args = new object[4];
        args[0] = GetOwner();
        args[1] = GetSource();
        args[2] = IsImplicit();
        args[3] = GetStyle();
        string text = string.Format(result, args);
        return text;
    }

    public override void __n8434553e4cedd6c23429b2a2(IAcceptor a)
    {
        IAcceptor visitor = a;
        MappingStartEvent instance = this;
        visitor.__n56c561691aeb901fd37c99a2(instance);
    }
}
