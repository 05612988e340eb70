/*
 * Holds a paragraph's indent level and horizontal alignment, whose default is General.
 */
namespace Aspose.Cells.Ods.DataInfo
{
    internal class ODSParagraphProperties
    {
        internal int IndentLevel;
        internal TextAlignmentType HorizontalAlignment = TextAlignmentType.General;

    }
}
