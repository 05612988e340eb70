/*
 * Node offering string-, int- and name-keyed maps, entry and scope lists, and lookup by container.
 */
using System.Collections.Generic;
internal interface IResourceTable : IDocumentNode2, INode
{
  KeyedMap<string, string> GetStringMap();

  KeyedMap<int, ISequenceSource> GetIndexedMap();

  KeyedMap<string, IDocumentInfo> GetNamedEntries();

  List<IDocumentInfo> GetEntries();

  List<IScopedNode> GetScopes();

  IDocumentInfo FindEntry(INodeContainer type);
}
