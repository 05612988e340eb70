/*
 * Builds the 16-byte chart area-format record. It holds foreground RGB at bytes 0-2, background
 * RGB at 4-6, pattern at 8, flags at 10, and palette indices for foreground and background at 12
 * and 14. The constructor writes defaults that the Set methods patch. Assigning Area runs SetArea,
 * which matches both colors against the palette and sets the flags from the formatting type and
 * fill pattern. HasGelFrame then reports whether a transparent fill or a color missing from the
 * palette was seen.
 */
using System;
using System.Drawing;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Record
{
	/// <summary>
	/// Represents AREAFORMAT excel biff record.
	/// </summary>
	internal class AreaFormatRecord : BIFFRecord
	{
		/// <summary>
		/// palette turns colors into indices. hasGelFrame only becomes true inside SetArea and is
		/// never reset, so a second assignment of Area keeps an earlier true.
		/// </summary>
		Palette palette;
		Aspose.Cells.Drawing.Area area;
		bool hasGelFrame = false;
		/// <summary>
		/// Defaults are a white foreground, pattern 1, the automatic flag, foreground index 0x4E
		/// and background index 0x4D.
		/// </summary>
		internal AreaFormatRecord(Palette palette)
		{
			this.palette = palette;
			Identifier = 0x100A;
			Length = 16;

			data = new byte[Length];
			data[0] = 0xff;
			data[1] = 0xff;
			data[2] = 0xff;

			data[8] = 0x01;

			data[10] = 0x1;//automatic=1
			data[12] = 0x4E;//noFill=0x4E
			data[14] = 0x4D;
		}

		/// <summary>
		/// Black foreground, pattern 0 and foreground index 0x4D; the automatic flag is left as it
		/// was.
		/// </summary>
		internal void SetStock()
		{
			data[0] = 0x00;
			data[1] = 0x00;
			data[2] = 0x00;

			data[8] = 0x00;

			data[12] = 0x4D;
		}

		internal void SetLabelArea()
		{
			data[0] = 0x99;
			data[1] = 0x99;

			data[4] = 0xff;
			data[5] = 0xff;
			data[6] = 0xff;

			data[12] = 0x18;
			data[14] = 0x09;
		}
		internal void SetAuto()
		{
			data[0] = 0x00;
			data[1] = 0x00;
			data[2] = 0x00;
			data[10] = 0x01;
		}

		/// <summary>
		/// Only type 1 sets flag bit 0x2; it is ORed in, so the other flags stay.
		/// </summary>
		internal void SetRectangle(int type)
		{
			if (type == 1)
			{
				data[10] |= 0x02;
			}
		}
		internal Aspose.Cells.Drawing.Area Area
		{
			get { return area; }
			// Each assignment rewrites colors, pattern and flags from the new area.
			set
			{
				area = value;
				SetArea();
			}
		}

		internal bool HasGelFrame
		{
			get { return hasGelFrame; }
		}

		private void SetArea()
		{
			bool formattingNone = (area.Formatting == FormattingType.None);

			Color fColor = area.ForegroundColor;
			Color bColor = area.BackgroundColor;
			double transparency = area.Transparency;
			// An empty foreground with a set background falls back to white, so the foreground
			// branch below still runs.
			if (!PalColorUtil.IsEmpty(fColor))
			{//ok
			}
			else if (!PalColorUtil.IsEmpty(bColor)) fColor = Color.White;

			// Transparency strictly between 0 and 1 marks a gel frame; the values 0 and 1 do not.
			if (transparency > 0 && transparency < 1)
			{
				hasGelFrame = true;
			}

			int index;
			// A foreground found in the palette writes its RGB and index and clears the automatic
			// bit, and an index below 9 also marks a gel frame. A foreground not in the palette
			// marks a gel frame and takes MatchColor's index with its own RGB, or white with 0x4E
			// if nothing matches.
			if (!formattingNone && !PalColorUtil.IsEmpty(fColor))
			{
				index = palette.IndexOf(fColor);
				if (index != -1)
				{
					data[0] = fColor.R;
					data[1] = fColor.G;
					data[2] = fColor.B;
					data[12] = (byte)index;
					data[10] &= 0xFE;

					if (index < 9) hasGelFrame = true;
				}
				else
				{
					hasGelFrame = true;
					// User custom palette color with no gel
					index = palette.MatchColor(fColor);
					if (index != -1)
					{
						data[0] = fColor.R;
						data[1] = fColor.G;
						data[2] = fColor.B;
						data[12] = (byte)index;
						data[10] &= 0xFE;
					}
					else
					{
						data[0] = 0xff;
						data[1] = 0xff;
						data[2] = 0xff;
						data[12] = 0x4e;
					}
				}
			}
			else
			{
				data[0] = 0xff;
				data[1] = 0xff;
				data[2] = 0xff;
				data[12] = 0x4e;
			}

			// The background follows the same path without MatchColor. A color missing from the
			// palette marks a gel frame and writes black with 0x4D, the same as no background.
			if (!formattingNone && !PalColorUtil.IsEmpty(bColor))
			{
				index = palette.IndexOf(bColor);
				if (index != -1)
				{
					data[4] = bColor.R;
					data[5] = bColor.G;
					data[6] = bColor.B;
					data[14] = (byte)index;
					data[10] &= 0xFE;
				}
				else
				{
					hasGelFrame = true;
					data[4] = 0;
					data[5] = 0;
					data[6] = 0;
					data[14] = 0x4d;
				}
			}
			else
			{
				data[4] = 0;
				data[5] = 0;
				data[6] = 0;
				data[14] = 0x4d;
			}

			// For these three types byte 10 is assigned outright, which replaces the automatic-bit
			// changes above; this is why invert-if-negative is applied after it.
			switch (area.Formatting)
			{
				case FormattingType.None:
					data[8] = 0x00;
					data[10] = 0x00;
					break;
				case FormattingType.Custom:
					data[8] |= 0x01;
					data[10] = 0x00;
					break;
				case FormattingType.Automatic:
					data[10] = 0x01;
					break;
			}

			// The pattern then overwrites byte 8, including the 0x01 set for Custom.
			if ((area.GetInternalFillFormat() != null) && area.FillFormat.FillType == FillType.Pattern) SetPattern();

			if (area.InvertIfNegative)
			{
				data[10] |= (0x2);
			}
		}

		/// <summary>
		/// Maps the fill pattern to a pattern code in byte 8; patterns not listed leave byte 8
		/// unchanged. It reads the area field, so Area must be assigned first.
		/// </summary>
		internal void SetPattern()
		{
			if ((area.GetInternalFillFormat() != null) && area.FillFormat.FillType == FillType.Pattern)
			{
				switch (area.FillFormat.Pattern)
				{
					case FillPattern.Gray5:
					case FillPattern.Gray10:
						data[8] = 0x12;
						break;
					case FillPattern.Gray20:
					case FillPattern.SmallConfetti:
					case FillPattern.DottedDiamond:
						data[8] = 0x11;
						break;
					case FillPattern.Gray25:
						data[8] = 0x04;
						break;
					case FillPattern.Gray30:
					case FillPattern.Gray40:
					case FillPattern.LargeConfetti:
						data[8] = 0x10;
						break;
					case FillPattern.Gray50:
						data[8] = 0x02;
						break;
					case FillPattern.Gray60:
					case FillPattern.Gray70:
					case FillPattern.Gray75:
					case FillPattern.Gray80:
					case FillPattern.Gray90:
						data[8] = 0x03;
						break;
					case FillPattern.LightDownwardDiagonal:
					case FillPattern.DashedDownwardDiagonal:
					case FillPattern.ZigZag:
					case FillPattern.Wave:
					case FillPattern.DiagonalBrick:
					case FillPattern.DottedGrid:
					case FillPattern.Shingle:
					case FillPattern.OutlinedDiamond:
						data[8] = 0x0D;
						break;
					case FillPattern.LightUpwardDiagonal:
					case FillPattern.DashedUpwardDiagonal:
					case FillPattern.Weave:
					case FillPattern.Divot:
						data[8] = 0x0E;
						break;
					case FillPattern.DarkDownwardDiagonal:
					case FillPattern.WideDownwardDiagonal:
						data[8] = 0x07;
						break;
					case FillPattern.DarkUpwardDiagonal:
					case FillPattern.WideUpwardDiagonal:
						data[8] = 0x08;
						break;
					case FillPattern.LightVertical:
					case FillPattern.NarrowVertical:
					case FillPattern.DashedVertical:
						data[8] = 0x0C;
						break;
					case FillPattern.LightHorizontal:
					case FillPattern.NarrowHorizontal:
					case FillPattern.DashedHorizontal:
						data[8] = 0x0B;
						break;
					case FillPattern.DarkVertical:
						data[8] = 0x06;
						break;
					case FillPattern.DarkHorizontal:
						data[8] = 0x05;
						break;
					case FillPattern.HorizontalBrick:
					case FillPattern.SmallGrid:
					case FillPattern.LargeGrid:
						data[8] = 0x0F;
						break;
					case FillPattern.Plaid:
					case FillPattern.Sphere:
					case FillPattern.SmallCheckerBoard:
					case FillPattern.LargeCheckerBoard:
					case FillPattern.SolidDiamond:
						data[8] = 0x09;
						break;
					case FillPattern.Trellis:
						data[8] = 0x0A;
						break;
				}
			}
		}
	}
}
