/// <summary>
/// Evaluates a binary expression as a short-circuit or. The right operand is evaluated only when
/// the left is neither a true CachedBoolean nor truthy by Checks.IsTruthy, and its value is then
/// returned as is.
/// </summary>
internal sealed class ChainedResolver3 : ExpressionBase
{
    private readonly ExpressionBase left;
    private readonly ExpressionBase right;
    public ChainedResolver3(BinaryExpression2 semanticModel) : base(semanticModel)
    {
        this.left = ExpressionBase.Create(semanticModel.GetLeft());
        this.right = ExpressionBase.Create(semanticModel.GetRight());
    }

    protected override object ResolveValue(EvaluationContext2 semanticModel)
    {
        ScriptValue2 element = this.left.Evaluate(semanticModel);
        if (element is CachedBoolean sdtElement && sdtElement.Value)
        {
            return sdtElement;
        }
        if (Checks.IsTruthy(element))
        {
            return element;
        }
        element = this.right.Evaluate(semanticModel);
        return element;
    }
}
