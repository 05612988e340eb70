/*
 * Plain holder for a rectangular cell range (first and last row and column) and, for each of its
 * four edges, a border style and a color; it has no behavior beyond field storage.
 */
namespace Aspose.Cells
{
    internal sealed class CellCheckpoint
    {
        internal int FirstRow;

        internal int FirstColumn;

        internal int LastRow;

        internal int LastColumn;

        internal Aspose.Cells.CellBorderType TopStyle;

        internal System.Drawing.Color TopColor;

        internal Aspose.Cells.CellBorderType BottomStyle;

        internal System.Drawing.Color BottomColor;

        internal Aspose.Cells.CellBorderType LeftStyle;

        internal System.Drawing.Color LeftColor;

        internal Aspose.Cells.CellBorderType RightStyle;

        internal System.Drawing.Color RightColor;

        public CellCheckpoint()
        {
        }
    }
}
