/// <summary>
/// Predicate that decides whether a tdk item matches.
/// </summary>
internal interface IFilterMatcher
{
	bool Matches(tdk item);
}
