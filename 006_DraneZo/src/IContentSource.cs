/*
 * Content tree node holding keyed lookups for properties, item collections and named documents,
 * plain lists of elements and attributes, and a resolver from channel state to document.
 */
using System.Collections.Generic;

internal interface IContentSource : IParentNode2, ITreeNode
{
  DefaultValueDictionary<string, string> Properties();

  DefaultValueDictionary<int, IItemCollection2> ItemCollections();

  DefaultValueDictionary<string, IDocumentInfo> DocumentsByName();

  List<IDocumentInfo> Elements();

  List<IVersionProvider> Attributes();

  IDocumentInfo ResolveElement(IChannelState state);
}
