/// <summary>
/// Rewrites each IPoint against the FieldElement2 given at construction and returns what
/// IPoint.Rewrite produces.
/// </summary>
internal sealed class ExpressionRewriter : BaseVisitor
{
    protected readonly FieldElement2 owner;
    public ExpressionRewriter(FieldElement2 field)
    {
        owner = field;
    }
    public IPoint Merge(IPoint point)
    {
        return point.Rewrite(owner);
    }
}
