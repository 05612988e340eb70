/*
 * Builds a record with tag 2129 whose data wraps one inner chart record. Each Write method creates
 * that inner record, and WrapRecord replaces Data with it, so only the last one written remains.
 * WriteAreaFill alone serializes to the writer itself, and only when the area is shown with a
 * fill. The default header and footer write fixed 12-byte bodies instead.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;

internal sealed class LabelTextRecord : TaggedBlock
{
	internal LabelTextRecord()
	{
		SetTag((short)2129);
	}

	internal void WriteFont(Font font)
	{
		FontRecord2 fontRecord = new FontRecord2();
		fontRecord.WriteFontData(font, false);
		WrapRecord(fontRecord);
	}

	internal void WriteTextFormat(ChartLabelLayout layout)
	{
		FileHeaderWriter headerWriter = new FileHeaderWriter();
		headerWriter.WriteHeader(layout);
		WrapRecord(headerWriter);
	}

	internal void WriteAxisDisplayUnit(Axis axis, DisplayUnitLabel label)
	{
		TextLayoutRecord layoutRecord = new TextLayoutRecord();
		layoutRecord.Write(axis, label);
		WrapRecord(layoutRecord);
	}

	internal void WriteDefaultHeader()
	{
		SetSize((short)12);
		Data = new byte[12]
		{
			81,
			8,
			0,
			0,
			51,
			16,
			0,
			0,
			0,
			0,
			0,
			0
		};
	}

	internal void WriteSaveFormat(DisplayUnitLabel label, SaveFormat format)
	{
		ChartObjectData objectData = new ChartObjectData(false);
		objectData.WriteDisplayUnitLabel(label, format);
		WrapRecord(objectData);
	}

	/// <summary>
	/// Returns false with nothing written when neither a font nor a color is given; a font's color
	/// index overrides color.
	/// </summary>
	internal bool WriteFontColor(Font font, int color)
	{
		if (font == null && color == -1)
		{
			return false;
		}
		if (font != null)
		{
			color = font.GetColorIndex();
		}
		if (color != -1)
		{
			ShortRecord shortRecord = new ShortRecord(color);
			WrapRecord(shortRecord);
			return true;
		}
		return false;
	}

	internal void WriteBytes(byte[] data)
	{
		ChartLabelRecord record = new ChartLabelRecord();
		record.WriteRawBytes(data, false);
		WrapRecord(record);
	}

	internal void WriteString(string text)
	{
		SeriesNameRecord nameRecord = new SeriesNameRecord(text);
		WrapRecord(nameRecord);
	}

	internal void WriteFrameStyle(bool autoSize, ChartFrame frame)
	{
		ChartFrameFlagsRecord flagsRecord;
		if (autoSize)
		{
			flagsRecord = new ChartFrameFlagsRecord(3);
		}
		else
		{
			flagsRecord = new ChartFrameFlagsRecord(2);
		}
		flagsRecord.ApplyFrameFlags(frame);
		WrapRecord(flagsRecord);
	}

	internal void WriteLine(Line line, ColorPalette2 palette)
	{
		BorderRecord borderRecord = new BorderRecord(palette);
		borderRecord.SetLine(line, false);
		WrapRecord(borderRecord);
	}

	internal void WriteArea(Area area, ColorPalette2 palette)
	{
		AreaFormatRecord areaFormatRecord = new AreaFormatRecord(palette);
		areaFormatRecord.SetArea(area);
		WrapRecord(areaFormatRecord);
	}

	internal void WriteAreaFill(Area area, ColorPalette2 palette, BinaryStreamWriter writer)
	{
		if (area == null)
		{
			return;
		}
		if (area.IsDisplayed() && area.FillFormat.FillType != FillType.None)
		{
			AreaFormatRecord2 fillRecord = new AreaFormatRecord2();
			fillRecord.SetFill(area.FillFormat);
			WrapRecord(fillRecord);
			Serialize(writer);
		}
	}

	internal void WriteEndRecord()
	{
		AxisTypeRecord axisTypeRecord = new AxisTypeRecord();
		axisTypeRecord.Set((byte)12, 0, 0);
		WrapRecord(axisTypeRecord);
	}

	internal void WriteDefaultFooter()
	{
		SetSize((short)12);
		Data = new byte[12]
		{
			81,
			8,
			0,
			0,
			52,
			16,
			0,
			0,
			0,
			0,
			0,
			0
		};
	}

	/// <summary>
	/// Size is 8 plus the inner size, or 12 when the inner size is below 4; for example, an inner
	/// size of 10 gives 18. Bytes 0-1 are 81 and 8, which read little-endian as 2129, this record's
	/// tag. Bytes 4-5 hold the inner tag, bytes 6-7 the inner size, and the inner data starts at
	/// byte 8.
	/// </summary>
	private void WrapRecord(TaggedBlock record)
	{
		if (record.GetSize() < 4)
		{
			SetSize((short)12);
		}
		else
		{
			SetSize((short)(8 + record.GetSize()));
		}
		Data = new byte[GetSize()];
		Data[0] = 81;
		Data[1] = 8;
		Array.Copy(BitConverter.GetBytes(record.GetTag()), 0, Data, 4, 2);
		Array.Copy(BitConverter.GetBytes(record.GetSize()), 0, Data, 6, 2);
		Array.Copy(record.GetData(), 0, Data, 8, record.GetSize());
	}
}
