/*
 * Named-node collection enumerable as string-keyed document nodes that also exposes an index item,
 * a mutable dictionary and a settings store.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IPropertyBag3 : INamedNodeCollection, IDocumentNode, INodeBase, IEnumerable<KeyValuePair<string, IDocumentNode>>, IEnumerable
{
    INamedItem GetIndex();
    IMutableDictionary GetDictionary();
    ISettingsStore GetProperties();
}
