/*
 * Document node exposing three resource maps keyed by string or int, lists of page descriptors and
 * references, and a lookup from a flow node to a page descriptor.
 */
using System.Collections.Generic;

internal interface IDocumentNode3 : ITreeNode2, INode2
{
    ResourceMap<string, string> GetStringMap();
    ResourceMap<int, IObjectGroup> GetIntMap();
    ResourceMap<string, IPageDescriptor> GetObjectMap();
    System.Collections.Generic.List<IPageDescriptor> GetObjectList();
    System.Collections.Generic.List<IDerivedQueryProvider> GetReferenceList();
    IPageDescriptor FindObject(IFlowNode node);
}
