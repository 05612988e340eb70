/*
 * Builds the 16-byte body of a chart area-format record from an Area. Bytes 0–2 hold the
 * foreground RGB, 4–6 the background RGB, byte 8 a pattern code, byte 10 flag bits, and bytes 12
 * and 14 the foreground and background palette indices. SetArea stores the Area and rewrites all
 * of those bytes from its colours, formatting type, pattern fill and invert-if-negative setting.
 * The small mutators patch single fields afterwards. Colours are resolved against the shared
 * palette, and any lossy step raises a flag that callers read through NeedsApproximation.
 */
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
internal sealed class AreaFormatRecord : TaggedBlock
{
	private ColorPalette2 palette;

	/// <summary>
	/// Only ever set to true, in UpdateFromArea. Once raised it stays raised for the life of the
	/// record, including across later SetArea calls.
	/// </summary>
	private bool needsApproximation;

	private Area area;

	/// <summary>
	/// Defaults are a white foreground, a black background, byte 8 and bit 0 of byte 10 set, and
	/// the same 78 and 77 index bytes that UpdateFromArea writes when no colour applies.
	/// </summary>
	internal AreaFormatRecord(ColorPalette2 palette)
	{
		this.palette = palette;
		SetTag(4106);
		SetSize(16);
		Data = new byte[16];
		Data[0] = 255;
		Data[1] = 255;
		Data[2] = 255;
		Data[8] = 1;
		Data[10] = 1;
		Data[12] = 78;
		Data[14] = 77;
	}

	internal void ClearForeground()
	{
		Data[0] = 0;
		Data[1] = 0;
		Data[2] = 0;
		Data[8] = 0;
		Data[12] = 77;
	}

	internal void ApplyDefaultPattern()
	{
		Data[0] = 153;
		Data[1] = 153;
		Data[4] = 255;
		Data[5] = 255;
		Data[6] = 255;
		Data[12] = 24;
		Data[14] = 9;
	}

	internal void ResetAutomatic()
	{
		Data[0] = 0;
		Data[1] = 0;
		Data[2] = 0;
		Data[10] = 1;
	}

	/// <summary>
	/// Only a value of exactly 1 sets bit 1 of byte 10. Any other value leaves the byte unchanged,
	/// so this never clears the bit.
	/// </summary>
	internal void MarkInverted(int value)
	{
		if (value == 1)
		{
			Data[10] |= 2;
		}
	}

	internal Area GetArea()
	{
		return area;
	}

	internal void SetArea(Area value)
	{
		area = value;
		// Rewrites every colour, index, pattern and flag byte from the new area. A null value
		// throws here because UpdateFromArea dereferences it.
		UpdateFromArea();
	}

	internal bool NeedsApproximation()
	{
		return needsApproximation;
	}

	private void UpdateFromArea()
	{
		bool noFormatting = area.Formatting == FormattingType.None;
		System.Drawing.Color foregroundColor = area.ForegroundColor;
		System.Drawing.Color backgroundColor = area.BackgroundColor;
		double transparency = area.Transparency;
		// A background with no foreground is written as white on that background, so the
		// foreground branch below takes the palette path.
		if (ColorHelper2.IsEmptyColor(foregroundColor) && !ColorHelper2.IsEmptyColor(backgroundColor))
		{
			foregroundColor = System.Drawing.Color.White;
		}
		if (transparency > 0.0 && transparency < 1.0)
		{
			needsApproximation = true;
		}
		int index;
		if (!noFormatting && !ColorHelper2.IsEmptyColor(foregroundColor))
		{
			index = palette.FindPaletteIndex(foregroundColor);
			if (index != -1)
			{
				Data[0] = foregroundColor.R;
				Data[1] = foregroundColor.G;
				Data[2] = foregroundColor.B;
				Data[12] = (byte)index;
				Data[10] &= 254;
				// Even an exact match counts as approximate when it lands on one of the first nine
				// palette slots.
				if (index < 9)
				{
					needsApproximation = true;
				}
			}
			else
			{
				needsApproximation = true;
				// With no exact match, the RGB bytes still carry the requested colour and only the
				// index byte is the nearest slot. If even that lookup fails, the white default is
				// written.
				index = palette.FindNearestIndex(foregroundColor);
				if (index != -1)
				{
					Data[0] = foregroundColor.R;
					Data[1] = foregroundColor.G;
					Data[2] = foregroundColor.B;
					Data[12] = (byte)index;
					Data[10] &= 254;
				}
				else
				{
					Data[0] = 255;
					Data[1] = 255;
					Data[2] = 255;
					Data[12] = 78;
				}
			}
		}
		else
		{
			Data[0] = 255;
			Data[1] = 255;
			Data[2] = 255;
			Data[12] = 78;
		}
		if (!noFormatting && !ColorHelper2.IsEmptyColor(backgroundColor))
		{
			index = palette.FindPaletteIndex(backgroundColor);
			if (index != -1)
			{
				Data[4] = backgroundColor.R;
				Data[5] = backgroundColor.G;
				Data[6] = backgroundColor.B;
				Data[14] = (byte)index;
				Data[10] &= 254;
			}
			else
			{
				needsApproximation = true;
				Data[4] = 0;
				Data[5] = 0;
				Data[6] = 0;
				Data[14] = 77;
			}
		}
		else
		{
			Data[4] = 0;
			Data[5] = 0;
			Data[6] = 0;
			Data[14] = 77;
		}
		// Runs after the colour code, so for these three types it overwrites byte 10 outright and
		// discards the bit-0 clears above. Custom also sets bit 0 of byte 8.
		switch (area.Formatting)
		{
		case FormattingType.None:
			Data[8] = 0;
			Data[10] = 0;
			break;
		case FormattingType.Custom:
			Data[8] |= 1;
			Data[10] = 0;
			break;
		case FormattingType.Automatic:
			Data[10] = 1;
			break;
		}
		// Done after the switch so that a pattern code replaces whatever byte 8 value the switch
		// left.
		if (area.cdhz() != null && area.FillFormat.FillType == FillType.Pattern)
		{
			ApplyPatternCode();
		}
		// Applied last so that the switch's assignment to byte 10 cannot wipe it.
		if (area.InvertIfNegative)
		{
			Data[10] |= 2;
		}
	}

	/// <summary>
	/// Maps the area's pattern fill onto a code in byte 8. It can be called on its own, so it
	/// repeats the pattern-fill check and otherwise does nothing. Patterns without a case leave
	/// byte 8 as it was. SetArea must have been called first.
	/// </summary>
	internal void ApplyPatternCode()
	{
		if (area.cdhz() == null || area.FillFormat.FillType != FillType.Pattern)
		{
			return;
		}
		switch (area.FillFormat.Pattern)
		{
		case FillPattern.Gray5:
		case FillPattern.Gray10:
			Data[8] = 18;
			break;
		case FillPattern.Gray20:
		case FillPattern.SmallConfetti:
		case FillPattern.DottedDiamond:
			Data[8] = 17;
			break;
		case FillPattern.Gray25:
			Data[8] = 4;
			break;
		case FillPattern.Gray30:
		case FillPattern.Gray40:
		case FillPattern.LargeConfetti:
			Data[8] = 16;
			break;
		case FillPattern.Gray50:
			Data[8] = 2;
			break;
		case FillPattern.Gray60:
		case FillPattern.Gray70:
		case FillPattern.Gray75:
		case FillPattern.Gray80:
		case FillPattern.Gray90:
			Data[8] = 3;
			break;
		case FillPattern.LightDownwardDiagonal:
		case FillPattern.DashedDownwardDiagonal:
		case FillPattern.ZigZag:
		case FillPattern.Wave:
		case FillPattern.DiagonalBrick:
		case FillPattern.DottedGrid:
		case FillPattern.Shingle:
		case FillPattern.OutlinedDiamond:
			Data[8] = 13;
			break;
		case FillPattern.LightUpwardDiagonal:
		case FillPattern.DashedUpwardDiagonal:
		case FillPattern.Weave:
		case FillPattern.Divot:
			Data[8] = 14;
			break;
		case FillPattern.DarkDownwardDiagonal:
		case FillPattern.WideDownwardDiagonal:
			Data[8] = 7;
			break;
		case FillPattern.DarkUpwardDiagonal:
		case FillPattern.WideUpwardDiagonal:
			Data[8] = 8;
			break;
		case FillPattern.LightVertical:
		case FillPattern.NarrowVertical:
		case FillPattern.DashedVertical:
			Data[8] = 12;
			break;
		case FillPattern.LightHorizontal:
		case FillPattern.NarrowHorizontal:
		case FillPattern.DashedHorizontal:
			Data[8] = 11;
			break;
		case FillPattern.DarkVertical:
			Data[8] = 6;
			break;
		case FillPattern.DarkHorizontal:
			Data[8] = 5;
			break;
		case FillPattern.HorizontalBrick:
		case FillPattern.SmallGrid:
		case FillPattern.LargeGrid:
			Data[8] = 15;
			break;
		case FillPattern.Plaid:
		case FillPattern.Sphere:
		case FillPattern.SmallCheckerBoard:
		case FillPattern.LargeCheckerBoard:
		case FillPattern.SolidDiamond:
			Data[8] = 9;
			break;
		case FillPattern.Trellis:
			Data[8] = 10;
			break;
		}
	}
}
