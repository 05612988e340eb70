/// <summary>
/// Pairs a layer and a canvas with a readiness flag that can be read and set.
/// </summary>
internal interface IRenderSurface
{
	ILayer GetLayer();
	ICanvas GetCanvas();
	bool IsReady();
	void SetReady(bool value);
}
