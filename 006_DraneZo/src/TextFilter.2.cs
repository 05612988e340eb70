/// <summary>
/// Matches a node when its location's text satisfies CharClassifier2. Filtering keeps only the
/// characters that pass, attaches a new node built from them, and always reports Matched.
/// </summary>
internal sealed class TextFilter : ElementFilter
{
	public override bool IsMatch(IDocumentNode3 node)
	{
		string text = node.GetDocumentLocation().GetText();
		return CharClassifier2.IsMatch(text);
	}

	public override FilterResult Filter(IDocumentNode3 node)
	{
		CharSequence sequence = SequenceFilter.Filter(node.GetDocumentLocation(), (char c) => CharClassifier2.IsMatch(c));
		node.Attach((ComponentBase)node.GetHistory().CreateNode(node.GetStyleSheet(), sequence));
		return FilterResult.Matched;
	}
}
