/*
 * Builds a 22-byte tagged record from a series group's split settings. Byte 0 holds the chart
 * kind, byte 1 a flag and byte 2 the split type. The split value goes to offset 4, 6 or 12
 * depending on its type, and bncl and bnci go to offsets 8 and 10.
 */
using System;
using Aspose.Cells.Charts;

internal sealed class PieSplitRecord : TaggedBlock
{
	internal PieSplitRecord(SeriesGroup3 group)
	{
		SetTag(4193);
		SetSize(22);
		Data = new byte[22];
		// Chart types other than PiePie and PieBar leave byte 0 at zero.
		switch (group.bnbr())
		{
		case ChartType.PiePie:
			Data[0] = 1;
			break;
		case ChartType.PieBar:
			Data[0] = 2;
			break;
		}
		if (group.bncp())
		{
			Data[1] = 1;
		}
		else
		{
			Data[1] = 0;
		}
		switch (group.bncm())
		{
		case ChartSplitType.PercentValue:
			Data[2] = 2;
			// Percent and position values are cast to a 2-byte ushort and a plain value to an
			// 8-byte double; the custom type writes no value.
			Array.Copy(BitConverter.GetBytes((ushort)group.bncn()), 0, Data, 6, 2);
			break;
		case ChartSplitType.Position:
			Data[2] = 0;
			Array.Copy(BitConverter.GetBytes((ushort)group.bncn()), 0, Data, 4, 2);
			break;
		case ChartSplitType.Value:
			Data[2] = 1;
			Array.Copy(BitConverter.GetBytes((double)group.bncn()), 0, Data, 12, 8);
			break;
		case ChartSplitType.Custom:
			Data[2] = 3;
			break;
		}
		Array.Copy(BitConverter.GetBytes((ushort)group.bncl()), 0, Data, 8, 2);
		Array.Copy(BitConverter.GetBytes((ushort)group.bnci()), 0, Data, 10, 2);
	}
}
