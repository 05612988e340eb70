/*
 * Builds a two-byte record with tag 4159 whose first byte holds flags. It defaults to 1, becomes 0
 * for wireframe surface types, and gains bit 2 when group.bncu() is true.
 */
using Aspose.Cells.Charts;

internal sealed class SurfaceChartRecord : TaggedBlock
{
    internal SurfaceChartRecord()
    {
        this.SetTag((short)4159);
        this.SetSize((short)2);
        this.Data = new byte[2];
        this.Data[0] = 1;
    }

    internal void ApplyChartFlags(ChartType chartType, SeriesGroup3 group)
    {
        if (chartType == ChartType.SurfaceWireframe3D || chartType == ChartType.SurfaceContourWireframe)
        {
            // For example, SurfaceWireframe3D with bncu true gives 0|2 = 2, while another type
            // gives 1|2 = 3.
            this.Data[0] = 0;
        }
        if (group.bncu() )
        {
            this.Data[0] |= 2;
        }
    }
}
