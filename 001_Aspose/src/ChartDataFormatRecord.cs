/*
 * Builds an 8-byte record body with tag 4102. Its setters write into overlapping bytes of Data, so
 * for bytes 4 and 5 the last setter called wins.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Charts;

internal sealed class ChartDataFormatRecord : TaggedBlock {
    internal ChartDataFormatRecord() {
        SetTag((short)4102);
        SetSize((short)8);
        Data = new byte[8];
    }
    internal void SetDefaultFlags() {
        Data[4] = (byte)2;
    }
    /// <summary>
    /// Bytes 0 and 1 become 0xFF, then the row and the column are written as 16-bit values at bytes
    /// 2–3 and 4–5, in BitConverter's host byte order.
    /// </summary>
    internal void SetRange(int rowidx, int colidx) {
        Data[0] = (byte)255;
        Data[1] = (byte)255;
        Array.Copy(BitConverter.GetBytes((ushort)rowidx), 0, Data, 2, 2);
        Array.Copy(BitConverter.GetBytes((ushort)colidx), 0, Data, 4, 2);
    }
    internal void SetIndexed(int rowidx) {
        Data[0] = (byte)255;
        Data[1] = (byte)255;
        Array.Copy(BitConverter.GetBytes((ushort)rowidx), 0, Data, 2, 2);
        Data[4] = (byte)1;
    }
    /// <summary>
    /// Only bit 0 of byte 6 is set; false leaves the byte unchanged.
    /// </summary>
    internal void SetFlagBit(bool horizon) {
        if (horizon) {
            Data[6] |= (byte)1;
        }
    }
    [BoolFlag(true)]
    internal void SetChartTypeFlags(ChartType type) {
        // Three ranges of ChartType, taken by enum order, are rejected. Any other type sets bytes
        // 4 and 5 to 253 and 255.
        if ((type >= ChartType.Area && type <= ChartType.Bar3D100PercentStacked)
            || (type >= ChartType.Column && type <= ChartType.Column3D)
            || (type >= ChartType.Surface3D && type <= ChartType.SurfaceContourWireframe)) {
            throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301179696));
        }
        Data[4] = (byte)253;
        Data[5] = (byte)255;
    }
}
