/*
 * Builds a fixed 16-byte chart record for an axis display unit: the tag set at construction, the
 * unit type at byte 4, the unit value as an 8-byte double at byte 6, and a label flag at byte 14.
 */
using Aspose.Cells.Charts;
using System;

internal sealed class DisplayUnitRecord : TaggedBlock
{
	internal DisplayUnitRecord()
	{
		SetTag(2135);
	}

	internal void WriteDisplayUnit(bool isLabelShown, DisplayUnitType unitType, double customUnit)
	{
		SetSize(16);
		Data = new byte[16];
		Data[0] = 87;
		Data[1] = 8;
		Data[4] = (byte)unitType;
		double num = 0.0;
		switch (unitType)
		{
		case DisplayUnitType.None:
			num = 0.0;
			break;
		case DisplayUnitType.Hundreds:
			num = 100.0;
			break;
		case DisplayUnitType.Thousands:
			num = 1000.0;
			break;
		case DisplayUnitType.HundredThousands:
			num = 100000.0;
			break;
		case DisplayUnitType.Millions:
			num = 1000000.0;
			break;
		case DisplayUnitType.HundredMillions:
			num = 100000000.0;
			break;
		case DisplayUnitType.Billions:
			num = 1000000000.0;
			break;
		case DisplayUnitType.Trillions:
			num = 1000000000000.0;
			break;
		// Writes 255 into bytes 4 and 5 in place of the enum value and stores customUnit
		// unchanged.
		case DisplayUnitType.Custom:
			num = customUnit;
			Data[4] = (Data[5] = byte.MaxValue);
			break;
		}
		Array.Copy(BitConverter.GetBytes(num), 0, Data, 6, 8);
		if (isLabelShown)
		{
			Data[14] = 3;
		}
		else
		{
			Data[14] = 1;
		}
	}
}
[MetadataMarker]
internal sealed class MarkerClass
{
	public MarkerClass()
	{
	}
}
