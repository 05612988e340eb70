/// <summary>
/// Inverts a wrapped filter. IsNotMatch is true exactly when the inner filter does not match, and
/// the display name is a looked-up prefix followed by the inner filter's label.
/// </summary>
internal sealed class NegatedFilter : FilterBase
{
	private INamedFilter inner;

	public NegatedFilter(INamedFilter filter)
	{
		inner = filter;
	}

	public override string DisplayName
	{
		get
		{
			string text = StringTable5.Lookup(-844957289);
			return text + inner.GetLabel();
		}
	}

	public override bool IsNotMatch(IDocumentOptions options)
	{
		return !inner.Matches(options);
	}
}
