/*
 * A type with no fields; instances carry no parsed data.
 */
namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// .TSCECellErrorsArchive
    /// </summary>
    /// <remarks/>
    internal class TSCECellErrorsArchive
    {
        public TSCECellErrorsArchive()
        {
        }
    }
}
