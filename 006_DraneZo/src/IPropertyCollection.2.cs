/// <summary>
/// Enumerable string-keyed node collection with two property accessors. Here GetEnumerator returns
/// an IListHolder, GetCount an IBounds and GetKeys an IBooleanValue.
/// </summary>
internal interface IPropertyCollection : INamedNodeCollection, IDocumentNode, INodeBase, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentNode>>, System.Collections.IEnumerable
{
    ubm GetFirstProperty();
    EntryCursor GetSecondProperty();
    IListHolder GetEnumerator();
    IBounds GetCount();
    IBooleanValue GetKeys();
}
