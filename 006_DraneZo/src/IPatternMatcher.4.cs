/// <summary>
/// Extends cja with whole-input matching and a TryMatch whose ref position can be moved for the
/// caller.
/// </summary>
internal interface IPatternMatcher : cja
{
	bool Matches(vnb input);

	bool TryMatch(vnb input, ref int position, int limit);
}
