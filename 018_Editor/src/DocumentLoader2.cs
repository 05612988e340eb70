/// <summary>
/// Builds an AtRule: the block's tokens are parsed as its selector condition, then parsed again
/// into its body.
/// </summary>
internal static class DocumentLoader2
{
	internal static AtRule Load(SelectorBlock block)
	{
		AtRule result = new AtRule();
		SelectorList selectors = SelectorList.Parse(block.GetTokens());
		result.Condition(selectors);
		CssTreeParser.ParseInto(block.GetTokens(), result, null);
		return result;
	}
}
