using System.Collections.Generic;
/// <summary>
/// Supplies its items as an IList of ListEntry values.
/// </summary>
internal interface IItemListProvider
{
  IList<ListEntry> GetItems();
}
