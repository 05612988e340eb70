/// <summary>
/// Named predicate that tests an IStrokeState through Matches.
/// </summary>
internal interface IPropertyMatcher
{
	string GetName();
	bool Matches(IStrokeState state);
}
