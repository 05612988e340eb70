/// <summary>
/// Emits an empty result.
/// </summary>
internal sealed class EmptyResultHandler : WrapperBase<FunctionDeclarationNode>
{
    protected override GraphicsState6 Emit(EvaluationContext2 parameter)
    {
        ScriptValue2 emptyValue = NullValue3.Instance;
        EmptyResultHandler _this = this;

        // The result kind is always Normal. The paint is the wrapped node, and the explicit cast
        // throws if that node is not a PropertyBagBase.
        return new GraphicsState6(ResultKind2.Normal, emptyValue, (PropertyBagBase)_this.Wrapped);
    }
}
