/*
 * Pairs a name with a cell object, storing both exactly as given.
 */
namespace Aspose.Cells
{
    internal sealed class PendingCellRef
    {
        internal string Name;
        internal Aspose.Cells.Cell Cell;
        public PendingCellRef(string name, Aspose.Cells.Cell cell)
        {
            Name = name;
            Cell = cell;
        }
    }
}
