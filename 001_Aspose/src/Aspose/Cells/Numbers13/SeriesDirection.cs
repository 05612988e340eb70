/*
 * Tells whether chart series run by row or by column; unknown is the zero default.
 */
namespace Aspose.Cells.Numbers13
{
    internal enum SeriesDirection
    {
        series_direction_unknown,
        series_direction_by_row,
        series_direction_by_column
    }
}
