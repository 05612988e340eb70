/// <summary>
/// Builds a filter matcher from a match context and int flags.
/// </summary>
interface IMatcherBuilder
{
    IFilterMatcher Build(MatchContext context, int flags);
}
