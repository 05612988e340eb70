/// <summary>
/// Predicate contract deciding whether a FilterCandidate is accepted.
/// </summary>
internal interface IFilter
{
	bool Accepts(FilterCandidate candidate);
}
