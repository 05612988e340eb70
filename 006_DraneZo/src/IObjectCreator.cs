/// <summary>
/// Builds a canvas transform from a path, raw bytes and a name.
/// </summary>
internal interface IObjectCreator
{
    ICanvasTransform Create(IGraphicsPath path, byte[] data, string name);
}
