/// <summary>
/// Takes a two-double offset and a yas matrix, and returns an afv canvas.
/// </summary>
internal interface ICanvasSource
{
	void SetOffset(double p0, double p1);

	void SetMatrix(yas p0);

	afv GetCanvas();
}
