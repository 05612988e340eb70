/// <summary>
/// Creates a transform target from a canvas, byte data and a name.
/// </summary>
internal interface IStreamEncoder
{
	ITransformTarget Create(IGraphicsCanvas canvas, byte[] data, string name);
}
