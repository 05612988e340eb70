/// <summary>
/// Mutable holder that pairs an eve Value with its integer Row and Column.
/// </summary>
internal sealed class Cell2
{
    public eve Value;

    public int Row;

    public int Column;
}
