/// <summary>
/// Evaluates an inner expression and insists that the result resolves to a symbol in the current
/// document, raising a not-allowed error otherwise. The inner expression comes from the wrapper's
/// inner node. When that node is an identifier, its name is kept for the error message. Both
/// resolve entry points run the same check and return only the value.
/// </summary>
internal sealed class NamedReference7 : ExpressionBase
{
    internal readonly ExpressionBase InnerReference;
    private readonly string _name;

    public NamedReference7(SpreadWrapper wrapper) : base(wrapper)
    {
        InnerReference = ExpressionBase.FromNode(wrapper.GetInner());
        IdentifierExpression2 identifier = wrapper.GetInner() as IdentifierExpression2;
        // A non-identifier inner node leaves the name null, and null concatenates as an empty
        // string, so the error text then carries only its fixed suffix.
        _name = identifier != null ? identifier.GetIdentifierName() : null;
    }

    #region ExpressionBase
    protected override object ResolveValue(EvaluationContext2 context)
    {
        ScriptValue2 value;
        ResolvedSymbol sc;
        TryResolve(context, out value, out sc);

        return value;
    }

    public override ScriptValue2 Resolve(EvaluationContext2 context)
    {
        // Unlike ResolveValue, this entry point records the expression's position on the context
        // before resolving.
        context.Enter(Position);
        ScriptValue2 value;
        ResolvedSymbol sc;
        TryResolve(context, out value, out sc);

        return value;
    }

    internal void TryResolve(EvaluationContext2 context, out ScriptValue2 value, out ResolvedSymbol sc)
    {
        value = InnerReference.Resolve(context);

        // A null value takes the error branch before TryGetSymbol runs; sc is set to null there so
        // the out parameter is assigned whatever ThrowNotAllowed does.
        if (value == null || !value.TryGetSymbol(context.Scope.GetDocument(), out sc, EvalFlags.Resolve, null))
        {
            sc = null;
            ThrowHelper2.ThrowNotAllowed(context.Scope.GetDocument(), _name + StringDecoder2.DecodeString(1579499792));
        }
    }

    #endregion ExpressionBase
}
