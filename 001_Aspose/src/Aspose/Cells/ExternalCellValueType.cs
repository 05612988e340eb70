/*
 * Codes the value kind of an external cell, from Blank 0 to Bool 4.
 */
namespace Aspose.Cells
{
    internal enum ExternalCellValueType
    {
        Blank = 0,
        Number = 1,
        String = 2,
        Error = 3,
        Bool = 4,
    }
}
