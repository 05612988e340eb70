/// <summary>
/// Tests a MatchInput at a position, which is passed by ref so the call can move it.
/// </summary>
internal interface IMatcher
{
    bool Match(MatchInput input, ref int position);
}
