/// <summary>
/// Page-level context exposing resources, a structure node and a content block.
/// </summary>
internal interface IPageContext : IChannelState, IStreamObject, DocumentContext
{
    PageBoxBase GetResources();

    INode2 GetStructure();

    ContentBlock2 GetContents();
}
