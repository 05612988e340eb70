/// <summary>
/// Attribute list that is itself an attribute entry and adds string-keyed lookup through an indexer
/// named NamedItem, returning an IAttributeEntry.
/// </summary>
internal interface ILookupCollection : IAttributeList, System.Collections.Generic.IEnumerable<IAttributeEntry>, System.Collections.IEnumerable, IXmlMetadata, IAttributeEntry, IXmlNodeAdapter

{
	[System.Runtime.CompilerServices.IndexerName("NamedItem")]
	IAttributeEntry this[string name]

	{
		get;
	}

}
