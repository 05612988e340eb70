/// <summary>
/// Pairs a double width with an integer column index.
/// </summary>
internal sealed class TableColumn
{
	public double Width;
	public int Index;
}
