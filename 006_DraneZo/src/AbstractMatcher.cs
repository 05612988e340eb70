/// <summary>
/// Base class for predicates over a ResourceContext; each subclass decides in Matches whether it
/// applies.
/// </summary>
internal abstract class AbstractMatcher {
    public abstract bool Matches(ResourceContext context);
}
