/// <summary>
/// Reader that tests a MatchInput as a whole, or from a ref position up to a limit, which the call
/// can move.
/// </summary>
internal interface IMatcher2 : IReader
{
    bool Matches(MatchInput input);
    bool MatchAt(MatchInput input, ref int position, int limit);
}
