/// <summary>
/// Named predicate that decides whether an IOutlineItem matches.
/// </summary>
internal interface INamedFilter
{
    string GetName();
    bool Matches(IOutlineItem item);
}
