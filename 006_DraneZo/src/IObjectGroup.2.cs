/// <summary>
/// Node in a tree of object groups that can reach its parent and root groups and exposes its node,
/// index, content, resources, attributes, kids and struct parent number.
/// </summary>
internal interface IObjectGroup : IIndexedCollection2, INamedObjectCollection, IDocumentObject, INodeBase, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentObject>>, System.Collections.IEnumerable {
	// Метаданные: Методы
	IDocumentNode GetNode();
	IIndexedCollection2 GetIndex();
	IObjectGroup GetParentGroup();
	IObjectGroup GetRootGroup();
	IDocumentObject GetContent();
	INamedObjectCollection GetResources();
	INamedObjectCollection GetAttributes();
	IItemList3 GetKids();
	INumericValue GetStructParent();
}
