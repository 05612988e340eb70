/*
 * Carries an integer Id and an InternalColor as two plain fields.
 */
namespace Aspose.Cells.Charts
{
    internal class ChartFmtOvr
    {
        internal int Id;
        internal InternalColor Color;
    }
}
