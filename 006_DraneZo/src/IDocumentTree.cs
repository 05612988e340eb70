/// <summary>
/// Node range extended with accessors for its style list, its named values and its node map.
/// </summary>
internal interface IDocumentTree : INodeRange, IFontHost, IChannelState, IStreamObject, DocumentContext
{
    IMutableNodeList GetStyle();

    INamedValueMap GetNamedValues();

    IDocumentNodeMap GetNodes();
}
