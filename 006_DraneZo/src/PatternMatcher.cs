/// <summary>
/// Base for matchers that name their kind and test a name-value map against a document.
/// </summary>
internal abstract class PatternMatcher
{
	public abstract string GetKind();
	public abstract bool Matches(INameValueMap map, IPdfDocument document);
}
