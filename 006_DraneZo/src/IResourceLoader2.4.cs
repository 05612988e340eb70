/// <summary>
/// Builds a canvas context from raw bytes, a drawing context and a name.
/// </summary>
internal interface IResourceLoader2
{
    ICanvasContext Load(IDrawingContext context, byte[] data, string name);
}
