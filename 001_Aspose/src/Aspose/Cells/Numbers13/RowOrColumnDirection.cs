/*
 * Tells whether data runs along columns or rows; ColumnDirection is the zero default.
 */
namespace Aspose.Cells.Numbers13
{
    internal enum RowOrColumnDirection
    {
        ColumnDirection,
        RowDirection,
    }
}
