/// <summary>
/// An INode that also hands out a gjg through GetGraphics.
/// </summary>
interface IGraphicsProvider : INode
{
    gjg GetGraphics();
}
