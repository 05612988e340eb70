/// <summary>
/// Visitor receiving one ExpressionNode per call.
/// </summary>
internal interface IExpressionVisitor
{
	void VisitExpression(ExpressionNode expression);
}
