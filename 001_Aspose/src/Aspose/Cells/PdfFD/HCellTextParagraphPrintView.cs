/*
 * Print-view paragraph that splits a cell's data format runs into lines within the available
 * width. For wrapped text it drops trailing blank runs, and Draw then emits each line's segments
 * as glyph runs onto a canvas. Draw relies on the offsets set by the base class alignment pass. It
 * widens asterisk fill runs to fill the leftover width and shifts the following segments
 * accordingly. Single characters in vertical text are drawn inside a rotated sub-canvas. An
 * accounting underline is drawn once across the cell, and the per-segment underlines are turned
 * off.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Rendering;
using Aspose.Cells.Internal.Rendering.TrueType;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.OpenXML;

namespace Aspose.Cells.PdfFD
{
	internal class HCellTextParagraphPrintView : HCellTextParagraph
	{
		internal HCellTextParagraphPrintView(CellInfo cellInfo, float WidthPixel, float HeightPixel, float fontScale, double[] scale)
			: base(cellInfo, WidthPixel, HeightPixel, fontScale, scale)
		{
		}
		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		protected override void AddLinesInParagraph(double[] scale)
		{
			//calculate the avaliable width for this cell text.			
			float padding = cellInfo.IndentValue * gDpi / 72f;
			float availableWidth = CellWidth - padding;

			if(IsHDistuributed(cellInfo.CellStyle))
				availableWidth -= padding;

			// The loop stops only once DataFormatRuns is empty, so building and initialising each
			// line has to consume runs from that list.
			while (cellInfo.DataFormatRuns.Count > 0)
			{
				HLineInParagraphPrintView line = new HLineInParagraphPrintView(Lines.Count == 0, newLineByCR, availableWidth, CellHeight, cellInfo, mFontScale, scale);
				line.Visitor = Visitor;
				line.ImgOpt = ImgOpt;
				line.Init();
				Lines.Add(line);
			}
		}

		protected override float GetFontSize(double size, float fontScale)
		{
			return CalculatePrintViewFontSize(size, fontScale);
		}

		protected override void RemoveEndSpaces(CellInfo cellInfo)
		{
			System.Collections.ArrayList dfrs = cellInfo.DataFormatRuns;
			if (cellInfo.CellStyle != null && cellInfo.CellStyle.IsTextWrapped)
			{
				
				DataFormatRun dfr;
				// Walks backward and stops at index 1, so the first run is never removed.
				for (int i = dfrs.Count - 1; i > 0; i--)
				{
					dfr = (DataFormatRun)dfrs[i];
					// Because && binds tighter than ||, the right-to-left sheet check applies only
					// to the UnderLine branch. Whitespace-only text runs are removed regardless of
					// direction.
					if (dfr.type == DataFormatRunType.NormalText && dfr.Text != null && dfr.Text.TrimEnd().Length == 0 
						|| dfr.type == DataFormatRunType.UnderLine 
								&& (cellInfo.CellStyle.HorizontalAlignment == TextAlignmentType.Right 
									|| cellInfo.CellStyle.HorizontalAlignment == TextAlignmentType.Center 
									&& !cellInfo.Asterisk)
							&& !cellInfo.SheetDisplayRightToLeft)
					{
						DataFormatRun prefix = (DataFormatRun)dfrs[i - 1];
						// A blank run that directly follows a line break is kept, and trimming
						// stops there.
						if (prefix.type == DataFormatRunType.NewLine)
						{
							break;
						}
						else
						{
							dfrs.RemoveAt(i);
						}
					}
					else
					{
						break;
					}
				}

			}
		}

		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal override void Draw(GarmenixCanvas canvas)
		{
			GarmenixGlyphs lastDrawGlyphs;
			GarmenixCanvas canvasRotated = null;
			GlyphsFont font;
			Color fontColor;
			float size;
			float previousAsteriskRemind = 0;
			bool drawAccountingUnderLine = DrawAccountingUnderLine(canvas);

			for (int i = 0; i < Lines.Count; i++)
			{
				LineInParagraph block = (LineInParagraph)Lines[i];

				// Justify-distributed lines have a gap before the first segment, so the span
				// multiplier starts at 1.
				int index = IsJustifyDistributed() ? 1 : 0;
				float x = block.XOffset;
				foreach(SegInLine sil in block.DFRList)
				{
					if (sil == null)
					{
						continue;
					}
					size = GetFontSize(sil.dfr.Font.DoubleSize, mFontScale);
					if (sil.dfr.Font.IsSubscript || sil.dfr.Font.IsSuperscript)
					{
						size *= gSuperOrSubScriptFontScale;
					}

					//Asterisk
					if (sil.dfr.type == DataFormatRunType.Asterisk)
					{
						float cellWidth = CellWidth / gDpi * 72;
						// A single-space asterisk run draws nothing. Otherwise its text is
						// repeated as many whole times as fit in the leftover width. For example,
						// 20 pt left with a 6 pt text gives 3 copies, 18 pt wide, which are added
						// to ContentWidthPt.
						if (sil.dfr.Text == " ")
						{
							sil.dfr.Text = "";
						}
						else
						{
							float asteriskRemind = cellWidth - 3f - ContentWidthPt;
							string prefixText = sil.dfr.Text;
							sil.dfr.Text = "";
							if (asteriskRemind > 0)
							{
								TTFont ttf = FontConfigsHelper.GetFontCache().FetchFont(sil.dfr.Font.Name, sil.dfr.Font.GetFontStyle(), false);
								float textWidth = ttf.GetTextWidthPoint(prefixText, size);
								int num = (int)(asteriskRemind / textWidth);
								for (int s = 0; s < num; s++)
								{
									sil.dfr.Text = sil.dfr.Text + prefixText;
								}
								sil.width = textWidth * num;
								ContentWidthPt += sil.width;
							}
						}


						// Holds the width still unfilled after the asterisk run, clamped at 0.
						// Non-asterisk segments are shifted right by it so that they end at the
						// right edge.
						previousAsteriskRemind = cellWidth - 3f - ContentWidthPt;
						if (previousAsteriskRemind < 0.0)
						{
							previousAsteriskRemind = 0.0f;
						}
						// Once padded, the content is treated as filling the whole cell, which
						// later RTL mirroring relies on.
						if ((double)ContentWidthPt < (double)cellWidth)
						{
							Asterisked = true;
							ContentWidthPt = cellWidth;
						}
					}

					fontColor = Color.FromArgb(sil.dfr.Font.Color.ToArgb());
					System.Drawing.FontStyle styleFlag = sil.dfr.Font.GetFontStyle();

					sil.dfr.Text = sil.dfr.Text.Replace('\r',' ');


					string text = sil.dfr.Text;
					// Empty text is still drawn when it is underlined, so the underline appears.
					if (text.Length == 0 && sil.dfr.Font.Underline == FontUnderlineType.None)
						continue;

					float preOriginX = 0;

					font = GlyphsFont.FetchFont(sil.dfr.Font.Name, size, styleFlag);
					if (cellInfo.IsRTL)
					{
						//RTL
						preOriginX = ContentWidthPt - (block.XOffset + sil.xOffset + sil.width) - index * block.WordSpan;
						lastDrawGlyphs = new GarmenixGlyphs(font, fontColor, new PointF(preOriginX, block.YOffset - block.BaseLine), text, sil.dfr.Font.IsSuperscript, sil.dfr.Font.IsSubscript);
						lastDrawGlyphs.LineDescent = block.LineDescent;
					}
					else
					{
						float leftEdge = block.XOffset + sil.xOffset;
						preOriginX = leftEdge;

						if (hAlignment == TextAlignmentType.Distributed || hAlignment == TextAlignmentType.Justify)
						{
							lastDrawGlyphs = new GarmenixGlyphs(font, fontColor, new PointF(leftEdge + index * block.WordSpan, block.YOffset - block.BaseLine), text, sil.dfr.Font.IsSuperscript, sil.dfr.Font.IsSubscript);
							canvasRotated = HandleVerticalText(block, sil, lastDrawGlyphs);
						}
						else
						{
							// The asterisk segment starts at the running x, and other segments are
							// pushed right by the leftover fill width. NextLeft records where this
							// segment ends.
							lastDrawGlyphs = new GarmenixGlyphs(font, fontColor, new PointF(sil.dfr.type == DataFormatRunType.Asterisk ? x : x + previousAsteriskRemind, block.YOffset - block.BaseLine), text, sil.dfr.Font.IsSuperscript, sil.dfr.Font.IsSubscript);
							canvasRotated = HandleVerticalText(block, sil, lastDrawGlyphs);
							x += sil.width;
							lastDrawGlyphs.NextLeft = x + previousAsteriskRemind;
						}

						lastDrawGlyphs.LineDescent = block.LineDescent;
					}
					lastDrawGlyphs.FontUnderlineType = sil.dfr.Font.Underline;
					// When one accounting underline is drawn across the cell, underlining on each
					// glyph run is turned off so it is not drawn twice.
					if (drawAccountingUnderLine)
					{
						lastDrawGlyphs.FontUnderlineType = FontUnderlineType.None;
					}
					else
						lastDrawGlyphs.FontUnderlineType = sil.dfr.Font.Underline;

					// UnderLine runs only take up width and are never added. A rotated wrapper,
					// when there is one, is added in place of the plain glyphs.
					if (sil.dfr.type != DataFormatRunType.UnderLine)
					{
						if (canvasRotated != null)
						{
							canvas.Add(canvasRotated);
							canvasRotated = null;
						}
						else
						{
							canvas.Add(lastDrawGlyphs);
						}
					}
					index++;
				}
			}
		}
		private GarmenixCanvas HandleVerticalText(LineInParagraph lip, SegInLine sil, GarmenixGlyphs garmenixGlyphs)
		{
			GarmenixCanvas canvasRotated = null;
			string text = garmenixGlyphs.Text;
			// Only a single character in vertical (255) text that RenderingUtil marks for rotation
			// is wrapped. In every other case this returns null.
			if (cellInfo.CellStyle.RotationAngle == 255 && text.Length == 1 && RenderingUtil.IsCharNeedRotateInVertical(text[0]))
			{
				float x = garmenixGlyphs.Origin.X;
				// Centers the rotated character vertically in its line by using half the line
				// height and half the segment width.
				float y = lip.YOffset - lip.LineHeightPt / 2f - sil.width / 2f;
				if (hAlignment == TextAlignmentType.Center)
					x -= (lip.LineHeightPt - lip.LineWidthPt) / 2;
				else if (hAlignment == TextAlignmentType.Right)
					x -= garmenixGlyphs.SizePrintView.Height - lip.LineWidthPt;
				canvasRotated = new GarmenixCanvas();
				// Translates to the target point and then rotates 90 degrees about it. The glyph
				// origin is reset so that it is positioned relative to that point.
				canvasRotated.RenderTransform = new Matrix(1, 0, 0, 1, x, y);
				canvasRotated.RenderTransform.RotateAt(90, new PointF(0, 0));
				garmenixGlyphs.Origin = new PointF(0, -lip.BaseLine);
				canvasRotated.Add(garmenixGlyphs);
			}
			return canvasRotated;

		}
		private bool DrawAccountingUnderLine(GarmenixCanvas canvas)
		{
			if (!IsManuallyAccountingUnderline())
				return false;

			Font font = cellInfo.CellStyle.Font;
			Color fontColor = Color.FromArgb(font.Color.ToArgb());
			// The font size is kept at 0.1 or above so that fetching the font never receives zero.
			float size = Math.Max(0.1f, GetFontSize(font.DoubleSize, mFontScale));
			if (font.IsSubscript || font.IsSuperscript)
			{
				size *= gSuperOrSubScriptFontScale;
			}
			GlyphsFont gFont = GlyphsFont.FetchFont(font.Name, size, font.GetFontStyle());
			LineInParagraph lip = (LineInParagraph)Lines[Lines.Count - 1];
			// The underline starts 2 pt in for right alignment and 1 pt in otherwise. Leading and
			// trailing UnderLine runs on the last line move its ends inward by their widths.
			float left = hAlignment == TextAlignmentType.Right ? 2 : 1, right = 1f;
			if (lip.DFRList.Count > 0)
			{
				SegInLine sil = (SegInLine)lip.DFRList[0];
				if (sil.dfr.type == DataFormatRunType.UnderLine)
					left += sil.width;
			}
			// The trailing run is checked only when there is more than one segment, so one run is
			// not counted at both ends.
			if (lip.DFRList.Count > 1)
			{
				SegInLine sil = (SegInLine)lip.DFRList[lip.DFRList.Count - 1];
				if (sil.dfr.type == DataFormatRunType.UnderLine)
					right += sil.width;
			}
			GarmenixGlyphs garmenixGlyphs = new GarmenixGlyphs(gFont, fontColor, new PointF(left, lip.YOffset - lip.BaseLine), "", font.IsSuperscript, font.IsSubscript);
			float width;
			// A single-column or merged cell uses its own pixel width. Otherwise the cell's column
			// width in points, scaled by scale[0], is used.
			if (cellInfo.ColumnSpan == 1 || cellInfo.IsMerged)
			{
				width = CellWidth / CellTextParagraph.gDpi * 72;
			}
			else
			{
				width = (float)(PdfHelper.GetColumnWidthPoint(cellInfo.Cell.InCells, cellInfo.ColumnIndex) * scale[0]);
			}
			// The empty glyph run carries only the underline, which reaches from left to NextLeft.
			garmenixGlyphs.NextLeft = width - right;
			garmenixGlyphs.FontUnderlineType = font.Underline;
			canvas.Add(garmenixGlyphs);
			return true;
		}

	}
}
