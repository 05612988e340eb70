/*
 * Lays out the lines of a cell's horizontal text paragraph in points. CalcContentSize takes the
 * widest line and the summed line heights. SetLinesAlignment then writes each line's XOffset and
 * YOffset from the cell's horizontal and vertical alignment. Angles of 0, 90, -90 and 255 use the
 * normal layout, and any other angle uses a stepped layout for slanted text. An accounting
 * underline on non-numeric text stretches the content width to the full cell.
 */
using Aspose.Cells.Rendering;
using System;


namespace Aspose.Cells.PdfFD
{
	internal abstract class HCellTextParagraph : CellTextParagraph
	{
		internal HCellTextParagraph(CellInfo cellInfo,float WidthPixel, float HeightPixel, float fontScale, double[] scale)
			: base(cellInfo,WidthPixel, HeightPixel, fontScale, scale)
		{
		}

		protected override void SetLinesAlignment(CellInfo cellInfo)
		{
			// 255 is the value that the print view's HandleVerticalText treats as vertical text,
			// so it is laid out here like unrotated text.
			if ((cellInfo.CellStyle.RotationAngle == 0) || (cellInfo.CellStyle.RotationAngle == 255) || (cellInfo.CellStyle.RotationAngle == 90) || (cellInfo.CellStyle.RotationAngle == -90))
				SetNormalLinesAlignment(cellInfo);
			else
				SetRotatedLinesAlignment(cellInfo);
		}
		private void SetRotatedLinesAlignment(CellInfo cellInfo)
		{
			// The first line sits at (0,0). Each later line moves down by the previous line's
			// height and sideways by an amount that depends on the alignment.
			float x = 0, y = 0;

			//get max line width.
			int angle = cellInfo.CellStyle.RotationAngle;
			// Converts degrees to radians, for example 45 gives π/4.
			double val = angle / 180f * Math.PI;
			float sin, cos, tan;
			float max = 0, maxH = 0;

			float lineIndex = 0;

			//get the lineindex of max width line.
			for (int i = 0; i < Lines.Count; i++)
			{
				LineInParagraph block = (LineInParagraph)Lines[i];

				if (block.LineWidthPt > max)
				{

					max = block.LineWidthPt;
					maxH = block.LineHeightPt;
					lineIndex = i;
				}
			}
			//rotate counter-clockwise.
			if (angle > 0)
			{
				sin = (float)Math.Sin(val);
				cos = (float)Math.Cos(val);
				tan = (float)Math.Tan(val);
				// Left steps by the next line's height divided by tan; at 45 degrees tan is 1, so
				// a 12 pt line shifts 12 pt. Right also adds the width difference so the line ends
				// stay aligned. Center uses w·sin + h·cos as a line's horizontal extent and moves
				// back by half the change in that extent.
				for (int i = 0; i < Lines.Count; i++)
				{
					LineInParagraph block = (LineInParagraph)Lines[i];
					block.XOffset = x;
					block.YOffset = y;
					// The last line gets its offsets but has no successor, so the loop stops
					// before reading Lines[i + 1].
					if (i == Lines.Count - 1)
					{
						break;
					}
					y += block.LineHeightPt;
					LineInParagraph block2 = (LineInParagraph)Lines[i + 1];
					switch (hAlignment)
					{
						case TextAlignmentType.Left:
							x += block2.LineHeightPt / tan;
							break;
						case TextAlignmentType.Right:
							x += block.LineWidthPt - block2.LineWidthPt + block.LineHeightPt / tan;
							break;
						case TextAlignmentType.Center:
							float oldWidth = block.LineWidthPt * sin + block.LineHeightPt * cos;
							float newWidth = block2.LineWidthPt * sin + block2.LineHeightPt * cos;
							x += block2.LineHeightPt / tan;
							x -= (newWidth - oldWidth) * 0.5f / sin;
							break;
						default:
							x += block2.LineHeightPt / tan;
							break;
					}
				}
			}
			else if (angle < 0)
			{
				//rotate clockwise.
				sin = (float)Math.Sin(-val);
				// The angle is negated so sin, cos and tan stay positive, and the shifts are
				// subtracted so the steps run the other way. Here, alignments other than Left and
				// Center use the Right formula.
				cos = (float)Math.Cos(-val);
				tan = (float)Math.Tan(-val);
				for (int i = 0; i < Lines.Count; i++)
				{
					LineInParagraph block = (LineInParagraph)Lines[i];
					block.XOffset = x;
					block.YOffset = y;
					if (i == Lines.Count - 1)
					{
						break;
					}
					y += block.LineHeightPt;
					LineInParagraph block2 = (LineInParagraph)Lines[i + 1];
					switch (hAlignment)
					{
						case TextAlignmentType.Left:
							x -= block.LineHeightPt / tan;
							break;
						case TextAlignmentType.Right:
							x -= block2.LineWidthPt - block.LineWidthPt + block2.LineHeightPt / tan;
							break;
						case TextAlignmentType.Center:
							float oldWidth = block.LineWidthPt * sin + block.LineHeightPt * cos;
							float newWidth = block2.LineWidthPt * sin + block2.LineHeightPt * cos;
							x -= block.LineHeightPt / tan;
							x -= (newWidth - oldWidth) * 0.5f / sin;
							break;
						default:
							x -= block2.LineWidthPt - block.LineWidthPt + block2.LineHeightPt / tan;
							break;
					}
				}
			}
		}



		private void SetNormalLinesAlignment(CellInfo cellInfo)
		{
			float x = 0f, y = 0f, wordSpacing = 0f;

			// The indent is counted as part of the content width so that RTL and right placement
			// can subtract it again.
			ContentWidthPt += cellInfo.IndentValue;
			if (IsManuallyAccountingUnderline())
				ContentWidthPt = CellWidth / gDpi * 72;

			// Converts pixels to points, for example 40 px at a gDpi of 96 gives 30 pt.
			float rowHeight = CellHeight / gDpi * 72;

			if ((vAlignment == TextAlignmentType.Distributed || vAlignment == TextAlignmentType.Justify) && Lines.Count > 0)
			{
				// Lines are spread out only when the overflow is below Lines.Count/6 times the
				// average line height. For example, 3 lines of 12 pt (36 pt) in a 60 pt row give
				// -24 < 6, so there is 12 pt between lines. A single line instead gets half of the
				// slack as a centering shift.
				float offset = Lines.Count / 6f;

				if (ContentHeightPt - rowHeight < offset * ContentHeightPt / Lines.Count)
				{
					if (Lines.Count > 1)
					{
						wordSpacing = (rowHeight - ContentHeightPt) / (Lines.Count - 1);
					}
					else if (Lines.Count == 1)
					{
						x += (rowHeight - ContentHeightPt) / 2f;
					}
					ContentHeightPt = rowHeight;
				}
			}
			// Moves the single-line centering shift into the vertical start, so the last line is
			// offset by it.
			y = x;
			// Works upward from the last line, lowering each YOffset by the heights and spacing of
			// the lines below it.
			for (int i = Lines.Count - 1; i >= 0; i--)
			{
				LineInParagraph block = (LineInParagraph)Lines[i];

				block.YOffset -= y;
				y += block.LineHeightPt + wordSpacing;

				switch (hAlignment)
				{
					case TextAlignmentType.Left:
						if (cellInfo.IsRTL)
							block.XOffset = ContentWidthPt - block.LineWidthPt - 1f - cellInfo.IndentValue;
						else
							block.XOffset = 1f + cellInfo.IndentValue;
						break;

					case TextAlignmentType.Right:
						if (Asterisk)
							block.XOffset = 1f;
						else
						{
							if (cellInfo.IsRTL)
								block.XOffset = 1f + cellInfo.IndentValue;
							else
								block.XOffset = ContentWidthPt - block.LineWidthPt - 1f - cellInfo.IndentValue;
						}
						break;

					case TextAlignmentType.CenterAcross:
					case TextAlignmentType.Center:
						block.XOffset = (ContentWidthPt - block.LineWidthPt) / 2f;
						break;

					case TextAlignmentType.Justify:

						block.XOffset = 1f;

						ContentWidthPt = CellWidth / gDpi * 72;

						// Spreads the free width (minus 3 pt of margin) over the gaps between
						// segments. Lines that end with a CR are not spread.
						if ((block.DFRList.Count >= 2) && (block.isNewLineByCR == false))
							block.WordSpan = (ContentWidthPt - 3f - block.LineWidthPt) / (block.DFRList.Count - 1);

						// A negative span leaves the loop before the last-line reset, so the
						// negative value stays in place.
						if (block.WordSpan < 0)
							break;
						if (i == Lines.Count - 1)
						{
							block.WordSpan = 0;
						}
						break;

					case TextAlignmentType.Distributed:

						block.XOffset = 1f + cellInfo.IndentValue;

						ContentWidthPt = CellWidth / gDpi * 72;

						if (block.DFRList.Count >= 2)
						{
							// When IsJustifyDistributed is true there are extra gaps before the
							// first segment and after the last. For example, with 3 segments, a
							// width of 100, no indent and a 70 pt line, the span is (100-3-70)/2 =
							// 13.5.
							int cnt = IsJustifyDistributed() ? block.DFRList.Count + 1 : block.DFRList.Count - 1;
							block.WordSpan = (ContentWidthPt - 2f * cellInfo.IndentValue - 3f - block.LineWidthPt) / cnt;
						}
						else if (block.DFRList.Count == 1)
						{
							block.XOffset = (ContentWidthPt - block.LineWidthPt) / 2f;
						}
						break;
				}
			}
		}

		protected override void CalcContentSize()
		{
			// Grows the existing ContentWidthPt and ContentHeightPt rather than starting them from
			// zero.
			foreach (LineInParagraph block in Lines)
			{
				if (ContentWidthPt < block.LineWidthPt)
				{
					ContentWidthPt = block.LineWidthPt;
				}
				ContentHeightPt += block.LineHeightPt;
			}
		}
		/// <summary>
		/// True only when there are lines and the cell, its style and its font are all present, the
		/// underline is Accounting or DoubleAccounting, and the value is not numeric.
		/// </summary>
		protected bool IsManuallyAccountingUnderline()
		{
			if (Lines.Count == 0)
				return false;
			if ((cellInfo.Cell == null) || (cellInfo.CellStyle == null) || cellInfo.CellStyle.Font == null)
				return false;
			Font font = cellInfo.CellStyle.Font;
			if ((font.Underline != FontUnderlineType.Accounting && font.Underline != FontUnderlineType.DoubleAccounting) || cellInfo.ValueType == CellValueType.IsNumeric)
				return false;
			return true;
		}
	}
}
