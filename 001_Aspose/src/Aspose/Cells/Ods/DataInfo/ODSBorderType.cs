/*
 * Border sides as single-bit values, so they combine with bitwise OR, e.g. Left|Top gives 5.
 */
namespace Aspose.Cells.Ods.DataInfo
{
    internal enum ODSBorderType
    {
        LeftBorder = 1,
        RightBorder = 2,
        TopBorder = 4,
        BottomBorder = 8,
        DiagonalDown = 16,
        DiagonalUp = 32
    }
}
