/// <summary>
/// Mutable holder of row, column and page counts, all zero until assigned.
/// </summary>
internal sealed class ExportDimensions
{
    internal int Rows;
    internal int Columns;
    internal int Pages;
}
