/// <summary>
/// Abstract constraint checker that keeps the Evaluator2 passed at construction for subclasses
/// through GetOwner. Subclasses supply Check.
/// </summary>
internal abstract class MatchingFilter : IConstraintChecker<NamedProvider>
{
    private Evaluator2 evaluator;

    protected MatchingFilter(Evaluator2 sp)
    {
        SetEvaluator(sp);
    }

    public abstract bool Check(NamedProvider info);

    protected Evaluator2 GetOwner()
    {
        return evaluator;
    }

    private void SetEvaluator(Evaluator2 sp)
    {
        evaluator = sp;
    }
}
