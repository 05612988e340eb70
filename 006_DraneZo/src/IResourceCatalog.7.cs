/// <summary>
/// Catalog exposing lookup tables keyed by string or int, entry and item lists, and a search for
/// the metadata matching a paragraph state.
/// </summary>
internal interface IResourceCatalog : IGroupNode, IEntryProvider2
{
	Mapping<string, string> GetStringTable();

	Mapping<int, IElementList> GetIndexedTable();

	Mapping<string, IDocumentMetadata> GetNamedEntries();

	System.Collections.Generic.List<IDocumentMetadata> GetEntryList();

	System.Collections.Generic.List<IRowNode> GetItemList();

	IDocumentMetadata FindEntry(IParagraphState state);
}
