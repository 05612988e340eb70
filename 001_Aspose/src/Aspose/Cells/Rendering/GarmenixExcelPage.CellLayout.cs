/*
 * Builds the per-cell layout records for one worksheet row when a page is rendered. For each shown
 * column it resolves merge spans, hyperlinks, the display style (including conditional
 * formatting), the horizontal alignment, the formatted text runs and their measured width. It then
 * lets over-wide text spill into neighbouring cells. GatherCellInfos drives a row: it resets the
 * shared display-style state mDsp for that row, then calls InitCell for each column and for each
 * neighbour that overflow reaches. InitCell reads mDsp only after ApplyDisplayStyle fills it, and
 * sets the shared digitsCalculator before each GetFormattedInfo call. Values that cannot be shown
 * whole are turned into runs of '#' or split around format placeholders.
 */
using System;
using System.Collections;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Converter;
using Aspose.Cells.Format;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.OpenXML;
using Aspose.Cells.PdfFD;
using Aspose.Cells.Rendering;
using Aspose.Cells.Internal.Rendering.TrueType;
using SD = System.Drawing;

namespace Aspose.Cells.Rendering
{
	internal partial class GarmenixExcelPage : GarmenixCompositeNode
	{
		/// <summary>
		/// Builds the CellInfo for one grid position; rowObj and the cell may be null for empty
		/// positions. startRow and startColumn are the first printed row and column, used to find
		/// the first visible piece of a merge that begins outside the printed range. Covered merge
		/// cells come back early, flagged Writed, with no style or text.
		/// </summary>
		private CellInfo InitCell(Row rowObj, int rowIdx, int colIdx, int rowXf, int startRow, int startColumn, int endRow, int endColumn)
		{
			CellInfo cellInfo = new CellInfo(rowIdx, colIdx);
			cellInfo.SheetDisplayRightToLeft = Worksheet.DisplayRightToLeft;
			Cell cellOrNull = rowObj?.GetCellOrNull(colIdx);
			if (cellOrNull != null && cellOrNull.InternalCheckIsRichText())
			{
				// Marks rich text. Later checks compare this against 1 (trim trailing spaces when
				// right-aligned) and -1 (restyle a single run from the cell style).
				cellInfo.CellSSTIndex = 1;
			}
			cellInfo.Cell = cellOrNull;
			if (hyperlinkedCells != null && IsHyperlinkedCellsContainsCell(cellOrNull))
			{
				// The page number is relative to the first page of this rendering; a negative
				// result means the target lies on an earlier page, so no destination is stored.
				int num = InWhichPage(printAreas, cellInfo) - ImageOptions.PageIndex;
				if (num >= 0)
				{
					float leftMargin = (float)PageArea.LeftMargin;
					float num2 = (float)PageArea.TopMargin;
					// The stored key is page, x and y joined by underscores, with y measured from
					// the page bottom. For example, page height 842, yOffset 100 and top margin 54
					// give 688.
					mLocalHyperLinkDest[cellInfo.Cell] = PalFormatter.IntToStr(num) + "_" + (leftMargin + pdfCell.xOffset).ToString() + "_" + (float)((double)pageSize[1] - (double)(pdfCell.yOffset + num2));
				}
			}
			if (mergeAreas != null && PdfHelper.IsInMergedArea(rowIdx, colIdx, mergeAreas, out var area))
			{
				cellInfo.MergedArea = area;
				cellInfo.MergeType |= CellMergeType.Merged;
				// The cell that carries the merge spans is either the merge's own top-left cell
				// or, when the merge starts above or left of the printed range, the cell at the
				// range's start row or column. In the second case it gets NoContent so the text is
				// not drawn twice. Every other covered cell is flagged Writed and returned.
				if ((rowIdx == area.StartRow || rowIdx == startRow) && (colIdx == area.StartColumn || colIdx == startColumn))
				{
					if (rowIdx != area.StartRow || colIdx != area.StartColumn)
					{
						cellInfo.MergeType |= CellMergeType.NoContent;
					}
					cellInfo.RightColumnSpan = 0;
					int num3 = area.EndColumn;
					// A merge that runs to the sheet's column limit is clipped to the page's last
					// column. Without this the span would count columns that are never laid out.
					if (area.EndColumn >= PdfHelper.GetColumnLimit(workbook))
					{
						num3 = PageArea.ColumnBorderMax;
					}
					// Counts the columns from colIdx to the end column inclusive; for example,
					// colIdx 2 and end 5 give a span of 4. The row loop below works the same way.
					for (int i = colIdx; i <= num3; i++)
					{
						cellInfo.RightColumnSpan++;
					}
					cellInfo.RowSpan = 0;
					int num4 = area.EndRow;
					if (area.EndRow >= PdfHelper.GetRowLimit(workbook))
					{
						num4 = PageArea.RowBorderMax;
					}
					for (int j = rowIdx; j <= num4; j++)
					{
						cellInfo.RowSpan++;
					}
				}
				else
				{
					cellInfo.MergeType |= CellMergeType.Writed;
					return cellInfo;
				}
			}
			// Scans backwards, so the most recently added sheet hyperlink covering the cell wins.
			// Formula-derived hyperlinks, checked next, override it.
			for (int num5 = Worksheet.m_Hyperlinks.Count - 1; num5 >= 0; num5--)
			{
				CellArea area2 = Worksheet.m_Hyperlinks[num5].Area;
				if (rowIdx >= area2.StartRow && rowIdx <= area2.EndRow && colIdx >= area2.StartColumn && colIdx <= area2.EndColumn)
				{
					cellInfo.Hyperlink = Worksheet.m_Hyperlinks[num5];
					break;
				}
			}
			if (visualRender.HyperlinkCollectionsFromFormula != null)
			{
				HyperlinkCollection hyperlinkCollection = visualRender.HyperlinkCollectionsFromFormula[sheetIndex];
				if (hyperlinkCollection != null)
				{
					for (int num6 = hyperlinkCollection.Count - 1; num6 >= 0; num6--)
					{
						CellArea area3 = hyperlinkCollection[num6].Area;
						if (rowIdx >= area3.StartRow && rowIdx <= area3.EndRow && colIdx >= area3.StartColumn && colIdx <= area3.EndColumn)
						{
							cellInfo.Hyperlink = hyperlinkCollection[num6];
							break;
						}
					}
				}
			}
			// A merged cell takes its style from the anchor cell and the anchor row's XF.
			// Conditional style and value type are kept only on the anchor itself. These mDsp
			// fields must be read before the second ApplyDisplayStyle call, which overwrites mDsp
			// with the bottom-right cell's style.
			if (cellInfo.IsMerged)
			{
				int startRow2 = cellInfo.MergedArea.StartRow;
				int startColumn2 = cellInfo.MergedArea.StartColumn;
				Cell cell;
				int num7;
				if (rowIdx == startRow2 && colIdx == startColumn2)
				{
					cell = cellOrNull;
					num7 = rowXf;
				}
				else
				{
					Row row = cells.Rows.CellsAccessor.GetRow(startRow2);
					num7 = ((row != null) ? row.XFIndex : (-1));
					cell = row?.GetCellOrNull(startColumn2);
				}
				ApplyDisplayStyle(cell, num7, startRow2, startColumn2, null);
				if (cell != null && rowIdx == startRow2 && colIdx == startColumn2)
				{
					cellInfo.ConditionFormatStyle = mDsp.ICFStyle;
					cellInfo.ValueType = cell.Type;
				}
				cellInfo.CellStyle = mDsp.DisplayStyle;
				cellInfo.IsOriginalStyle = mDsp.Original;
				cellInfo.ConditionalStyle = mDsp.ConditionalStyle;
				int endRow2 = cellInfo.MergedArea.EndRow;
				int endColumn2 = cellInfo.MergedArea.EndColumn;
				Row row2 = cells.Rows.CellsAccessor.GetRow(endRow2);
				int xfIndex = ((row2 != null) ? row2.XFIndex : (-1));
				Cell cell2 = row2?.GetCellOrNull(endColumn2);
				ApplyDisplayStyle(cell2, xfIndex, endRow2, endColumn2, cell);
				cellInfo.RightBottomCellStyle = mDsp.DisplayStyle;
			}
			else
			{
				ApplyDisplayStyle(cellOrNull, rowXf, rowIdx, colIdx, null);
				if (cellOrNull != null)
				{
					cellInfo.ConditionFormatStyle = mDsp.ICFStyle;
					cellInfo.ValueType = cellOrNull.Type;
				}
				cellInfo.CellStyle = mDsp.DisplayStyle;
				cellInfo.IsOriginalStyle = mDsp.Original;
				cellInfo.ConditionalStyle = mDsp.ConditionalStyle;
			}
			if (cellInfo.HasValue)
			{
				CellValueType valueType = cellInfo.ValueType;
				// The indent starts from the button indent. A nonzero IndentLevel adds a pixel
				// amount based on the default font, converted to points by 72/dpiX; for example,
				// 24 px at 96 dpi adds 18 points.
				cellInfo.IndentValue = PdfHelper.CalButtonIndentPrintView(cellInfo.CellStyle.ShowButton, cellInfo.CellStyle.Font, sheetLayoutData.FontScale);
				float num8 = 0f;
				if (cellInfo.CellStyle.IndentLevel != 0)
				{
					num8 = PdfHelper.CalIndentLevelPrintView(cellInfo.CellStyle.IndentLevel, defaultStyle.Font, sheetLayoutData.FontScale);
				}
				switch (cellInfo.CellStyle.HorizontalAlignment)
				{
				case TextAlignmentType.Left:
					if (cellInfo.CellStyle.IndentLevel != 0 && cellInfo.CellStyle.RotationAngle == 0)
					{
						cellInfo.IndentValue += 72f * num8 / dpiX;
						cellInfo.CellValueWidth += num8;
					}
					cellInfo.HAlignment = TextAlignmentType.Left;
					break;
				// Whichever inner branch runs, the alignment ends up Right. For unrotated indented
				// text the indent is also added, as in the Left case.
				case TextAlignmentType.Right:
					if (cellInfo.CellStyle.IndentLevel != 0 && cellInfo.CellStyle.RotationAngle == 0)
					{
						cellInfo.IndentValue += 72f * num8 / dpiX;
						cellInfo.CellValueWidth += num8;
					}
					else if (valueType == CellValueType.IsNumeric)
					{
						cellInfo.HAlignment = TextAlignmentType.Right;
					}
					else if (valueType == CellValueType.IsString)
					{
						cellInfo.HAlignment = TextAlignmentType.Right;
					}
					cellInfo.HAlignment = TextAlignmentType.Right;
					break;
				case TextAlignmentType.Center:
					cellInfo.HAlignment = TextAlignmentType.Center;
					break;
				case TextAlignmentType.Distributed:
					if (cellInfo.CellStyle.IndentLevel != 0 && cellInfo.CellStyle.RotationAngle == 0)
					{
						cellInfo.IndentValue += 72f * num8 / dpiX;
					}
					cellInfo.HAlignment = TextAlignmentType.Distributed;
					break;
				case TextAlignmentType.CenterAcross:
					cellInfo.HAlignment = TextAlignmentType.Center;
					cellInfo.IsCenterCross = true;
					break;
				case TextAlignmentType.Justify:
					cellInfo.HAlignment = TextAlignmentType.Justify;
					break;
				// General alignment follows the value type. Booleans are centred, dates go right,
				// and numbers go right unless their format is ShowAsText. Strings go right for
				// right-to-left text, for rotation 90 or for rotation between -1 and -89, are
				// centred for 255 and go left otherwise. Any other type is centred.
				case TextAlignmentType.General:
					switch (valueType)
					{
					case CellValueType.IsBool:
						cellInfo.HAlignment = TextAlignmentType.Center;
						break;
					case CellValueType.IsDateTime:
						cellInfo.HAlignment = TextAlignmentType.Right;
						break;
					case CellValueType.IsNumeric:
						if (cellInfo.CellStyle.Number == NumberFormatType.ShowAsText)
						{
							cellInfo.HAlignment = TextAlignmentType.Left;
						}
						else
						{
							cellInfo.HAlignment = TextAlignmentType.Right;
						}
						break;
					case CellValueType.IsString:
						if (cellOrNull != null && ArabicLigaturizer.IsRTL(cellOrNull.InnerGetStringValue))
						{
							cellInfo.HAlignment = TextAlignmentType.Right;
						}
						else
						{
							int rotationAngle = cellInfo.CellStyle.RotationAngle;
							if (rotationAngle == 90 || (rotationAngle < 0 && rotationAngle > -90))
							{
								cellInfo.HAlignment = TextAlignmentType.Right;
							}
							else if (rotationAngle == 255)
							{
								cellInfo.HAlignment = TextAlignmentType.Center;
							}
							else
							{
								cellInfo.HAlignment = TextAlignmentType.Left;
							}
						}
						break;
					default:
						cellInfo.HAlignment = TextAlignmentType.Center;
						break;
					}
					break;
				case TextAlignmentType.Fill:
					cellInfo.HAlignment = TextAlignmentType.Left;
					break;
				}
				// An indent also applies to vertically stacked text (rotation 255) when the
				// vertical alignment is top, bottom or distributed.
				switch (cellInfo.CellStyle.VerticalAlignment)
				{
				case TextAlignmentType.Top:
				case TextAlignmentType.Bottom:
				case TextAlignmentType.Distributed:
					if (cellInfo.CellStyle.IndentLevel != 0 && cellInfo.CellStyle.RotationAngle == 255)
					{
						cellInfo.IndentValue += 72f * num8 / dpiX;
					}
					break;
				}
			}
			if (cellInfo.HasValue && cellInfo.IsCenterCross)
			{
				// ToCrossEnd is searched up to endColumn+1, and the result minus one is the last
				// column of the centre-across run. For example, colIdx 3 and a result of 7 give a
				// span of 4; a span is set only if the run passes this column.
				int num9 = cells.ToCrossEnd(rowIdx, colIdx + 1, endColumn + 1) - 1;
				if (num9 > colIdx)
				{
					cellInfo.CenterCrossSpan = num9 - colIdx + 1;
					cellInfo.RightColumnSpan = cellInfo.CenterCrossSpan;
				}
			}
			if (cellInfo.CellStyle.GetInternalBorders() != null)
			{
				cellInfo.DiagonalUpBorder = cellInfo.CellStyle.Borders[BorderType.DiagonalUp];
				cellInfo.DiagonalDownBorder = cellInfo.CellStyle.Borders[BorderType.DiagonalDown];
			}
			if (cellInfo.CellStyle.IsTextWrapped && cellInfo.HasValue)
			{
				// Wrapping overrides shrink-to-fit for cells with a value. This changes the
				// CellStyle object held by this CellInfo.
				cellInfo.CellStyle.ShrinkToFit = false;
			}
			if (cellInfo.Cell != null && !cellInfo.Cell.CellData.IsNullContent)
			{
				// The digits calculator must know the usable container width and the cell's XF
				// before GetFormattedInfo, so number formatting can fit the cell.
				int containerLimitPixel = cellInfo.GetContainerLimitPixel(cells, defaultStyle);
				digitsCalculator.SetWidth(GetWidthForPrintView(containerLimitPixel, cellInfo.CellStyle.Font));
				digitsCalculator.SetXF(cellInfo.Cell.XFIndex);
				FormattedInfo formattedInfo = GetFormattedInfo(cellInfo);
				// Covered merge pieces, cells with an embedded image and booleans shown as
				// checkboxes get no text runs.
				if ((cellInfo.MergeType & CellMergeType.MergedAndNoContent) == CellMergeType.MergedAndNoContent || cellInfo.Cell.EmbeddedImage != null)
				{
					cellInfo.DataFormatRuns = new ArrayList();
				}
				else if (cellInfo.ValueType == CellValueType.IsBool && cellInfo.CellStyle.IsCheckBox)
				{
					cellInfo.DataFormatRuns = new ArrayList();
				}
				else
				{
					cellInfo.DataFormatRuns = cellInfo.Cell.GetDisplayFormatRuns(fo, cellInfo.CellStyle);
				}
				if (cellInfo.DataFormatRuns.Count == 1)
				{
					DataFormatRun dataFormatRun = (DataFormatRun)cellInfo.DataFormatRuns[0];
					// Caps a single long run: 1024 characters when not wrapped, 32767 when
					// wrapped.
					if (dataFormatRun.Text.Length > 1024)
					{
						if (CellTextParagraph.IsWrapText(cellInfo.CellStyle))
						{
							if (dataFormatRun.Text.Length > 32767)
							{
								dataFormatRun.Text = dataFormatRun.Text.Substring(0, 32767);
							}
						}
						else
						{
							dataFormatRun.Text = dataFormatRun.Text.Substring(0, 1024);
						}
					}
				}
				PrintErrorsType printErrors = Worksheet.InnerPageSetup.PrintErrors;
				// Applies the page setup's print-errors option to the first run of an error value.
				if (printErrors != PrintErrorsType.PrintErrorsDisplayed && cellInfo.ValueType == CellValueType.IsError && cellInfo.DataFormatRuns.Count > 0)
				{
					DataFormatRun dataFormatRun2 = (DataFormatRun)cellInfo.DataFormatRuns[0];
					switch (printErrors)
					{
					case PrintErrorsType.PrintErrorsBlank:
						dataFormatRun2.Text = "";
						break;
					case PrintErrorsType.PrintErrorsDash:
						dataFormatRun2.Text = "--";
						break;
					case PrintErrorsType.PrintErrorsNA:
						dataFormatRun2.Text = "#N/A";
						break;
					}
				}
				// For Arabic text, carriage returns become spaces and each line feed splits a run
				// into the text before it plus an empty NewLine marker run. Empty pieces are
				// dropped, except the tail of the last run. For example, "ab\ncd" becomes "ab",
				// NewLine, "cd". If the text reads right to left, the run order is reversed.
				if (ArabicLigaturizer.IsContainArabicChar(cellInfo.DataFormatRuns))
				{
					ArrayList arrayList = new ArrayList();
					for (int i = 0; i < cellInfo.DataFormatRuns.Count; i++)
					{
						DataFormatRun dataFormatRun3 = (DataFormatRun)cellInfo.DataFormatRuns[i];
						if (dataFormatRun3 == null || dataFormatRun3.Text == null || dataFormatRun3.Text.Length == 0)
						{
							arrayList.Add(dataFormatRun3);
							continue;
						}
						string text = dataFormatRun3.Text.Replace('\r', ' ');
						for (int num10 = text.IndexOf('\n'); num10 >= 0; num10 = text.IndexOf('\n'))
						{
							DataFormatRun dataFormatRun4 = new DataFormatRun();
							dataFormatRun4.Font = dataFormatRun3.Font;
							dataFormatRun4.Text = text.Substring(0, num10);
							if (cellInfo.CellStyle.IsTextWrapped)
							{
								dataFormatRun4.Text = dataFormatRun4.Text.TrimEnd();
							}
							if (dataFormatRun4.Text.Length > 0)
							{
								arrayList.Add(dataFormatRun4);
							}
							DataFormatRun dataFormatRun5 = new DataFormatRun();
							dataFormatRun5.Font = dataFormatRun3.Font;
							dataFormatRun5.Text = "";
							dataFormatRun5.type = DataFormatRunType.NewLine;
							arrayList.Add(dataFormatRun5);
							text = text.Substring(num10 + 1);
						}
						if (text.Length > 0 || i == cellInfo.DataFormatRuns.Count - 1)
						{
							DataFormatRun dataFormatRun6 = new DataFormatRun();
							dataFormatRun6.Text = text;
							dataFormatRun6.Font = dataFormatRun3.Font;
							dataFormatRun6.type = dataFormatRun3.type;
							arrayList.Add(dataFormatRun6);
						}
					}
					cellInfo.DataFormatRuns = arrayList;
					if (cellInfo.DataFormatRuns.Count > 1 && ArabicLigaturizer.IsRTL(cellInfo.DataFormatRuns))
					{
						cellInfo.DataFormatRuns.Reverse();
					}
				}
				// Drops whitespace-only runs from the end of a multi-run list.
				if (cellInfo.DataFormatRuns.Count > 1)
				{
					for (int num11 = cellInfo.DataFormatRuns.Count - 1; num11 >= 0; num11--)
					{
						DataFormatRun dataFormatRun7 = (DataFormatRun)cellInfo.DataFormatRuns[num11];
						if (dataFormatRun7.Text.Trim().Length == 0)
						{
							cellInfo.DataFormatRuns.RemoveAt(num11);
							continue;
						}
						break;
					}
				}
				// Placeholder splitting runs after the cleanup above, because it rebuilds the run
				// list from the formatted string.
				GetDisplayStringFromCustomFormat(cellInfo, formattedInfo);
			}
			// This block runs only when runs were produced above. It applies bidi handling, strips
			// control characters and measures the text width.
			if (cellInfo.DataFormatRuns != null)
			{
				bool flag = ArabicLigaturizer.IsContainArabicChar(cellInfo.DataFormatRuns);
				if (flag)
				{
					bool flag2 = ArabicLigaturizer.IsRTL(cellInfo.DataFormatRuns);
					bool paragraphRTL = false;
					// Paragraph direction comes from the style. Context follows the detected
					// direction of the text.
					if (cellInfo.CellStyle.TextDirection == TextDirectionType.Context)
					{
						paragraphRTL = flag2;
					}
					else if (cellInfo.CellStyle.TextDirection == TextDirectionType.RightToLeft)
					{
						paragraphRTL = true;
					}
					else if (cellInfo.CellStyle.TextDirection == TextDirectionType.LeftToRight)
					{
						paragraphRTL = false;
					}
					new BidiLine().HandleArabic(cellInfo.DataFormatRuns, paragraphRTL, flag2);
					cellInfo.IsRTL = flag2;
				}
				cellInfo.IsContainArabicChars = flag;
				if (cellInfo.DataFormatRuns.Count > 0)
				{
					// For right-aligned rich text, trailing spaces are removed from the last run
					// so the text meets the right edge.
					if (cellInfo.CellSSTIndex == 1 && cellInfo.HAlignment == TextAlignmentType.Right)
					{
						DataFormatRun dataFormatRun8 = (DataFormatRun)cellInfo.DataFormatRuns[cellInfo.DataFormatRuns.Count - 1];
						if (dataFormatRun8.Text != null)
						{
							dataFormatRun8.Text = dataFormatRun8.Text.TrimEnd(' ');
						}
					}
					foreach (DataFormatRun item in cellInfo.DataFormatRuns)
					{
						if (item.Text != null)
						{
							// Symbol fonts keep the characters matched only by
							// ControlButSymbolCharsRegex; other fonts lose them too. Tabs are
							// always removed.
							item.Text = ControlCharsRegex.Replace(item.Text, "");
							if (!FontUtil.IsSymbolic(item.Font.fontName))
							{
								item.Text = ControlButSymbolCharsRegex.Replace(item.Text, "");
							}
							item.Text = item.Text.Replace("\t", "");
						}
					}
					CheckFontForTextInFormatRun(cellInfo);
				}
				// A single plain run takes the cell style's font and computed colour but keeps its
				// own font name.
				if (cellInfo.CellSSTIndex == -1 && cellInfo.DataFormatRuns.Count == 1)
				{
					DataFormatRun dataFormatRun9 = (DataFormatRun)cellInfo.DataFormatRuns[0];
					string name = dataFormatRun9.Font.Name;
					dataFormatRun9.Font.Copy(cellInfo.CellStyle.Font, null);
					dataFormatRun9.Font.Color = PdfHelper.GetFontColor(cellInfo);
					dataFormatRun9.Font.SetInternalName(name, isSetAsianFont: true, FontSchemeType.None);
				}
				foreach (DataFormatRun item2 in cellInfo.DataFormatRuns)
				{
					if (cellInfo.Cell != null && cellInfo.Cell.Type == CellValueType.IsNumeric)
					{
						item2.Font.Color = cellInfo.CellStyle.Font.Color;
					}
					float stringWidthByFrameworkVersionPrintView = PdfHelper.GetStringWidthByFrameworkVersionPrintView(item2.Text, item2.Font, sheetLayoutData.FontScale);
					// CellValueWidth sums the print-view widths of all runs on top of any indent
					// width added earlier. Two extra units of padding are added unless the text is
					// centred.
					cellInfo.CellValueWidth += stringWidthByFrameworkVersionPrintView;
				}
				if (cellInfo.DataFormatRuns.Count > 0 && cellInfo.HAlignment != TextAlignmentType.Center)
				{
					cellInfo.CellValueWidth += 2f;
				}
			}
			return cellInfo;
		}

		/// <summary>
		/// In ShowFormulas mode the formula text is returned with no number pattern. Otherwise the
		/// plain cell data is formatted with the cell style. Callers must pass a CellInfo whose
		/// Cell is not null.
		/// </summary>
		private FormattedInfo GetFormattedInfo(CellInfo cellInfo)
		{
			if (Worksheet.ShowFormulas)
			{
				return FormattedInfo.CreateInstance(NumberPatternType.None, 0, cellInfo.Cell.CellData.GetExportString(isToExportFormula: true, workbook.Settings));
			}
			CellData plainData = cellInfo.Cell.CellData.ToPlainData();
			return Cell.GetDisplayFormattedInfo(plainData, fo, cellInfo.CellStyle, cells);
		}

		/// <summary>
		/// Returns a key packed as (StartRow &lt;&lt; 20) + StartColumn for the last-listed merge
		/// containing the cell that has at least one column with width and one row with height;
		/// otherwise it returns -1. For example, row 3 and column 2 give 3145730. GatherCellInfos
		/// only checks the sign.
		/// </summary>
		private long IsCellInMergedAreas(int rowIdx, int colIdx)
		{
			if (mergeAreas != null && mergeAreas.Count > 0)
			{
				for (int num = mergeAreas.Count - 1; num >= 0; num--)
				{
					CellAreas cellAreas = (CellAreas)mergeAreas[num];
					if (cellAreas.StartRow > rowIdx || cellAreas.EndRow < rowIdx || cellAreas.StartColumn > colIdx || cellAreas.EndColumn < colIdx)
					{
						continue;
					}
					for (int i = cellAreas.StartColumn; i <= cellAreas.EndColumn; i++)
					{
						if (GetColumnWidthPixel(i) <= 0)
						{
							continue;
						}
						for (int j = cellAreas.StartRow; j <= cellAreas.EndRow; j++)
						{
							if (GetRowHeightPixel(j) > 0)
							{
								return ((long)cellAreas.StartRow << 20) + cellAreas.StartColumn;
							}
						}
					}
				}
			}
			return -1L;
		}

		private void FitCellWithWell(double cellWidth, CellInfo cellInfo)
		{
			ArrayList dataFormatRuns = cellInfo.DataFormatRuns;
			DataFormatRun dataFormatRun = (DataFormatRun)dataFormatRuns[0];
			Font font = dataFormatRun.Font;
			if (font == null)
			{
				return;
			}
			dataFormatRuns.Clear();
			string text = "";
			// The average '#' width is measured over ten characters. The count is the whole number
			// of those that fit; for example, width 50 and 70 for ten characters give 7. A width
			// smaller than one character gives an empty string.
			double num = PdfHelper.GetStringWidthByFrameworkVersionPrintView("##########", font, sheetLayoutData.FontScale) / 10.0;
			int num2 = (int)(cellWidth / num);
			for (int i = 0; i < num2; i++)
			{
				text += "#";
			}
			dataFormatRun.Text = text;
			dataFormatRun.type = DataFormatRunType.NormalText;
			// Reuses the first run object as the only run. Asterisk is cleared because the fill
			// runs are gone.
			dataFormatRuns.Add(dataFormatRun);
			cellInfo.Asterisk = false;
		}

		/// <summary>
		/// Returns the CellInfos for one row, linked through LeftCell and RightCell. Zero-width
		/// columns are skipped unless they belong to a visible merge. Covered merge cells make the
		/// loop jump to the merge's end column. Overflowing text is then spread into neighbours:
		/// FillTextToRightCell advances i and reduces the remaining excess, so one entry can absorb
		/// several columns.
		/// </summary>
		private ArrayList GatherCellInfos(int rowIdx, int startRow, int startColumn, int endRow, int endColumn)
		{
			ArrayList arrayList = new ArrayList();
			Row row = cells.Rows.CellsAccessor.GetRow(rowIdx);
			int rowXf;
			if (row == null)
			{
				mDsp.ResetRow(rowIdx);
				rowXf = -1;
			}
			else
			{
				mDsp.ResetRow(row.RowData);
				rowXf = mDsp.RowXF;
			}
			CellInfo cellInfo = null;
			for (int i = startColumn; i <= endColumn; i++)
			{
				if (GetColumnWidthPixel(i) == 0 && IsCellInMergedAreas(rowIdx, i) < 0)
				{
					continue;
				}
				CellInfo cellInfo2 = InitCell(row, rowIdx, i, rowXf, startRow, startColumn, endRow, endColumn);
				if (cellInfo2.IsMergedAndWrited)
				{
					i = cellInfo2.MergedArea.EndColumn;
					continue;
				}
				arrayList.Add(cellInfo2);
				cellInfo2.LeftCell = cellInfo;
				if (cellInfo != null)
				{
					cellInfo.RightCell = cellInfo2;
				}
				cellInfo = cellInfo2;
				switch (cellInfo2.HAlignment)
				{
				case TextAlignmentType.Left:
				{
					if (!IsExpandable(cellInfo2))
					{
						break;
					}
					// The excess is the text width in points minus the scaled column width. For
					// example, 192 px at 96 dpi is 144 pt; with a 100 pt column and scaling 1 the
					// excess is 44.
					float num = cellInfo2.CellValueWidth / dpiX * 72f - (float)(GetColumnWidthPoint(cellInfo2.ColumnIndex) * scaling[0]);
					if (Worksheet.DisplayRightToLeft)
					{
						FitTextToLeftCells(arrayList, cellInfo2, num);
						break;
					}
					float num2 = num;
					if (!(num2 >= 0f))
					{
						break;
					}
					bool flag2 = false;
					while (!flag2 && num2 >= 0f)
					{
						// At the page's last column the text takes one more column span and the
						// spill stops.
						if (i >= columnBorderMax)
						{
							cellInfo2.RightColumnSpan++;
							break;
						}
						CellInfo cellInfo3 = InitCell(row, rowIdx, i + 1, rowXf, startRow, startColumn, endRow, endColumn);
						flag2 = FillTextToRightCell(cellInfo2, cellInfo3, ref num2, ref i, arrayList);
					}
					break;
				}
				case TextAlignmentType.Center:
				{
					// Centre-across creates and adds the covered cells, then trims trailing
					// zero-width columns from the span before it becomes the right span.
					if (cellInfo2.IsCenterCross && cellInfo2.CenterCrossSpan > 1)
					{
						while (i + 1 < cellInfo2.ColumnIndex + cellInfo2.CenterCrossSpan && i + 1 <= endColumn)
						{
							i++;
							CellInfo cellInfo4 = InitCell(row, rowIdx, i, rowXf, startRow, startColumn, endRow, endColumn);
							arrayList.Add(cellInfo4);
						}
						for (int num3 = cellInfo2.ColumnIndex + cellInfo2.CenterCrossSpan - 1; num3 > cellInfo2.ColumnIndex; num3--)
						{
							if (GetColumnWidthPixel(num3) == 0)
							{
								cellInfo2.CenterCrossSpan--;
								continue;
							}
							break;
						}
						cellInfo2.RightColumnSpan = cellInfo2.CenterCrossSpan;
					}
					if (IsExpandable(cellInfo2))
					{
						float num4 = cellInfo2.CellValueWidth / dpiX * 72f - (float)(GetColumnWidthPoint(cellInfo2.ColumnIndex, cellInfo2.ColumnIndex + cellInfo2.CenterCrossSpan - 1) * scaling[0]);
						if (num4 > 0f)
						{
							// Centred text spills half the excess plus one point to each side; for
							// example, an excess of 20 gives 11 each way.
							float num5 = num4 / 2f + 1f;
							FitTextToLeftCells(arrayList, cellInfo2, num5);
							num5 = num4 / 2f + 1f;
							bool flag3 = false;
							while (!flag3 && num5 >= 0f)
							{
								if (i >= columnBorderMax)
								{
									break;
								}
								CellInfo cellInfo5 = InitCell(row, rowIdx, i + 1, rowXf, startRow, startColumn, endRow, endColumn);
								flag3 = FillTextToRightCell(cellInfo2, cellInfo5, ref num5, ref i, arrayList);
							}
						}
					}
					break;
				}
				case TextAlignmentType.Right:
				{
					if (!IsExpandable(cellInfo2))
					{
						break;
					}
					float num6 = cellInfo2.CellValueWidth / dpiX * 72f - (float)(GetColumnWidthPoint(cellInfo2.ColumnIndex) * scaling[0]);
					// On a right-to-left sheet right-aligned text spills rightward; otherwise it
					// spills into the cells to its left.
					if (Worksheet.DisplayRightToLeft)
					{
						float num7 = num6;
						if (!(num7 >= 0f))
						{
							break;
						}
						bool flag = false;
						while (!flag && num7 >= 0f)
						{
							if (i >= columnBorderMax)
							{
								break;
							}
							CellInfo cellInfo6 = InitCell(row, rowIdx, i + 1, rowXf, startRow, startColumn, endRow, endColumn);
							flag = FillTextToRightCell(cellInfo2, cellInfo6, ref num7, ref i, arrayList);
						}
						break;
					}
					FitTextToLeftCells(arrayList, cellInfo2, num6);
					break;
				}
				}
				// Numbers, booleans, dates and errors are never truncated. If their format is not
				// displayable, or the non-asterisk run widths exceed the container, they are
				// replaced with '#'. Shrink-to-fit cells skip the width test.
				if (cellInfo2.DataFormatRuns == null || cellInfo2.DataFormatRuns.Count == 0 || cellInfo2.Cell == null)
				{
					continue;
				}
				switch (cellInfo2.ValueType)
				{
				case CellValueType.IsNumeric:
				case CellValueType.IsBool:
				case CellValueType.IsDateTime:
				case CellValueType.IsError:
				{
					DataFormatRun dataFormatRun = (DataFormatRun)cellInfo2.DataFormatRuns[0];
					int containerLimitPixel = cellInfo2.GetContainerLimitPixel(cells, defaultStyle);
					double widthForPrintView = GetWidthForPrintView(containerLimitPixel, dataFormatRun.Font);
					digitsCalculator.SetWidth(widthForPrintView);
					digitsCalculator.SetXF(cellInfo2.Cell.XFIndex);
					FormattedInfo formattedInfo = GetFormattedInfo(cellInfo2);
					if (formattedInfo != null)
					{
						if (!formattedInfo.Displayable)
						{
							FitCellWithWell(widthForPrintView, cellInfo2);
						}
						else if (!cellInfo2.CellStyle.ShrinkToFit)
						{
							float num8 = 0f;
							foreach (DataFormatRun item in cellInfo2.DataFormatRuns)
							{
								if (item.type != DataFormatRunType.Asterisk)
								{
									num8 += PdfHelper.GetStringWidthByFrameworkVersionPrintView(item.Text, item.Font, sheetLayoutData.FontScale);
								}
							}
							if (num8 > widthForPrintView)
							{
								FitCellWithWell(widthForPrintView, cellInfo2);
							}
						}
					}
					break;
				}
				}
			}
			return arrayList;
		}

		private float GetGapPrintView(string fontName, float fontSize, SD.FontStyle fs)
		{
			// Returns a quarter of the average width of the digits '0' to '9' (codes 48 to 57) at
			// the given size.
			TTFont tTFont = FontConfigsHelper.GetFontCache().FetchFont(fontName, fs, isVertical: false);
			float num = 0f;
			for (int i = 48; i < 58; i++)
			{
				num += tTFont.GetCharWidthPixel(i, fontSize);
			}
			return num / 10f / 4f;
		}

		private float GetGapNormalView(string fontName, float fontSize, SD.FontStyle fs)
		{
			TTFont tTFont = FontConfigsHelper.GetFontCache().FetchFont(fontName, fs, isVertical: false);
			float num = 0f;
			for (int i = 48; i < 58; i++)
			{
				num += tTFont.GetCharAdjustedWidthPixel(i, fontSize);
			}
			return num / 10f / 4f;
		}

		private double GetWidthForPrintView(double width, Font font)
		{
			// Font size has a floor of 0.1, and subscript or superscript sizes are scaled down.
			// The usable width is the scaled width minus padding of two gaps plus one; for
			// example, a gap of 1.5 removes 4.
			float num = Math.Max(0.1f, CellTextParagraph.CalculatePrintViewFontSize(font.DoubleSize, sheetLayoutData.FontScale));
			if (font.IsSubscript || font.IsSuperscript)
			{
				num *= CellTextParagraph.gSuperOrSubScriptFontScale;
			}
			float num2 = 2f * GetGapPrintView(font.Name, num, font.GetFontStyle()) + 1f;
			double num3 = width * scaling[0] - (double)num2;
			return num3;
		}

		/// <summary>
		/// Works like GetWidthForPrintView, but uses the normal-view font size at scale 1 and
		/// adjusted digit widths, with no scaling of the width.
		/// </summary>
		private double GetWidthForNormalView(double width, Font font)
		{
			float num = Math.Max(0.1f, CellTextParagraph.CalculateNormalViewFontSize(font.DoubleSize, 1f));
			if (font.IsSubscript || font.IsSuperscript)
			{
				num *= CellTextParagraph.gSuperOrSubScriptFontScale;
			}
			float num2 = 2f * GetGapNormalView(font.Name, num, font.GetFontStyle()) + 1f;
			double num3 = width - (double)num2;
			return num3;
		}

		internal void GetDisplayStringFromCustomFormat(CellInfo cellInfo, FormattedInfo fi)
		{
			// Works only on displayable results that have placeholders. It walks the placeholders
			// from last to first, cutting the formatted string at each position and inserting
			// pieces at the front so the runs stay in order. For example, a 6-character string
			// with one placeholder at 2 gives a leading run of two characters, a placeholder run,
			// and a run from position 2 onward.
			if (fi != null && fi.Displayable && fi.PlaceHolderCount != 0 && cellInfo.DataFormatRuns != null && cellInfo.DataFormatRuns.Count > 0)
			{
				int num = 0;
				ArrayList dataFormatRuns = cellInfo.DataFormatRuns;
				string text = fi.StringValue;
				DataFormatRun dataFormatRun = (DataFormatRun)dataFormatRuns[0];
				Font font = dataFormatRun.Font;
				dataFormatRuns.Clear();
				for (int num2 = fi.PlaceHolderCount - 1; num2 >= 0; num2--)
				{
					string text2 = null;
					// Only the first repeated (fill) placeholder met becomes an Asterisk run.
					// Later ones, and all non-repeated placeholders, become UnderLine runs. The
					// Asterisk branch shortens the string only when the tail is non-empty.
					if (!cellInfo.Asterisk && fi.GetPlaceHolderRepeated(num2))
					{
						num = fi.GetPlaceHolderPosition(num2);
						text2 = text.Substring(num);
						if (text2 != null && text2.Length > 0)
						{
							dataFormatRun = new DataFormatRun();
							dataFormatRun.Text = text2;
							dataFormatRun.Font = font;
							dataFormatRuns.Insert(0, dataFormatRun);
							text = text.Substring(0, num);
						}
						dataFormatRun = new DataFormatRun();
						dataFormatRun.Text = fi.GetPlaceHolderChar(num2) + "";
						dataFormatRun.Font = font;
						dataFormatRun.type = DataFormatRunType.Asterisk;
						dataFormatRuns.Insert(0, dataFormatRun);
						cellInfo.Asterisk = true;
					}
					else
					{
						num = fi.GetPlaceHolderPosition(num2);
						text2 = text.Substring(num);
						if (text2 != null && text2.Length > 0)
						{
							dataFormatRun = new DataFormatRun();
							dataFormatRun.Text = text2;
							dataFormatRun.Font = font;
							dataFormatRuns.Insert(0, dataFormatRun);
						}
						text = text.Substring(0, num);
						dataFormatRun = new DataFormatRun();
						dataFormatRun.Text = fi.GetPlaceHolderChar(num2) + "";
						dataFormatRun.type = DataFormatRunType.UnderLine;
						dataFormatRun.Font = font;
						dataFormatRuns.Insert(0, dataFormatRun);
					}
				}
				// The text before the first placeholder is added as a leading run when that
				// placeholder is not at position 0.
				if (num > 0)
				{
					dataFormatRun = new DataFormatRun();
					dataFormatRun.Text = text.Substring(0, num);
					dataFormatRun.Font = font;
					dataFormatRuns.Insert(0, dataFormatRun);
				}
			}
		}
	}
}
