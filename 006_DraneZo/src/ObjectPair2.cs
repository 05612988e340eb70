/// <summary>
/// Mutable pair of two objects with an integer rank, matching PairRecord field for field.
/// </summary>
internal sealed class ObjectPair2

{
	public object First;

	public object Second;

	public int Rank;

}
