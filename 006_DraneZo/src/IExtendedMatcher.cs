/// <summary>
/// Matcher with a CanHandle pre-check and a TryMatch bounded by a limit, with the position passed
/// by reference.
/// </summary>
internal interface IExtendedMatcher : IMatcher
{
    bool CanHandle(MatchInput input);
    bool TryMatch(MatchInput input, ref int position, int limit);
}
