/// <summary>
/// A collection of nodes that is itself a node and enumerates over nodes, with access to an
/// annotation host and an attribute map.
/// </summary>
internal interface IPdfNodeCollection : IItemCollection2, INode2, System.Collections.Generic.IEnumerable<INode2>, System.Collections.IEnumerable, IDocumentContext
{
	AnnotationHost GetAnnotationHost();
	AttributeMap GetAttributes();
}
