/// <summary>
/// Column and row borders, four side spacings, and column, row and cell size integers.
/// </summary>
internal interface IGridMetrics
{
    kcl GetColumnBorder();
    kcl GetRowBorder();
    xki GetLeftSpacing();
    xki GetRightSpacing();
    xki GetTopSpacing();
    xki GetBottomSpacing();

    int GetColumnCount();
    int GetRowCount();
    int GetCellWidth();
    int GetCellHeight();
}
