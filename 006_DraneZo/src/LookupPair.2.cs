/// <summary>
/// A mutable key, value and integer index, held in public fields.
/// </summary>
internal sealed class LookupPair
{
	public object Key;

	public object Value;

	public int Index;
}
