/*
 * Lays out a shape's text as print lines by overriding steps of the base paragraph view. It splits
 * the cell's formatting runs into line objects sized to the cell's width and height. It then sums
 * line sizes into ContentWidthPt and ContentHeightPt and, when the cell has a line limit, drops
 * lines that overflow. Finally it sets each line's X and Y offsets and word spacing from the
 * horizontal and vertical alignment. Font sizes use the normal-view calculation, and trailing
 * spaces are kept because RemoveEndSpaces is empty.
 */
using System;
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.PdfFD;

internal class ShapeCellTextParagraphPrintView : HCellTextParagraphPrintView
{
	internal ShapeCellTextParagraphPrintView(CellInfo cellInfo, float WidthPixel, float HeightPixel, float fontScale, double[] scale)
		: base(cellInfo, WidthPixel, HeightPixel, fontScale, scale)
	{
	}

	[JavaThrows(true)]
	protected override void AddLinesInParagraph(double[] scale)
	{
		// Converts the indent from points to device pixels; for example, an indent of 9 at a gDpi
		// of 96 gives 12.
		float num = ((float)cellInfo.IndentValue * gDpi / 72f);
		float num2 = CellWidth - num;
		if (IsHDistuributed(cellInfo.CellStyle))
		{
			// Distributed horizontal alignment takes the indent off both sides of the available
			// width.
			num2 -= num;
		}
		// Lines are created until DataFormatRuns is empty. The loop body removes nothing itself,
		// so it only ends if each new line takes runs from that list. Only the first line gets
		// true for the first constructor argument.
		while (cellInfo.DataFormatRuns.Count > 0)
		{
			ShapeLineInParagraphPrintView shapeLineInParagraphPrintView = new ShapeLineInParagraphPrintView(Lines.Count == 0, newLineByCR, num2, CellHeight, cellInfo, mFontScale, scale);
			shapeLineInParagraphPrintView.Init();
			Lines.Add(shapeLineInParagraphPrintView);
		}
	}

	protected override void CalcContentSize()
	{
		// Cell height converted from pixels to points, for comparing with the running line total.
		float contentHeightPt = CellHeight / gDpi * 72f;
		int num = 0;
		while (num < Lines.Count)
		{
			LineInParagraph lineInParagraph = (LineInParagraph)Lines[num];
			if (ContentWidthPt < lineInParagraph.LineWidthPt)
			{
				ContentWidthPt = lineInParagraph.LineWidthPt;
			}
			ContentHeightPt += lineInParagraph.LineHeightPt;
			// On overflow the first line is still kept. A later line has its height taken back and
			// is cut from that point; for example, with a 30pt cell and two 20pt lines, the total
			// goes to 40, drops back to 20, and one line remains.
			if (cellInfo.LineLimit && ContentHeightPt > contentHeightPt)
			{
				if (num == 0)
				{
					num++;
				}
				else
				{
					ContentHeightPt -= lineInParagraph.LineHeightPt;
				}
				break;
			}
			num++;
		}
		// Removes every line from the first one that did not fit.
		if (cellInfo.LineLimit && num < Lines.Count)
		{
			Lines.RemoveRange(num, Lines.Count - num);
		}
	}

	protected override float GetFontSize(double size, float fontScale)
	{
		return CellTextParagraph.CalculateNormalViewFontSize(size, fontScale);
	}

	protected override void SetLinesAlignment(CellInfo cellInfo)
	{
		float num = 0f;
		float num2 = 0f;
		float num3 = 0f;
		// The indent is added to the content width here, before any offsets are computed.
		ContentWidthPt += (float)cellInfo.IndentValue;
		if (vAlignment == TextAlignmentType.Distributed)
		{
			// Vertical Distributed alignment spreads the spare height. For a 60pt cell with 40pt
			// of lines: three lines get (60-40-2)/2 = 9pt between them, and a single line is
			// pushed down by 9pt. The content height then becomes the full cell height.
			float num4 = CellHeight / gDpi * 72f;
			if (Lines.Count > 1)
			{
				num3 = (num4 - ContentHeightPt - 2f) / (float)(Lines.Count - 1);
			}
			else if (Lines.Count == 1)
			{
				num += (num4 - ContentHeightPt - 2f) / 2f;
			}
			ContentHeightPt = num4;
		}
		num2 = num;
		// Walks from the last line back to the first. Each line's YOffset is reduced by the
		// starting padding plus the heights and gaps of all lines after it.
		for (int num5 = Lines.Count - 1; num5 >= 0; num5--)
		{
			LineInParagraph lineInParagraph = (LineInParagraph)Lines[num5];
			lineInParagraph.YOffset -= num2;
			num2 += lineInParagraph.LineHeightPt + num3;
			switch (hAlignment)
			{
			case TextAlignmentType.Left:
				lineInParagraph.XOffset = cellInfo.IndentValue;
				break;
			case TextAlignmentType.Right:
				// With Asterisk set, a right-aligned line starts at 0 instead of being pushed
				// against the right edge.
				if (Asterisk)
				{
					lineInParagraph.XOffset = 0f;
				}
				else
				{
					lineInParagraph.XOffset = ContentWidthPt - lineInParagraph.LineWidthPt - (float)cellInfo.IndentValue;
				}
				break;
			case TextAlignmentType.Center:
			case TextAlignmentType.CenterAcross:
				lineInParagraph.XOffset = (ContentWidthPt - lineInParagraph.LineWidthPt) / 2f;
				break;
			// Justify stretches a line to the full cell width, minus 2pt, by spacing its runs. For
			// example, a 70pt line of 4 runs in a 100pt cell gets (100-2-70)/3 ≈ 9.33pt between
			// runs. Lines ended by a carriage return are not stretched.
			case TextAlignmentType.Justify:
				lineInParagraph.XOffset = 1f;
				ContentWidthPt = CellWidth / gDpi * 72f;
				if (lineInParagraph.DFRList.Count >= 2 && !lineInParagraph.isNewLineByCR)
				{
					lineInParagraph.WordSpan = (ContentWidthPt - 2f - lineInParagraph.LineWidthPt) / (float)(lineInParagraph.DFRList.Count - 1);
				}
				// The last line loses a non-negative word span so it keeps natural spacing; a
				// negative span is left as computed.
				if (!(lineInParagraph.WordSpan < 0f) && num5 == Lines.Count - 1)
				{
					lineInParagraph.WordSpan = 0f;
				}
				break;
			case TextAlignmentType.Distributed:
				lineInParagraph.XOffset = 1f;
				ContentWidthPt = CellWidth / gDpi * 72f;
				// Unlike Justify, Distributed also stretches lines ended by a carriage return. A
				// line with a single run is centred instead, and a negative span is clamped to 0.
				if (lineInParagraph.DFRList.Count >= 2)
				{
					lineInParagraph.WordSpan = (ContentWidthPt - 2f - lineInParagraph.LineWidthPt) / (float)(lineInParagraph.DFRList.Count - 1);
				}
				else if (lineInParagraph.DFRList.Count == 1)
				{
					lineInParagraph.XOffset = (ContentWidthPt - lineInParagraph.LineWidthPt) / 2f;
				}
				if (lineInParagraph.WordSpan < 0f)
				{
					lineInParagraph.WordSpan = 0f;
				}
				break;
			}
		}
	}

	protected override void RemoveEndSpaces(CellInfo cellInfo)
	{
	}
}
