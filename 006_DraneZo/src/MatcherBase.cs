/// <summary>
/// Abstract matcher that tests whether it matches a given pattern.
/// </summary>
internal abstract class MatcherBase
{
	public abstract bool Matches(IPattern pattern);
}
