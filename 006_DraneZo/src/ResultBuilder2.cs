internal sealed class ResultBuilder2 : WrapperBase<ContinueNode>
{
    protected override GraphicsState6 Emit(EvaluationContext2 context)
    {
        // A null target leaves efco null rather than throwing.
        context.efco = auzy.GetTarget()?.blsm();
        return new GraphicsState6(ResultKind2.Continue, NullValue3.fady, auzy);
    }
}
