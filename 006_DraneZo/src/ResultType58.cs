/// <summary>
/// Exposes the box's echq and ecin results as width and height.
/// </summary>
internal sealed class ResultType58 : BoxModel, IDimensionProvider
{
	public int GetWidth()
	{
		return this.echq();
	}

	public int GetHeight()
	{
		return this.ecin();
	}
}
