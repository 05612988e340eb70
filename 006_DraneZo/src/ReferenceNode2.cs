/// <summary>
/// Wraps a SymbolWrapper in an object whose prototype is the given ScopeAccessors. Through
/// IPairHolder, it reports JsValueType.Symbol as its first item and the wrapped SymbolWrapper as
/// its second.
/// </summary>
internal sealed class ReferenceNode2 : ArrayObject, IPairHolder
{
    private SymbolWrapper source;

    internal ReferenceNode2(Context6 context, ScopeAccessors prototype, SymbolWrapper source) : base(context)
    {
        this.fkmh = prototype;
        this.SetSource(source);
    }

    JsValueType IPairHolder.GetFirst()
    {
        return JsValueType.Symbol;
    }

    ScriptValue2 IPairHolder.GetSecond()
    {
        return this.GetSource();
    }

    internal SymbolWrapper GetSource()
    {
        return this.source;
    }

    private void SetSource(SymbolWrapper value)
    {
        this.source = value;
    }
}
