/// <summary>
/// Yields a sequence of IAnimatedNode tokens.
/// </summary>
internal interface ITokenSource
{
	System.Collections.Generic.IEnumerable<IAnimatedNode> GetTokens();
}
