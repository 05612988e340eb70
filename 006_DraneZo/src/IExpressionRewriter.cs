/// <summary>
/// Rewrites an ActionType into another ActionType and can clone itself.
/// </summary>
internal interface IExpressionRewriter
{
	ActionType Rewrite(ActionType action);

	IExpressionRewriter Clone();
}
