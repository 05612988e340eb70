/*
 * Fills a 12-byte chart line format: red, green and blue in bytes 0 to 2, style in byte 4, weight
 * in bytes 6 and 7 (0xFFFF for hairline), flags in byte 8 and a palette index in byte 10. The
 * constructor's defaults use the same weight, flags 9 and index 0x4D (77) that SetLine writes for
 * an automatic line. The other Set methods overwrite single fields for particular chart parts. One
 * SetLine overload handles hidden lines and per-series default colors, the other tick-label
 * drawing.
 */
using System;
using Aspose.Cells.Xls;
using Aspose.Cells.Drawing;
using Aspose.Cells.Charts;
using Aspose.Cells.Charts.Internal;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Record
{
	internal class LineFormatRecord : BIFFRecord
	{
		/// <summary>
		/// Turns a line color into the index stored in byte 10.
		/// </summary>
		Palette palette;
		Aspose.Cells.Drawing.Line line;

		internal LineFormatRecord(Palette palette)
		{
			this.palette = palette;
			Identifier = XlsRecordConstants.TYPE_LINEFORMAT;
			Length = 12;
			data = new byte[12];
			data[6] = 0xFF; data[7] = 0xFF;
			data[8] = 9;
			data[10] = 0x4D;
		}

		internal void SetStockLine()
		{
			data[0] = 0x80;
			data[1] = 0x80;
			data[2] = 0x80;
			data[6] = 0;
			data[7] = 0;
			data[8] = 0;
			data[10] = 0x17;
		}
		internal void SetLabelLine()
		{
			data[6] = 0;
			data[7] = 0;
			data[8] = 1;
			data[10] = 0x4F;      
		}
		internal void SetNoLine()
		{
			data[4] = 5;
			data[8] = 8;
			data[10] = 0x4d;         
		}
		internal void SetChartLineFormat()
		{
			data[8]=0;
			data[10]=0x4f;
		}

		internal void SetLine(Aspose.Cells.Drawing.Line line, int seriesIndex)
		{
			this.line = line;
			// A hidden line gets style 5, flags 8 and index 77, and returns before the IsAuto bit
			// is applied.
			if (!this.line.IsVisible)
			{
				data[4] = 5;
				data[6] = 0xFF; data[7] = 0xFF;
				data[8] = 8;
				data[10] = 77;
				return;
			}

            if (!PalColorUtil.IsEmpty(this.line.Color))
			{
                // Uses an exact palette entry when one exists, otherwise MatchColor's result;
                // either way the actual RGB is stored with it.
                int index = palette.IndexOf(this.line.Color);
                if (index != -1)
				{
                    data[0] = this.line.Color.R;
                    data[1] = this.line.Color.G;
                    data[2] = this.line.Color.B;
					data[10] = (byte)index;
					data[8] = (byte)0;
				}
				else
				{
                    System.Drawing.Color color = this.line.Color;
                    index = palette.MatchColor(color);
                    data[0] = this.line.Color.R;
                    data[1] = this.line.Color.G;
                    data[2] = this.line.Color.B;
					data[10] = (byte)index;
					data[8] = (byte)0;
				}
			}
			else 
			{
				if (line.IsAuto)
				{
					data[0] = 0;
					data[1] = 0;
					data[2] = 0;
					data[10] = 77;
					data[8] = 9;
				}
				else
				{
					// A manual line without a color takes one by series: index (32 + seriesIndex)
					// mod 56, so series 30 gets 62 mod 56 = 6.
					int index = 32 + seriesIndex;
					index %= 56;
					data[10] = (byte)index;
					data[8] = (byte)0;
				}
			}

			data[4] = (byte)this.line.Style;
            if (this.line.Weight == WeightType.HairLine)
			{
				data[6] = 0xFF; data[7] = 0xFF;
			}
			else
			{
				data[6] = (byte)this.line.Weight;
				data[7] = (byte)0;
			}
			// Set last, so bit 0x1 follows IsAuto whatever earlier branches wrote to byte 8.
			if (this.line.IsAuto) data[8] |= 0x1; else data[8] &= 0xFE;
		}

		/// <summary>
		/// When drawTickLabels is set, byte 8 becomes 4 for a colored line, a hidden line or any
		/// nonzero style, before the IsAuto bit is applied. A color that MatchColor cannot map (-1)
		/// leaves the constructor's color fields as they were.
		/// </summary>
		internal void SetLine(Aspose.Cells.Drawing.Line line, bool drawTickLabels)
		{
			this.line = line;
            if (!PalColorUtil.IsEmpty(this.line.Color))
			{
                System.Drawing.Color color = this.line.Color;
				int index = palette.IndexOf(color);
				if (index != -1)
				{
                    data[0] = this.line.Color.R;
                    data[1] = this.line.Color.G;
                    data[2] = this.line.Color.B;
					data[10] = (byte)index;
					// Keeps only the low three flag bits.
					data[8] &= 7;
                    if (drawTickLabels) data[8] = 4;
				}
				else
				{
                    index = palette.MatchColor(color);
                    if (index != -1)
					{
                        data[0] = this.line.Color.R;
                        data[1] = this.line.Color.G;
                        data[2] = this.line.Color.B;
						data[10] = (byte)index;
						data[8] &= 7;
                        if (drawTickLabels) data[8] = 4;
					}
				}
			}
			else
			{
				data[0] = 0;
				data[1] = 0;
				data[2] = 0;
				data[10] = 77;
				data[8] = 9;
			}
			data[4] = (byte)this.line.Style;
			if (!this.line.IsVisible)
			{
				data[4] = 5;
                if (drawTickLabels) data[8] = 4;
			}

			// Example: drawTickLabels true with style 1 sets byte 8 to 4, and an automatic line
			// then ends at 5.
			if (data[4] != 0 ) 
				if ( drawTickLabels)

					data[8] = 4 ; 

            if (this.line.Weight == WeightType.HairLine)
			{
				data[6] = 0xFF; data[7] = 0xFF;
			}
			else
			{
				data[6] = (byte)this.line.Weight;
				data[7] = (byte)0;
			}
			if (this.line.IsAuto) data[8] |= 0x1; else data[8] &= 0xFE;
		}

		internal void SetDisplayUnitLabel()
		{
			data[8] = 0;
		}
		
	}
}
