/// <summary>
/// A mutable class pairing an int rank with a double score.
/// </summary>
internal sealed class ScoredItem
{
	public int Rank;

	public double Score;
}
