/// <summary>
/// A script property that accepts one of two names when bound. Under either name it joins two scope
/// values, with a separator between them, into one wrapped string operand and stores it on the
/// call. Any other name raises a ScriptException.
/// </summary>
internal sealed class FormulaEvaluator : PropertySpec
{
    private IRenderContext3 renderContext;

    public FormulaEvaluator(IRenderContext3 context, string name, ScriptValue doc) : base(doc)
    {
        SetName(name);
        renderContext = context;
    }

    public Operand Evaluate(VariableScope scope, Operand[] arguments)
    {
        StringLibrary library = renderContext.GetDomImplementation();

        // If the first scope value is absent, the text is null, and concatenation treats it as
        // empty. The second value uses ?., so a missing entry also adds nothing.
        Operand h = scope[StringDecoder2.GetString(1580696750)];
        string text = ((h != null) ? h.ToString() : null);
        return library.WrapString(text + StringDecoder2.GetString(1580445852) + scope[StringDecoder2.GetString(1580488351)]?.ToString());
    }

    public override Operand Bind(CallInfo a, VariableScope scope, Operand[] s)
    {
        Operand func;
        // Both accepted names run the same Evaluate. The arguments are passed on, but Evaluate
        // does not read them.
        if (GetName() == StringDecoder2.GetString(1580888417))
        {
            func = Evaluate(scope, s);
        }
        else if (GetName() == StringDecoder2.GetString(1580888438))
        {
            func = Evaluate(scope, s);
        }
        else
        {
            throw new ScriptException(StringDecoder2.GetString(1580891791));
        }

        a.SetResult(func);
        return func;
    }

    public override string ToString()
    {
        string template = StringDecoder2.GetString(1580888175);
        string s = string.Format(template, GetName());
        return s;
    }
}
