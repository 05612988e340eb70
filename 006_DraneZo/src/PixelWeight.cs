/// <summary>
/// Pairs an integer index with a double weight in public mutable fields.
/// </summary>
sealed class PixelWeight
{
	public int Index;

	public double Weight;
}
