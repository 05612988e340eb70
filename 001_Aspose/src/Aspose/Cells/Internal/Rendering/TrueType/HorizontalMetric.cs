/*
 * Holds one hmtx record, an advance width and a left side bearing, and writes it back as four
 * big-endian bytes: unsigned width first, then signed bearing.
 */
namespace Aspose.Cells.Internal.Rendering.TrueType
{
    /// <summary>
    /// Represents a HorizontalMetric within the htmx table.
    /// </summary>
    internal class HorizontalMetric
    {
        internal readonly ushort AdvanceWidth;
        internal readonly short LeftSideBearing;


        internal HorizontalMetric( ushort advanceWidth, short leftSideBearing )
        {
            this.AdvanceWidth = advanceWidth;
            this.LeftSideBearing = leftSideBearing;
        }

        internal void Write(BigEndianBinaryWriter writer)
        {
            writer.WriteUInt16(AdvanceWidth);
            writer.WriteInt16(LeftSideBearing);
        }
    }
}
