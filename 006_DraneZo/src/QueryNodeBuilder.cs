/// <summary>
/// Abstract node finder whose helpers pass expression text or a raw string to FindNode; every
/// instance shares one static key prefix.
/// </summary>
internal abstract class QueryNodeBuilder : FontNodeFinder
{
	private static string keyPrefix = StringTable5.Lookup(-843826968);

	protected IConfigNode BuildFromExpression(IDocumentWriter expression)
	{
		return FindNode(expression.GetText());
	}

	protected IConfigNode BuildFromText(string text)
	{
		return FindNode(text);
	}

	public override string GetKeyPrefix()
	{
		return keyPrefix;
	}
}
