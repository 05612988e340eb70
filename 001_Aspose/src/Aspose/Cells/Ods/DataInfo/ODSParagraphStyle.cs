/*
 * Pairs paragraph properties with a font for one paragraph style.
 */
namespace Aspose.Cells.Ods.DataInfo
{
    internal class ODSParagraphStyle
    {
        internal ODSParagraphProperties Properties;
        internal Font Font;
    }
}
