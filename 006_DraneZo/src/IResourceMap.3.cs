/*
 * Resource map exposing pair maps keyed by string, by integer and by object, lists of objects and
 * entries, and lookup of document info by link.
 */
using System.Collections.Generic;

internal interface IResourceMap : IDocumentNodeCollection, IContentNode
{
    IPair<string, string> GetStringMap();
    IPair<int, INodeCollection2> GetIntMap();
    IPair<string, IDocumentInfo2> GetObjectMap();
    System.Collections.Generic.List<IDocumentInfo2> GetObjects();
    System.Collections.Generic.List<IDefaultProvider> GetEntries();
    IDocumentInfo2 Find(INodeLink2 link);
}
