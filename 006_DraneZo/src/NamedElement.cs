/// <summary>
/// A node that reads a required name from the string table during Initialize and reports a missing
/// attribute when the name is null or empty. On Execute it registers itself with the expression it
/// took from the node passed to its constructor.
/// </summary>
internal sealed class NamedElement : Node10 {
    private string name;
    private Expression2 expression;

    public NamedElement(Node10 param0) : base(param0)
    {
        expression = param0.GetExpression();
    }

    public override void Initialize(string param0, IViewportInfo param1, IStringTable param2, ParseContext param3)
    {
        // The lookup uses the same key as the missing-attribute report, so the reported attribute
        // is the one that failed.
        this.name = param2.GetTranslation(StringDecoder2.GetString(1580671536));
        bool flag = this.name == null || this.name.Length == 0;
        if (flag)
        {
            this.ReportMissingAttribute(StringDecoder2.GetString(1580671536));
        }
    }

    internal override void Execute()
    {
        this.expression.Register(this);
    }

    internal override void Report(IViewportInfo param0, string param1, string param2)
    {
        this.ReportMessage(param0, param1, param2);
    }

    public string GetName()
    {
        return this.name;
    }

    public override string GetKeyword()
    {
        return StringDecoder2.GetString(1579568477);
    }

    public override string GetTag()
    {
        return StringDecoder2.GetString(1579517029);
    }

    public override string GetGroupName()
    {
        return StringDecoder2.GetString(1579542512);
    }
}
