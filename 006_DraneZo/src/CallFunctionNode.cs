/// <summary>
/// A named call node whose two accepted names do the same work. It builds a lookup key from two
/// context entries, fetches a literal with that key from the page context's source, and resolves
/// the literal in the execution context. Arguments are ignored, and any other name throws eyz.
/// </summary>
internal sealed class CallFunctionNode : NamedListNode { 
    private IPageContext2 pageContext;

    public CallFunctionNode(IPageContext2 page, string name, ScriptValue value) : base(value) {
        SetName(name);
        pageContext = page;
    }

    public BoundValue EvaluateFunction(ConfigContext context, BoundValue[] arguments) {
        lfs source = pageContext.__na956670246d1e3f9804218be();
        // string.Concat on objects turns a null context entry into an empty string, so a missing
        // entry still yields a key.
        LiteralNode2 result = source.cshd(string.Concat((object)context[StringTable5.Lookup(-844749392)], (object)StringTable5.Lookup(-845016053), (object)context[StringTable5.Lookup(-844764738)]));
        return result;
    }

    public override BoundValue RegisterVisitor(IExecutionContext executionContext, ConfigContext context, BoundValue[] arguments) {
        BoundValue result;
        if (GetName() == StringTable5.Lookup(-844386471)) {
            result = EvaluateFunction(context, arguments);
        }
        else {
            if (GetName() == StringTable5.Lookup(-844386454)) {
                result = EvaluateFunction(context, arguments);
            }
            else {
                throw new eyz(StringTable5.Lookup(-844384525));
            }
        }
        executionContext.Resolve(result);
        return result;
    }

    public override string ToString() {
        string format = StringTable5.Lookup(-844388269);
        string text = string.Format(format, GetName());
        return text;
    }
}
