/// <summary>
/// Base for matchers that report a tag name and decide, from a property map and a whh context,
/// whether content matches.
/// </summary>
internal abstract class ContentMatcher
{
	public abstract string GetTagName();

	public abstract bool IsMatch(IPropertyMap properties, whh context);
}
