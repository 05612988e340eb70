/// <summary>
/// Selector base whose subclasses decide whether a SelectorTarget matches.
/// </summary>
internal abstract class SelectorMatcher : SelectorBase
{
	public abstract bool Matches(SelectorTarget target);
}
