/// <summary>
/// Reads named bytes into an ITransformTarget within a graphics context.
/// </summary>
internal interface IImageReader
{
	ITransformTarget Read(IGraphicsContext context, byte[] data, string name);
}
