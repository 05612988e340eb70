/*
 * Groups shape, paragraph and font settings for one graphic style.
 */
namespace Aspose.Cells.Ods.DataInfo
{
    internal class ODSShapeStyle
    {
        internal ODSShapeProperties ShapeProperties;
        internal ODSParagraphProperties ParagraphProperties;
        internal Font Font;
    }
}
