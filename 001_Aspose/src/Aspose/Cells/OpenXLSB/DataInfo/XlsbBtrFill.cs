using Aspose.Cells.OpenXML;

namespace Aspose.Cells.OpenXLSB.DataInfo
{
    /// <summary>
    /// Each fill starts with two separate color objects. GradientFill stays null unless assigned.
    /// </summary>
    internal class XlsbBtrFill
    {
        /// <summary>
        /// Pattern of fill.
        /// </summary>
        internal BackgroundType Pattern;

        /// <summary>
        /// Foreground color.
        /// </summary>
        internal InternalColor ForeColor = new InternalColor(false);

        /// <summary>
        /// Background color.
        /// </summary>
        internal InternalColor BgColor = new InternalColor(false);

        internal DataCellGradientFill GradientFill;
    }
}
