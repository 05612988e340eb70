/// <summary>
/// Resolves the node that the expression's scope holds for the expression and delegates evaluation
/// and translation to it; visiting collects nothing, and cloning returns a new instance.
/// </summary>
internal sealed class ForwardingVisitor : Node
{
	public override EvaluationResult Evaluate(Expression expression)
	{
		return expression.GetScope().Resolve(expression).Evaluate(expression);
	}

	public override void Visit(IOperatorCollector collector)
	{
	}

	public override Node Clone()
	{
		return new ForwardingVisitor();
	}

	public override Color2 Translate(Expression expression)
	{
		return expression.GetScope().Resolve(expression).Translate(expression);
	}
}
