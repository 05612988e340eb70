/*
 * Extends the named-value map with access to a parent node, an IAttributeMap and an IMetadata
 * collection.
 */
using System.Collections;
using System.Collections.Generic;

#nullable disable
internal interface INamedValueMapEx : INamedValueMap, IStreamObject, DocumentContext, IEnumerable<KeyValuePair<string, IStreamObject>>, IEnumerable
{
  INamedValue FindParentNode();

  IAttributeMap GetNodeCollection();

  IMetadata GetPageCollection();
}
