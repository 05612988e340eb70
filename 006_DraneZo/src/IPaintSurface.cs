/// <summary>
/// Exposes a layer and a canvas target for painting.
/// </summary>
internal interface IPaintSurface
{
	ILayer GetLayer();

	ICanvasTarget GetCanvas();
}
