/// <summary>
/// Keeps a start byte count, a resting byte count and a fade-coverage flag, all fixed at
/// construction.
/// </summary>
internal sealed class Dimensions
{
	private int startByteCount;
	private int restingByteCount;
	private bool fadeCoverageArea;
	public Dimensions(int startByteCount, int restingByteCount, bool fadeCoverageArea)
	{
		this.startByteCount = startByteCount;
		this.restingByteCount = restingByteCount;
		this.fadeCoverageArea = fadeCoverageArea;
	}
}
