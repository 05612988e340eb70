/// <summary>
/// Finds page scopes by index or by number, tests whether a number is present, and returns the
/// first scope and the root.
/// </summary>
internal interface IPageLookup
{
    IFullScope GetByIndex(int index);
    IFullScope GetByNumber(int number);
    bool Contains(int number);
    IFullScope GetFirst();
    INumericValue GetRoot();
}
