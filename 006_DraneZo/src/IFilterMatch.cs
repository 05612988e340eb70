/// <summary>
/// Single predicate that decides whether an IFilterInput2 input matches.
/// </summary>
internal interface IFilterMatch
{
    bool Matches(IFilterInput2 input);
}
