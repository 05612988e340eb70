/// <summary>
/// Sealed IndexOffsetPair subclass adding public Start, End and an int array of Values.
/// </summary>
internal sealed class TableEntry2 : IndexOffsetPair

{

	public int Start;

	public int End;

	public int[] Values;
}
