/*
 * Builds a 6-byte tagged record with tag 4119. The constructor fills bytes 0–3 from an index and a
 * value. SetChartShape then writes a shape code into byte 4 and can OR in an extra flag; byte 5
 * stays zero.
 */
using System;
using Aspose.Cells.Charts;

internal sealed class ChartShapeRecord : TaggedBlock
{
	internal ChartShapeRecord(int index, int value)
	{
		SetTag(4119);
		SetSize(6);
		Data = new byte[6];
		// The index is negated before it is cut to 16 bits, so index 3 is stored as -3. Bytes are
		// written in BitConverter's byte order.
		Array.Copy(BitConverter.GetBytes((short)(-index)), 0, Data, 0, 2);
		Array.Copy(BitConverter.GetBytes((short)value), 0, Data, 2, 2);
	}

	internal void SetChartShape(ChartType chartType, bool applyFlag)
	{
		// The codes combine as bit flags: 1 marks a horizontal bar, 2 marks stacked and 4 marks
		// 100% stacked. So BarStacked gives 1|2=3 and Bar100PercentStacked gives 1|2|4=7. Byte 4
		// is assigned rather than ORed, so a listed type replaces any earlier code, while an
		// unlisted type leaves the byte unchanged.
		switch (chartType)
		{
		case ChartType.ColumnStacked:
		case ChartType.Column3DStacked:
			Data[4] = 2;
			break;
		case ChartType.Column100PercentStacked:
		case ChartType.Column3D100PercentStacked:
			Data[4] = 6;
			break;
		case ChartType.Bar:
		case ChartType.Bar3DClustered:
			Data[4] = 1;
			break;
		case ChartType.BarStacked:
		case ChartType.Bar3DStacked:
			Data[4] = 3;
			break;
		case ChartType.Bar100PercentStacked:
		case ChartType.Bar3D100PercentStacked:
			Data[4] = 7;
			break;
		case ChartType.CylinderStacked:
			Data[4] = 2;
			break;
		case ChartType.Cylinder100PercentStacked:
			Data[4] = 6;
			break;
		case ChartType.CylindricalBar:
			Data[4] = 1;
			break;
		case ChartType.CylindricalBarStacked:
			Data[4] = 3;
			break;
		case ChartType.CylindricalBar100PercentStacked:
			Data[4] = 7;
			break;
		case ChartType.ConeStacked:
		case ChartType.PyramidStacked:
			Data[4] = 2;
			break;
		case ChartType.Cone100PercentStacked:
		case ChartType.Pyramid100PercentStacked:
			Data[4] = 6;
			break;
		case ChartType.ConicalBar:
		case ChartType.PyramidBar:
			Data[4] = 1;
			break;
		case ChartType.ConicalBarStacked:
		case ChartType.PyramidBarStacked:
			Data[4] = 3;
			break;
		case ChartType.ConicalBar100PercentStacked:
		case ChartType.PyramidBar100PercentStacked:
			Data[4] = 7;
			break;
		}
		if (applyFlag)
		{
			// The flag is ORed in after the shape code. For example, BarStacked with applyFlag
			// gives 3|8=11.
			Data[4] |= 8;
		}
	}
}
