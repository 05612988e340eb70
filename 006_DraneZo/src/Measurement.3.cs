/// <summary>
/// Pairs an int count with a double scale, both zero until set.
/// </summary>
internal sealed class Measurement
{
	public int Count;

	public double Scale;
}
