/// <summary>
/// Evaluates the left operand and returns it if it is a CachedBoolean with cook false or if
/// Checks.gaon rejects it; otherwise it evaluates and returns the right operand, so the right side
/// runs only when needed.
/// </summary>
internal sealed class FallbackResolver2 : ExpressionBase
{
    private ExpressionBase leftExpression;
    private ExpressionBase rightExpression;
    private bool initialized = false;
    private void Initialize() 
	{ 
		var input = (BinaryExpression2)gsjn;
        leftExpression = ExpressionBase.gsjs(input.GetLeft());
        rightExpression = ExpressionBase.gsjs(input.GetRight());
	}
	protected override object Resolve(EvaluationContext2 index) 
	{ 
		// Both operands are wrapped by gsjs once, on the first Resolve.
		if (!initialized)
        {
            Initialize();
            initialized = true;
        }
        var lhs = leftExpression.__nae9f593968630850d909212d(index);
        var cached = lhs as CachedBoolean;
        if (cached != null && !cached.cook)
        {
            return cached;
        }
        if (!Checks.gaon(lhs))
        {
            return lhs;
        }
        return rightExpression.__nae9f593968630850d909212d(index);
	}
}
