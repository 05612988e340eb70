/// <summary>
/// Holds two object references and an int index in mutable public fields.
/// </summary>
internal sealed class PairHolder
{
	public object First;

	public object Second;

	public int Index;
}
