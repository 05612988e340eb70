/// <summary>
/// Holds two read-only lists, one of voh and one of aada items, each with getter and setter.
/// </summary>
internal interface IListHolder2
{
    System.Collections.Generic.IReadOnlyList<voh> GetFirstItems();
    void SetFirstItems(System.Collections.Generic.IReadOnlyList<voh> items);
    System.Collections.Generic.IReadOnlyList<aada> GetSecondItems();
    void SetSecondItems(System.Collections.Generic.IReadOnlyList<aada> items);
}
