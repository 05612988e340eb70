/// <summary>
/// Base for constraint checks on a NamedItemSet; the evaluator given at construction is stored once
/// and read by subclasses through GetContext.
/// </summary>
internal abstract class RecordHandlerBase : IConstraintChecker<NamedItemSet>
{
    private Evaluator2 evaluator;

    public abstract bool Check(NamedItemSet p0);

    protected RecordHandlerBase(Evaluator2 outfmtsetter)
    {
        SetContext(outfmtsetter);
    }

    protected Evaluator2 GetContext()
    {
        return evaluator;
    }

    private void SetContext(Evaluator2 outfmtsetter)
    {
        evaluator = outfmtsetter;
    }
}
