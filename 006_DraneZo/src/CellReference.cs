/// <summary>
/// Mutable holder pairing an iyp target with a row and column index.
/// </summary>
internal sealed class CellReference
{
	public iyp Target;
	public int Row;
	public int Column;
}
