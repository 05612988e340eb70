/// <summary>
/// Named document-object collection, enumerable as string-keyed pairs, that also exposes entries,
/// names and links objects.
/// </summary>
internal interface IResourceCatalog : INamedObjectCollection, IDocumentObject, INodeBase, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentObject>>, System.Collections.IEnumerable

{
	ITextBlock GetEntries();

	IEntryCollection GetNames();

	IDocumentInfo2 GetLinks();

}
