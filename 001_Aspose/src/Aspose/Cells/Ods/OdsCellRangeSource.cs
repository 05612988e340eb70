using Aspose.Cells.CellsSs;

namespace Aspose.Cells.Ods
{
    /// <summary>
    /// A cell range linked from an external source, identified by Name and Href.
    /// </summary>
    internal class OdsCellRangeSource
    {
        /// <summary>
        /// The name of this external source.
        /// </summary>
        internal string Name;

        /// <summary>
        /// A cell area.
        /// In ODS, text:filter-name="calc:AN1:AN9"
        /// </summary>
        internal CellArea CellArea;

        internal string Href;
    }
}
