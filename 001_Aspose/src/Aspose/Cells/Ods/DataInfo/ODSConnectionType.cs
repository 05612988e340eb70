/*
 * Connector line styles: edged lines outside, edged lines, straight or curved, with
 * EdgedLinesOutside first.
 */
namespace Aspose.Cells.Ods.DataInfo
{
    internal enum ODSConnectionType
    {
        EdgedLinesOutside,
        EdgedLines,
        Straight,
        Curve
    }
}
