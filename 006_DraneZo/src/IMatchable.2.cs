/// <summary>
/// Decides whether a given rge candidate matches the implementing object.
/// </summary>
internal interface IMatchable
{
	bool Matches(rge candidate);
}
