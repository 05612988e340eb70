/*
 * Holds one border line: its line style and a color object.
 */
using Aspose.Cells.OpenXML;

namespace Aspose.Cells.OpenXLSB.DataInfo
{
    internal class XlsbBtrBorder
    {
        internal CellBorderType LineStyle;

        internal InternalColor InternalColor = new InternalColor(false);
    }
}
