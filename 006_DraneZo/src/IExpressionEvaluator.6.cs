/// <summary>
/// Evaluates an Expression and returns the resulting Node.
/// </summary>
internal interface IExpressionEvaluator
{
	Node Evaluate(Expression A_0);
}
