/// <summary>
/// Content object joining operator, resource and tree node roles, adding access to its stream
/// dictionary and an IDataCursor state.
/// </summary>
internal interface IContentObject : IOperatorNode, IResourceNode, IResourceHolder2, INodeTree
{
    PdfDictionary GetStream();

    IDataCursor GetState();
}
