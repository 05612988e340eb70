/// <summary>
/// Mutable holder pairing an integer count with a double weight.
/// </summary>
internal sealed class Measurement
{
	public int Count;

	public double Weight;
}
