/*
 * Resource table node that exposes alias, list-provider and entry maps, entry and font-provider
 * lists, and a lookup of a prd by content node.
 */
using System.Collections.Generic;

internal interface IResourceTable : IContentNode2, INode
{
    AttributeMap<string, string> GetAliases();
    AttributeMap<int, IListProvider> GetListProviders();
    AttributeMap<string, prd> GetEntries();
    List<prd> GetEntryList();
    List<IFontProvider> GetFontProviders();
    prd FindEntry(IContentNode p0);
}
