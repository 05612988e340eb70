/// <summary>
/// Exposes an hxf graphics state and an IStringValue for a document node.
/// </summary>
internal interface IGraphicsSource : IDocumentNode
{
    hxf GetGraphicsState();

    IStringValue GetStringValue();
}
