/// <summary>
/// A public count and a double ratio.
/// </summary>
internal sealed class RenderOptions
{
	public int Count;

	public double Ratio;
}
