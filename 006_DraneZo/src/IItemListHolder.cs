/*
 * Holds two lists, one of PrimaryEntry and one of SecondaryEntry, each replaced whole through its
 * setter.
 */
#pragma warning disable 1591
internal interface IItemListHolder
{
	System.Collections.Generic.List<PrimaryEntry> GetFirstItems();
	void SetFirstItems(System.Collections.Generic.List<PrimaryEntry> items);
	System.Collections.Generic.List<SecondaryEntry> GetSecondItems();
	void SetSecondItems(System.Collections.Generic.List<SecondaryEntry> items);
}
