using Aspose.Cells.CellsSs;

namespace Aspose.Cells
{
    /// <summary>
    /// Provides the iterating operations for enumerating cells to the strongly type of 'CellData'.
    /// </summary>
    internal abstract class CellDataEnumerator : AbstractEnumerator
    {
        /// <summary>
        /// Typed accessors for the position the enumerator currently stands on.
        /// </summary>
        public abstract int CurrentRowIndex { get; }
        public abstract int CurrentCellPosition { get; }
        public abstract CellData CurrentCellData { get; }
    }
}
