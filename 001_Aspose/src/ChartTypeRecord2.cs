/*
 * Builds a two-byte tagged record with tag 4107: one call stores a 16-bit count, and another
 * overwrites the first byte with 25 for doughnut and exploded pie types.
 */
using System;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Rendering;
using Aspose.Cells.Utility;

internal sealed class ChartTypeRecord2 : TaggedBlock
{
    internal ChartTypeRecord2()
    {
        SetTag((short)4107);
        SetSize((short)2);
        Data = new byte[2];
    }
    internal void SetCountBytes(CountProvider limitSliceX)
    {
        Array.Copy(BitConverter.GetBytes((ushort)limitSliceX.ahas()), 0, Data, 0, 2);
    }
    internal void SetChartTypeFlag(ChartType type)
    {
        // Any other chart type leaves Data unchanged; calling SetCountBytes afterwards overwrites
        // this byte.
        switch (type)
        {
            case ChartType.Doughnut:
            case ChartType.DoughnutExploded:
            case ChartType.PieExploded:
            case ChartType.Pie3DExploded:
                Data[0] = (byte)25;
                break;
        }
    }
}
