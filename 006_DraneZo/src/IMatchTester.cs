/// <summary>
/// Tests whether one candidate matches, returning a boolean.
/// </summary>
internal interface IMatchTester
{
	bool Matches(ecm candidate);
}
