/// <summary>
/// Mutable holder of two objects and an int state, which start as null, null and zero.
/// </summary>
internal sealed class PairState
{
	public object First;

	public object Second;

	public int State;
}
