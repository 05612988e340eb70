/*
 * Serializes a list of typed items into one binary record tagged 2173: a 20-byte header followed
 * by each item's encoding. WriteRecord allocates Data from ComputeRecordSize before writing, so
 * that method must predict exactly the bytes that WriteItems and WriteGradientFill emit.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Drawing;

internal sealed class ExtensionCodec : TaggedBlock
{
	internal ExtensionCodec()
	{
		SetTag(2173);
	}

	internal void WriteRecord(int type, CellExtensionData items)
	{
		SetSize(20);
		// Header of 20 plus item bytes; for example, two border colors and a 5-byte item give 20 +
		// 40 + 5 = 65.
		SetSize((short)(GetSize() + ComputeRecordSize(items)));
		Data = new byte[GetSize()];
		// Bytes 0 and 1 hold 0x7D and 0x08, which is the tag 2173 (0x087D) in little-endian order.
		Data[0] = 125;
		Data[1] = 8;
		// BitConverter follows machine byte order. The type lands at 14 and the item count at 18;
		// the other header bytes stay zero.
		Array.Copy(BitConverter.GetBytes((ushort)type), 0, Data, 14, 2);
		Array.Copy(BitConverter.GetBytes((ushort)items.Count), 0, Data, 18, 2);
		WriteItems(items, Data, 20);
	}

	/// <summary>
	/// Color kinds add 20 bytes, the two small kinds add 5 and 6, and gradients add 52 + 22 per
	/// stop, so 2 stops add 96. Kinds without a case add nothing, which matches WriteItems.
	/// </summary>
	internal static int ComputeRecordSize(CellExtensionData items)
	{
		int size = 0;
		for (int i = 0; i < items.Count; i++)
		{
			switch (items[i].Kind)
			{
			default:
				continue;
			case ColorRecordType.cost_thin:
			case ColorRecordType.cost_medium:
			case ColorRecordType.cost_dashDot:
			case ColorRecordType.cost_mediumDashDot:
			case ColorRecordType.cost_dashDotDot:
			case ColorRecordType.cost_mediumDashDotDot:
			case ColorRecordType.cost_slantDashDot:
			case ColorRecordType.cost_border:
				size += 20;
				continue;
			case ColorRecordType.cost_shapeSegmentsTextStyle:
				size += 5;
				continue;
			case ColorRecordType.cost_shapeSegmentsFillType:
				size += 6;
				continue;
			case ColorRecordType.cost_pointTextStyle:
				break;
			}
			size += (short)(52 + 22 * ((GradientFill)items[i].Value).GradientStops.Count);
		}
		return size;
	}

	internal static int WriteItems(CellExtensionData items, byte[] buffer, int offset)
	{
		for (int i = 0; i < items.Count; i++)
		{
			StateHolder item = items[i];
			// The kind byte goes first. For kinds with no case the offset does not move, so the
			// next item starts at the same position.
			buffer[offset] = (byte)item.Kind;
			switch (items[i].Kind)
			{
			case ColorRecordType.cost_thin:
			case ColorRecordType.cost_medium:
			case ColorRecordType.cost_dashDot:
			case ColorRecordType.cost_mediumDashDot:
			case ColorRecordType.cost_dashDotDot:
			case ColorRecordType.cost_mediumDashDotDot:
			case ColorRecordType.cost_slantDashDot:
			case ColorRecordType.cost_border:
				{
					buffer[offset + 2] = 20;
					CellColor2 color = (CellColor2)item.Value;
					// Type code at +4: 0 for automatic, 1 for indexed, 3 for theme and 2 for RGB.
					// The value sits at +8, and unset bytes keep the zero they got at allocation.
					switch (color.GetColorType())
					{
					case ColorType.Automatic:
					case ColorType.AutomaticIndex:
						buffer[offset + 4] = 0;
						break;
					case ColorType.IndexedColor:
						buffer[offset + 4] = 1;
						Array.Copy(BitConverter.GetBytes(color.GetIndexedValue()), 0, buffer, offset + 8, 4);
						break;
					case ColorType.Theme:
						buffer[offset + 4] = 3;
						// Tint is scaled to a short by 32767 and truncated, so 0.5 becomes 16383.
						Array.Copy(BitConverter.GetBytes((short)(color.GetTint() * 32767.0)), 0, buffer, offset + 6, 2);
						Array.Copy(BitConverter.GetBytes(color.GetIndexedValue()), 0, buffer, offset + 8, 4);
						break;
					case ColorType.RGB:
						{
							buffer[offset + 4] = 2;
							int rgb = color.GetIndexedValue();
							// RGB is stored as red, green, blue and then 255; for example,
							// 0x112233 gives 11 22 33 FF.
							buffer[offset + 8] = (byte)(rgb >> 16);
							buffer[offset + 9] = (byte)(rgb >> 8);
							buffer[offset + 10] = (byte)rgb;
							buffer[offset + 11] = byte.MaxValue;
							break;
						}
					}
					offset += 20;
					continue;
				}
			case ColorRecordType.cost_shapeSegmentsTextStyle:
				buffer[offset + 2] = 5;
				buffer[offset + 4] = (byte)item.Value;
				offset += 5;
				continue;
			case ColorRecordType.cost_shapeSegmentsFillType:
				buffer[offset + 2] = 6;
				Array.Copy(BitConverter.GetBytes((short)item.Value), 0, buffer, offset + 4, 2);
				offset += 6;
				continue;
			default:
				continue;
			case ColorRecordType.cost_pointTextStyle:
				break;
			}
			// The gradient kind leaves the switch here; WriteGradientFill returns the offset just
			// past the fill.
			offset = WriteGradientFill(buffer, offset, (GradientFill)item.Value);
		}
		return offset;
	}

	private static int WriteGradientFill(byte[] buffer, int offset, GradientFill fill)
	{
		// Writes 6 at the kind position and the body length at +2. The layout is 4 header bytes,
		// 12 bytes of fill type and angle, 32 bytes of four doubles, a 4-byte stop count and 22
		// bytes per stop, for 52 + 22n in total.
		buffer[offset] = 6;
		Array.Copy(BitConverter.GetBytes((ushort)(52 + 22 * fill.GradientStops.Count)), 0, buffer, offset + 2, 2);
		offset += 4;
		if (fill.FillType == GradientFillType.Rectangle)
		{
			buffer[offset] = 1;
			offset += 12;
			// Stored values are divided by 100000, so 50000 becomes 0.5.
			Array.Copy(BitConverter.GetBytes((double)fill.cdrx().aois / 100000.0), 0, buffer, offset, 8);
			Array.Copy(BitConverter.GetBytes((double)fill.cdrx().aoiv / 100000.0), 0, buffer, offset + 8, 8);
			Array.Copy(BitConverter.GetBytes((double)fill.cdrx().aoit / 100000.0), 0, buffer, offset + 16, 8);
			Array.Copy(BitConverter.GetBytes((double)fill.cdrx().aoiu / 100000.0), 0, buffer, offset + 24, 8);
		}
		else
		{
			buffer[offset] = 0;
			Array.Copy(BitConverter.GetBytes((double)fill.Angle), 0, buffer, offset + 4, 8);
			offset += 12;
			// When cdry() is null the four doubles stay zero, but their 32 bytes are still skipped
			// below.
			if (fill.cdry() != null)
			{
				Array.Copy(BitConverter.GetBytes((double)fill.cdry().aois / 100000.0), 0, buffer, offset, 8);
				Array.Copy(BitConverter.GetBytes((double)fill.cdry().aoiv / 100000.0), 0, buffer, offset + 8, 8);
				Array.Copy(BitConverter.GetBytes((double)fill.cdry().aoit / 100000.0), 0, buffer, offset + 16, 8);
				Array.Copy(BitConverter.GetBytes((double)fill.cdry().aoiu / 100000.0), 0, buffer, offset + 24, 8);
			}
		}
		offset += 32;
		Array.Copy(BitConverter.GetBytes(fill.GradientStops.Count), 0, buffer, offset, 4);
		offset += 4;
		for (int i = 0; i < fill.GradientStops.Count; i++)
		{
			GradientStop gradientStop = fill.GradientStops[i];
			int colorValue = gradientStop.cdsl.GetIndexedValue();
			ColorType colorType = gradientStop.cdsl.GetColorType();
			switch (colorType)
			{
			case ColorType.Automatic:
			case ColorType.AutomaticIndex:
				buffer[offset] = 0;
				break;
			case ColorType.IndexedColor:
				buffer[offset] = 1;
				break;
			case ColorType.RGB:
			{
				int blue = colorValue & 0xFF;
				int green = (colorValue & 0xFF00) >> 8;
				int red = (colorValue & 0xFF0000) >> 16;
				// Swaps red and blue so the little-endian bytes come out as red, green, blue:
				// 0x112233 becomes 0x332211, written as 11 22 33 00.
				colorValue = (blue << 16) + (green << 8) + red;
				buffer[offset] = 2;
				break;
			}
			case ColorType.Theme:
				buffer[offset] = 3;
				break;
			}
			Array.Copy(BitConverter.GetBytes(colorValue), 0, buffer, offset + 2, 4);
			// Position is divided by 100, so 50 becomes 0.5.
			Array.Copy(BitConverter.GetBytes((double)gradientStop.Position / 100.0), 0, buffer, offset + 6, 8);
			Array.Copy(BitConverter.GetBytes(gradientStop.cdsl.GetTint()), 0, buffer, offset + 14, 8);
			offset += 22;
		}
		return offset;
	}
}
