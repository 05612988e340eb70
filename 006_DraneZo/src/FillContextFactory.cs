/// <summary>
/// Emits a GraphicsState6 from a default ResultKind2, NullValue3.fady and the inherited auzy cast
/// to PropertyBagBase, and ignores the context.
/// </summary>
internal sealed class FillContextFactory : WrapperBase<VisitorAdapter>
{
    protected override GraphicsState6 Emit(EvaluationContext2 context)
    {
        return new GraphicsState6(default(ResultKind2), NullValue3.fady, (PropertyBagBase)auzy);
    }
}
