/*
 * Builds a fixed 30-byte chart record with tag 4126 and fills it from an Axis: tick mark kinds,
 * label position, label font color, rotation, reading order and background mode. The constructor
 * sets the defaults. ApplyAxisFormat then overwrites only the bytes and bits whose source values
 * it recognizes, so unrecognized enum values leave the defaults in place.
 */
using Aspose.Cells;
using Aspose.Cells.Charts;

internal sealed class AxisRecord : TaggedBlock
{
	internal AxisRecord()
	{
		SetTag(4126);
		SetSize(30);
		Data = new byte[30];
		// Byte 24 starts as 35, which is bits 1, 2 and 32. Later steps set or clear single bits in
		// it rather than replacing the whole byte.
		Data[26] = 77;
		Data[24] = 35;
		Data[0] = 1;
		Data[2] = 1;
		Data[3] = 1;
	}

	internal void ApplyAxisFormat(Axis axis)
	{
		// Each tick mark kind maps to 0 for None through 3 for Cross; byte 0 holds the major mark
		// and byte 1 the minor mark.
		switch (axis.MajorTickMark)
		{
		case TickMarkType.None:
			Data[0] = 0;
			break;
		case TickMarkType.Inside:
			Data[0] = 1;
			break;
		case TickMarkType.Outside:
			Data[0] = 2;
			break;
		case TickMarkType.Cross:
			Data[0] = 3;
			break;
		}
		switch (axis.MinorTickMark)
		{
		case TickMarkType.None:
			Data[1] = 0;
			break;
		case TickMarkType.Inside:
			Data[1] = 1;
			break;
		case TickMarkType.Outside:
			Data[1] = 2;
			break;
		case TickMarkType.Cross:
			Data[1] = 3;
			break;
		}
		switch (axis.TickLabelPosition)
		{
		case TickLabelPositionType.None:
			Data[2] = 0;
			break;
		case TickLabelPositionType.Low:
			Data[2] = 1;
			break;
		case TickLabelPositionType.High:
			Data[2] = 2;
			break;
		case TickLabelPositionType.NextToAxis:
			Data[2] = 3;
			break;
		}
		TickLabels tickLabels = axis.cbro();
		if (tickLabels == null)
		{
			return;
		}
		Font font = tickLabels.ccrp();
		if (font != null)
		{
			bool boolValue = false;
			int num = font.cfel(false, out boolValue);
			// A color index below zero, equal to 32767 or 32759, or paired with an empty color
			// leaves the default index 77 and no custom RGB.
			if (num >= 0 && num != 32767 && num != 32759 && !ColorHelper2.IsEmptyColor(font.Color))
			{
				// BitConverter writes in machine byte order, so on little-endian hosts the index
				// lands low byte first at offset 26.
				System.Array.Copy(System.BitConverter.GetBytes((ushort)num), 0, Data, 26, 2);
				Data[3] = 1;
				Data[4] = font.Color.R;
				Data[5] = font.Color.G;
				Data[6] = font.Color.B;
				Data[24] &= 254;
			}
		}
		// Angles outside -90..90, other than 255, leave byte 28 untouched. Negative angles are
		// stored above 90: -45 becomes 90 - (-45) = 135.
		if ((tickLabels.RotationAngle >= -90 && tickLabels.RotationAngle <= 90) || tickLabels.RotationAngle == 255)
		{
			if (tickLabels.ccrs())
			{
				Data[28] = 255;
			}
			else if (tickLabels.RotationAngle < 0)
			{
				Data[28] = (byte)(90 - tickLabels.RotationAngle);
			}
			else
			{
				Data[28] = (byte)tickLabels.RotationAngle;
			}
		}
		if (tickLabels.ccrs())
		{
			// Bits 4 and 8 of byte 24 (mask 12) encode the orientation. Every branch except a 0
			// angle with automatic rotation clears bit 32.
			Data[24] |= 4;
			Data[24] &= 223;
		}
		else
		{
			int rotationAngle = tickLabels.RotationAngle;
			switch (rotationAngle)
			{
			case -90:
				Data[24] |= 12;
				Data[24] &= 223;
				break;
			case 0:
				Data[24] &= 243;
				if (!tickLabels.IsAutomaticRotation)
				{
					Data[24] &= 223;
				}
				break;
			case 90:
				Data[24] |= 8;
				Data[24] &= 223;
				break;
			case 255:
				Data[24] |= 4;
				Data[24] &= 223;
				break;
			default:
				Data[24] &= 243;
				Data[24] &= 223;
				break;
			}
		}
		switch (tickLabels.ReadingOrder)
		{
		case TextDirectionType.LeftToRight:
			// Reading order bits are only set here, never cleared, so applying both orders in turn
			// leaves bits 64 and 128 both set.
			Data[25] |= 64;
			break;
		case TextDirectionType.RightToLeft:
			Data[25] |= 128;
			break;
		}
		switch (tickLabels.BackgroundMode)
		{
		// Background mode overwrites byte 3, including the 1 set above for a custom font color.
		case BackgroundMode.Opaque:
			Data[24] &= 253;
			Data[3] = 2;
			break;
		case BackgroundMode.Transparent:
			Data[24] &= 253;
			Data[3] = 1;
			break;
		}
	}
}
