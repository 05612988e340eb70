/*
 * Writes a fill definition into the data buffer, either as a gradient block or as a pattern code
 * followed by its colors.
 */
using System;
using Aspose.Cells;

internal sealed class WorkbookFillWriter : RecordBase
{
	//Fields
	[FieldFlag]
	protected Workbook book;
	//Constructor
	internal WorkbookFillWriter(Workbook workbook)
	{
		book = workbook;
		length = 45;
	}

	//Methods
	internal void EncodeFill(FillDefinition fill)
	{
		// The buffer is 68 fixed bytes plus 16 per gradient stop; two stops give 100 bytes, with
		// the stops starting at offsets 68 and 84.
		int size = 68;
		if (fill.Gradient != null)
		{
			size += fill.Gradient.StopColors.Length * 16;
		}
		data = new byte[size];
		GradientData gradient;
		if ((gradient = fill.Gradient) != null)
		{
			data[0] = 40;
			data[5] = 64;
			data[13] = 64;
			// Gradient layout from offset 20: a flag byte, then the angle at 24, focus X and Y at
			// 32 and 40, center X and Y at 48 and 56, and the stop count at 64, all in host byte
			// order.
			int current = 20;
			data[current] = (byte)((gradient.ShapeType == StringTable.GetString(-301288942)) ? 1 : 0);
			current += 4;
			Array.Copy(BitConverter.GetBytes((double)gradient.Angle), 0, data, current, 8);
			current += 8;
			Array.Copy(BitConverter.GetBytes(gradient.FocusX), 0, data, current, 8);
			current += 8;
			Array.Copy(BitConverter.GetBytes(gradient.FocusY), 0, data, current, 8);
			current += 8;
			Array.Copy(BitConverter.GetBytes(gradient.CenterX), 0, data, current, 8);
			current += 8;
			Array.Copy(BitConverter.GetBytes(gradient.CenterY), 0, data, current, 8);
			current += 8;
			// This local stop count hides the length field set in the constructor.
			int length = gradient.StopColors.Length;
			Array.Copy(BitConverter.GetBytes(length), 0, data, current, 4);
			current += 4;
			for (int i = 0; i < length; i++)
			{
				WriteColor(data, current, gradient.StopColors[i], 64, book);
				current += 8;
				// StopPositions must hold at least as many entries as StopColors.
				Array.Copy(BitConverter.GetBytes(gradient.StopPositions[i]), 0, data, current, 8);
				current += 8;
			}
			return;
		}
		// Pattern form: a 4-byte pattern code at offset 0, the foreground color at 4 and the
		// background color at 12.
		Array.Copy(BitConverter.GetBytes(FormatCodeConverter.BackgroundToCode(EnumStringConverter.ToBackgroundType(fill.Pattern.PatternType))), 0, data, 0, 4);
		if (fill.Pattern.PatternType != StringTable.GetString(-301365065))
		{
			WriteColor(data, 4, fill.Pattern.ForegroundColor, 64, book);
			// Solid patterns leave the background slot at offset 12 zeroed.
			if (EnumStringConverter.ToBackgroundType(fill.Pattern.PatternType) != BackgroundType.Solid)
			{
				WriteColor(data, 12, fill.Pattern.BackgroundColor, 65, book);
			}
		}
		else
		{
			WriteColor(data, 4, 64, false);
			WriteColor(data, 12, 65, false);
		}
	}
}
