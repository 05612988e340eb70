/// <summary>
/// Token reader that tests a whole input, or matches from a ref position up to a limit.
/// </summary>
internal interface IPatternMatcher : ITokenReader
{
    bool Matches(IMatchInput input);
    bool Match(IMatchInput input, ref int position, int limit);
}
