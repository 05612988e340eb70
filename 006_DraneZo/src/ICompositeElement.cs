/// <summary>
/// Combines outline, font program, list node and PDF object roles with metadata and resource
/// getters.
/// </summary>
internal interface ICompositeElement : IOutlineItem, IFontProgram, IListNode, IPdfObject, INodeInfo
{
    IObjectList GetMetadata4();
    IDictionaryNode GetResources2();
    IResourceDictionary GetResources();
}
