/// <summary>
/// Supplies its entries as a read-only list of IEntry.
/// </summary>
internal interface IEntrySource
{
	System.Collections.Generic.IReadOnlyList<IEntry> GetEntries();
}
