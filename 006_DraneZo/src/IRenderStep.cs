/// <summary>
/// abh step that takes x and y, an sca format, a stride and a byte buffer, and returns an
/// IRenderStep.
/// </summary>
internal interface IRenderStep : abh
{
	IRenderStep Step(int x, int y, sca format, int stride, byte[] buffer);
}
