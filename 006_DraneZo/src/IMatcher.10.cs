/// <summary>
/// Matcher that tests an input or advances a position up to a limit.
/// </summary>
interface IMatcher : Matcher {
    bool Matches(MatchInput input);
    bool TryMatch(MatchInput input, ref int position, int limit);
}
