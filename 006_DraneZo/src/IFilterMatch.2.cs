/// <summary>
/// Named predicate that tests an IBorderedItem and reports its own name.
/// </summary>
internal interface IFilterMatch
{
    string GetName();

    bool Matches(IBorderedItem arg0);
}
