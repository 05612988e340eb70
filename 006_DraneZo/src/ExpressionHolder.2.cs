/// <summary>
/// Script object that wraps one ElementNode and exposes it through IValueProvider, with the
/// descriptor kept as its source model. The reported value kind is always Symbol, and GetValue
/// returns the stored node.
/// </summary>
internal sealed class ExpressionHolder : ScriptObject, IValueProvider
{
    private ElementNode expression;

    internal ExpressionHolder(BindingContext context, FieldBindingDescriptor descriptor, ElementNode value) : base(context)
    {
        sourceModel = descriptor;
        SetExpression(value);
    }

    SymbolKind IValueProvider.GetValueKind()
    {
        return SymbolKind.Symbol;
    }

    ScriptValue IValueProvider.GetValue()
    {
        return GetExpression();
    }

    internal ElementNode GetExpression()
    {
        return expression;
    }

    private void SetExpression(ElementNode value)
    {
        expression = value;
    }
}
