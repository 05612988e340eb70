/*
 * Says whether scatter series keep separate x values or share them; unknown is zero.
 */
namespace Aspose.Cells.Numbers13
{
    internal enum ScatterFormat
    {
        scatter_format_unknown,
        scatter_format_separate_x,
        scatter_format_shared_x
    }
}
