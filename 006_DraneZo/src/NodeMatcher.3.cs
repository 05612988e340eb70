/// <summary>
/// Abstract predicate that decides whether a given nrh node matches.
/// </summary>
internal abstract class NodeMatcher
{
	public abstract bool IsMatch(nrh node);
}
