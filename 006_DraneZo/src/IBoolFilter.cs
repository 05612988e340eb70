/// <summary>
/// Extends IFieldReader with two tests on a puz value: Matches takes only the value, while
/// MatchesFrom adds an int passed by ref, which the implementation can update for the caller, and a
/// second int.
/// </summary>
internal interface IBoolFilter : IFieldReader
{
    bool Matches(puz p0);

    bool MatchesFrom(
        puz p0,
        ref int p1,
        int p2);
}
