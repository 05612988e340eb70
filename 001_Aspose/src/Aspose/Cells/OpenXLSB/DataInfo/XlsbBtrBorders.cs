namespace Aspose.Cells.OpenXLSB.DataInfo
{
    /// <summary>
    /// All five sides start null until assigned, and both diagonal flags start false.
    /// </summary>
    internal class XlsbBtrBorders
    {
        /// <summary>
        /// Top border
        /// </summary>
        internal XlsbBtrBorder Top;

        /// <summary>
        /// Left border
        /// </summary>
        internal XlsbBtrBorder Left;

        /// <summary>
        /// Bottom border
        /// </summary>
        internal XlsbBtrBorder Bottom;

        /// <summary>
        /// Right border
        /// </summary>
        internal XlsbBtrBorder Right;

        /// <summary>
        /// Diagonal border
        /// </summary>
        internal XlsbBtrBorder Diagonal;

        /// <summary>
        /// Indicates whether the diagonal border goes from the top to bottom.
        /// </summary>
        internal bool IsDiagonalDown = false;

        /// <summary>
        /// Indicates whether the diagonal border goes from the bottom to top
        /// </summary>
        internal bool IsDiagonalUp = false;
    }
}
