/// <summary>
/// Draws at a row and a column of a TableBuilder.
/// </summary>
internal interface IPenDrawer
{
    void DrawWithPen(int row, int column, TableBuilder table);
}
