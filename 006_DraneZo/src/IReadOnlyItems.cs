/// <summary>
/// Exposes item entries as an IReadOnlyList, which offers no members for changing the list.
/// </summary>
internal interface IReadOnlyItems
{
	System.Collections.Generic.IReadOnlyList<ItemEntry> GetItems();
}
