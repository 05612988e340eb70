/// <summary>
/// Named node collection that exposes an item type and first and last numeric values. It also gives
/// index, table, records, keys and entries lookups, each returned as its own type.
/// </summary>
internal interface IObjectCollection : INamedNodeCollection, PdfObject, INodeContainer, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable
{
	INamedValue GetItemType();

	ica GetIndex();

	INumericValue GetFirstValue();

	cok GetTable();

	lzx GetRecords();

	svk GetKeys();

	INumericValue GetLastValue();

	IToggleable2 GetEntries();
}
