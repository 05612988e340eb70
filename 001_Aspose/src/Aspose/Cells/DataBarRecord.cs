/*
 * Encodes a DataBar as a record payload. The plain form is record type 467 with three bytes. The
 * extended form is type 1051 with eleven bytes: four leading bytes stay zero, and the fields after
 * them add direction, axis and a bit set of border, fill and negative-bar options.
 */
using System;
using Aspose.Cells;
namespace Aspose.Cells;
internal sealed class DataBarRecord : RecordBase
{
	internal DataBarRecord(DataBar dataBar, bool extended)
	{
		RecordType2 = (ushort)(extended ? 1051 : 467);
		Payload = new byte[extended ? 11u : 3u];
		int num = (extended ? 4 : 0);
		// Lengths are stored as single bytes, so only the low byte of each survives.
		Payload[num] = (byte)dataBar.MinLength;
		Payload[num + 1] = (byte)dataBar.MaxLength;
		if (dataBar.ShowValue)
		{
			Payload[num + 2] = 1;
		}
		if (extended)
		{
			Payload[num + 3] = (byte)FormatCodeConverter.TextDirectionToCode(dataBar.Direction);
			Payload[num + 4] = (byte)FormatCodeConverter.DataBarAxisToCode(dataBar.AxisPosition);
			// Bit 0 marks a solid border, bit 1 a gradient fill, bit 2 a negative fill color and
			// bit 3 a negative border color.
			if (dataBar.BarBorder.Type == DataBarBorderType.Solid)
			{
				Payload[num + 5] |= 1;
			}
			if (dataBar.BarFillType == DataBarFillType.Gradient)
			{
				Payload[num + 5] |= 2;
			}
			if (dataBar.NegativeBarFormat.ColorType == DataBarNegativeColorType.Color)
			{
				Payload[num + 5] |= 4;
			}
			if (dataBar.NegativeBarFormat.BorderColorType == DataBarNegativeColorType.Color)
			{
				Payload[num + 5] |= 8;
			}
		}
	}
}
