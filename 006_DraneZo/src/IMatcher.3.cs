/// <summary>
/// Attempts a match at a position passed by reference and returns whether it matched.
/// </summary>
internal interface IMatcher
{
    bool Match(MatchInput input, ref int position);
}
