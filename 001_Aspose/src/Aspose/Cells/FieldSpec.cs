/*
 * Holds a name, a cell kind and a row and column index. The kind starts as CellKind.Default and
 * the rest keep language defaults.
 */
namespace Aspose.Cells
{
    internal sealed class FieldSpec
    {
        internal string name;

        internal CellKind cellKind;

        internal int rowIndex;

        internal int columnIndex;

        internal FieldSpec()
        {
            cellKind = CellKind.Default;
        }
    }
}
