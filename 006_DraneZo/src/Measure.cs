/// <summary>
/// Pairs a double value with a qqv unit.
/// </summary>
internal sealed class Measure
{
	public double Value;
	public qqv Unit;
}
