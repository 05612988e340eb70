/// <summary>
/// yvi extension that exposes one IFontKey through Expression.
/// </summary>
internal interface ExpressionSource : yvi
{
	IFontKey Expression();
}
