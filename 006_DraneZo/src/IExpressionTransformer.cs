/// <summary>
/// Contract that rewrites an expression node using an array of argument nodes.
/// </summary>
internal interface IExpressionTransformer
{
	ExpressionNode Transform(ExpressionNode expression, ExpressionNode[] arguments);
}
