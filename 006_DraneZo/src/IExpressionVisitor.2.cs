/// <summary>
/// Translates ykf expressions to kjz and returns a nested visitor of the same interface.
/// </summary>
internal interface IExpressionVisitor
{
	[mfw(true)]
	kjz Translate(ykf expression);

	IExpressionVisitor GetNested();
}
