/// <summary>
/// Wraps an IntegerTerm as a script value of the BigInt kind. The term is stored once by the
/// constructor, and GetStructure returns that same term.
/// </summary>
internal sealed class BigIntegerNode : ArgumentNode, IDocumentContainer2
{
    private void SetValue(IntegerTerm a)
    {
        term = a;
    }

    JsValueKind IDocumentContainer2.GetMetadata()
    {
        return JsValueKind.BigInt;
    }

    Value2 IDocumentContainer2.GetStructure()
    {
        return this.Value();
    }

    internal IntegerTerm Value()
    {
        return term;
    }

    public BigIntegerNode(ExecutionContext a, IntegerTerm b)
        : base(a, (BuiltinType)6, JsValueFlags.Object)
    {
        SetValue(b);
    }

    private IntegerTerm term;
}
