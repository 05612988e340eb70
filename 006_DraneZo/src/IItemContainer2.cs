/// <summary>
/// Holds a List of iyf that callers can read or replace as a whole.
/// </summary>
internal interface IItemContainer2
{
    System.Collections.Generic.List<iyf> GetItems();
    void SetItems(System.Collections.Generic.List<iyf> items);
}
