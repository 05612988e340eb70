/*
 * Dictionary and document node, enumerable as string-keyed nodes, that exposes an id, its keys and
 * an owner node.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IPropertyMap : IObjectDictionary, IDocumentNode2, IDocumentNode, IEnumerable<KeyValuePair<string, IDocumentNode2>>, IEnumerable
{
    INamedValue GetId();
    PropertyKeys GetKeys();
    IDocumentNode2 GetOwner();
}
