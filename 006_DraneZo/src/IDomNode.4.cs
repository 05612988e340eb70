/*
 * DOM node whose enumeration yields named child elements as key-value pairs, and which exposes
 * metadata, child nodes and parent.
 */
using System.Collections;
using System.Collections.Generic;

#nullable disable
internal interface IDomNode : IStyleMap, IDomElement, IObjectNode, IEnumerable<KeyValuePair<string, IDomElement>>, IEnumerable
{
  INamedItem GetMetadata();

  INodeList GetChildNodes();

  IDomElement GetParentNode();
}
