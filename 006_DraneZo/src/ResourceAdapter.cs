/// <summary>
/// Wraps an EvalSequence built from the given flag; Translate returns EvaluateNext for each
/// context.
/// </summary>
internal sealed class ResourceAdapter
{
    private readonly EvalSequence sequence;

    public ResourceAdapter(ActiveFlag flag)
    {
        sequence = new EvalSequence(flag);
    }

    public GraphicsState6 Translate(EvaluationContext2 context)
    {
        return sequence.EvaluateNext(context);
    }
}
