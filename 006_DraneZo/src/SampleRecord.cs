/// <summary>
/// Record pairing an int index with a double value.
/// </summary>
internal sealed class SampleRecord
{
	public int Index;
	public double Value;
}
