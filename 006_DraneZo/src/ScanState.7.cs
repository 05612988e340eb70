/// <summary>
/// Mutable scan record with an nme source and integer Start and End positions in public fields.
/// </summary>
sealed class ScanState
{
	public nme Source;

	public int Start;

	public int End;
}
