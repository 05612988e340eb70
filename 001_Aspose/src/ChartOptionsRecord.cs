/*
 * Builds a four-byte chart option payload from a Chart: a flag word taken from the chart and
 * adjusted using the plot area and object count, plus an empty-cell code. The constructor also
 * sets the tag and size, and UpdateOptions rebuilds the same payload on an existing record.
 */
using System;
using Aspose.Cells.Charts;

internal sealed class ChartOptionsRecord : TaggedBlock
{
	internal long extraFlags;

    internal ChartOptionsRecord(Chart chart)
    {
        SetTag((short)0x1044);
        SetSize((short)4);

        Data = new byte[4];
        int flag = chart.GetOptionFlags();
        
        if (!chart.PlotArea.HasArea() || !chart.PlotArea.HasFrame())
            flag |= 0x18;

        if (chart.ChartObjects.Count > 1)
            flag |= 0x01;

        // Only the low 16 bits of flag reach bytes 0 and 1; byte 3 is never written and stays
        // zero.
        Array.Copy(BitConverter.GetBytes((UInt16)flag), 0, Data, 0, 2);
        // The byte cast writes only the low eight bits of the adjusted flag back to the chart.
        chart.SetOptionFlags((byte)flag);
        // Any other empty-cell type leaves byte 2 at zero.
        switch (chart.PlotEmptyCellsType)
        {
            case PlotEmptyCellsType.Zero:
                Data[2] = 1;
                break;
            case PlotEmptyCellsType.Interpolated:
                Data[2] = 2;
                break;
        }

    }
	internal void UpdateOptions(Chart chart)
	{
		// Tag and size stay as the constructor set them; only the payload is replaced.
		Data = new byte[4];
		int flag = chart.GetOptionFlags();

		if (!chart.PlotArea.HasArea() || !chart.PlotArea.HasFrame())
			flag |= 0x18;

		if (chart.ChartObjects.Count > 1)
			flag |= 0x01;
	
		Array.Copy(BitConverter.GetBytes((UInt16)flag), 0, Data, 0, 2);
		chart.SetOptionFlags((byte)flag);
		switch (chart.PlotEmptyCellsType)
		{
			case PlotEmptyCellsType.Zero:
				Data[2] = 1;
				break;
			case PlotEmptyCellsType.Interpolated:
				Data[2] = 2;
				break;
		}
	}
}
