/// <summary>
/// Gives a render context's owner, document, depth and style map.
/// </summary>
internal interface IRenderContext2
{
    RenderOwner GetOwner();
    RenderDocument GetDocument();
    int GetDepth();
    StyleMap GetStyleMap();
}
