/// <summary>
/// Abstract predicate deciding whether a ResourceUrl matches; subclasses supply the test.
/// </summary>
internal abstract class MatchFilter
{
  public abstract bool Matches(ResourceUrl url);
}
