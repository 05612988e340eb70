/// <summary>
/// Defines a named node collection, enumerable as string-keyed IDocumentNode pairs, with accessors
/// for value, keys, entries and count. Clone4 and Merge each return another IMutableDictionary.
/// </summary>
internal interface IMutableDictionary : INamedNodeCollection, IDocumentNode, INodeBase, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentNode>>, System.Collections.IEnumerable
{
    INamedItem GetValue();
    IPropertyBag3 GetKeys();
    IMutableDictionary Clone4();
    IMutableDictionary Merge();
    IElement GetEntries();
    IBounds GetCount();
}
