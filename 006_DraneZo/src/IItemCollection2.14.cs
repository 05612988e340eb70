/*
 * DOM element that enumerates named child pairs and exposes metadata, element and attribute maps
 * and an options reference.
 */
using System.Collections;
using System.Collections.Generic;

#nullable disable
internal interface IItemCollection2 : IStyleMap, IDomElement, IObjectNode, IEnumerable<KeyValuePair<string, IDomElement>>, IEnumerable
{
  INamedItem GetMetadata();

  INamedElementMap GetElementMap();

  INamedElementMap GetAttributeMap();

  IDocumentRef GetOptions();
}
