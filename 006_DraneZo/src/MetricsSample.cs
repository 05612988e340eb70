/// <summary>
/// Fields default to zero, so a new sample has Count 0 and Scale 0.0.
/// </summary>
internal sealed class MetricsSample
{
	public int Count;

	public double Scale;
}
