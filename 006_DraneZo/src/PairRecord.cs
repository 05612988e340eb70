/// <summary>
/// Mutable holder of two objects and an integer rank, with no behavior of its own.
/// </summary>
internal sealed class PairRecord

{
	public object First;

	public object Second;

	public int Rank;

}
