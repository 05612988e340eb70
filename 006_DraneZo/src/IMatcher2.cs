/// <summary>
/// Tests whether a uqb candidate matches.
/// </summary>
internal interface IMatcher2
{
  bool Matches(uqb candidate);
}
