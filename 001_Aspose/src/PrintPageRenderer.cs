/*
 * Lays out the printed pages of a workbook. For each selected sheet it finds the used extent or
 * the print areas, chooses a zoom, splits rows and columns into page-sized bands, and appends one
 * CellContext per page to pages, plus extra pages for comments printed at the sheet end.
 * RenderSheetSet drives the flow: for each sheet it calls PaginateSheet and then
 * LayoutSheetEndComments, and it stops once IsPageLimitReached holds. Per-sheet state lives in
 * fields that InitSheet and ReadPageSetup set and every later step reads: sheet, cells, margins,
 * repeat bounds, merged ranges, shape anchors, scale factors and zoom. The scale settings of each
 * sheet are written into the renderer's SheetOptions for the drawing stage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Pivot;
using Aspose.Cells.Rendering;
using Aspose.Cells.Tables;

/// <summary>
/// One instance collects pages across every sheet it renders. The shown code never resets pages or
/// emittedPages, so repeated RenderAll calls on the same instance keep appending to them.
/// </summary>
internal class PrintPageRenderer
{
	/// <summary>
	/// Any sheet that still has a pending loader is loaded here, before paging starts, because
	/// later steps read cells, shapes and page setup directly. Scale factors start at 1 by 1, so
	/// code that runs before any zoom is computed sees unscaled sizes.
	/// </summary>
	internal PrintPageRenderer(Workbook book, WorkbookRenderer renderer, ImageOrPrintOptions options)
	{
		this.book = book;
		this.renderer = renderer;
		this.scaleFactors = new double[]
		{
			1d,
			1d
		};
		this.renderOptions = options;
		this.defaultStyle = book.DefaultStyle;
		WorksheetCollection worksheets = book.Worksheets;
		for (int i = 0; i < worksheets.Count; i++)
		{
			if (worksheets[i].NeedsLoading())
			{
				worksheets[i].PendingLoader.Load((SaveOptions)null);
			}
		}
		this.pages = new ArrayList();
	}

	/// <summary>
	/// True when any sheet of the set has the given text in any header or footer section.
	/// RenderSheetSet uses this to decide whether the page-range limits apply.
	/// </summary>
	private bool ContainsHeaderFooterText(string text, IndexList sheetIndexes)
	{
		for (int i = 0; i < sheetIndexes.Count(); i++)
		{
			if (this.ContainsHeaderFooterText(text, this.book.Worksheets[sheetIndexes[i]]))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Checks the six header and footer section arrays of one sheet and stops at the first match.
	/// </summary>
	private bool ContainsHeaderFooterText(string text, Worksheet worksheet)
	{
		PageSetup setup = worksheet.GetPageSetup();
		return PrintPageRenderer.AnyContains(setup.leftHeader, text)
			|| PrintPageRenderer.AnyContains(setup.centerHeader, text)
			|| PrintPageRenderer.AnyContains(setup.rightHeader, text)
			|| PrintPageRenderer.AnyContains(setup.leftFooter, text)
			|| PrintPageRenderer.AnyContains(setup.centerFooter, text)
			|| PrintPageRenderer.AnyContains(setup.rightFooter, text);
	}

	/// <summary>
	/// A null array, or a null entry inside it, counts as no match instead of failing. Matching is
	/// a substring search with String.IndexOf.
	/// </summary>
	private static bool AnyContains(string[] sections, string text)
	{
		if (sections == null)
		{
			return false;
		}
		for (int i = 0; i < sections.Length; i++)
		{
			string section = sections[i];
			if (section != null && section.IndexOf(text) >= 0)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Builds shapeAnchors for the current sheet. Shapes that are visible, printable and not in a
	/// group are added in collection order. Comment shapes among them are added only when comments
	/// print in place or with threaded comments. Other hidden, non-printable or grouped shapes are
	/// skipped. Threaded-comment shapes on a sheet set to print with threaded comments are the
	/// exception: they are appended after all others, indexed by their position in that second
	/// list. The method reads fontScaleFactors, so PaginateSheet must set that field first.
	/// </summary>
	private void InitShapeAnchors()
	{
		// The list is reset before the early return, so a sheet with no shapes never keeps the
		// previous sheet's anchors.
		this.shapeAnchors = new ArrayList();
		if (!this.sheet.HasShapes())
		{
			return;
		}
		ShapeCollection shapes = this.sheet.ShapeList;
		ArrayList threadedComments = new ArrayList();
		for (int i = 0; i < shapes.Count; i++)
		{
			Shape shape = shapes[i];
			if (shape.IsHidden || !shape.IsPrintable || shape.IsInGroup)
			{
				CommentShape commentShape = shape as CommentShape;
				if (commentShape != null && commentShape.Comment.IsThreadedComment && shape.Worksheet.GetPageSetup().PrintComments == PrintCommentsType.PrintWithThreadedComments)
				{
					threadedComments.Add(shape);
				}
			}
			else if (shape.MsoDrawingType != MsoDrawingType.Comment || this.sheet.GetPageSetup().PrintComments == PrintCommentsType.PrintInPlace || this.sheet.GetPageSetup().PrintComments == PrintCommentsType.PrintWithThreadedComments)
			{
				ShapeAnchorInfo info = new ShapeAnchorInfo(shape, i, this.fontScaleFactors);
				this.shapeAnchors.Add(info);
			}
		}
		for (int j = 0; j < threadedComments.Count; j++)
		{
			ShapeAnchorInfo info = new ShapeAnchorInfo((Shape)threadedComments[j], j, this.fontScaleFactors);
			this.shapeAnchors.Add(info);
		}
	}

	/// <summary>
	/// Computes firstRow through lastColumn on first use by the Print* accessors. The flag is set
	/// up front, so a sheet with nothing printable is not scanned again. If no used row or column
	/// is found, the fields keep the -1 that InitSheet set and HasNoPrintExtent reports true.
	/// Otherwise the extent always starts at row 0, column 0.
	/// </summary>
	private void ComputePrintExtent()
	{
		this.extentComputed = true;
		this.lastRow = this.FindLastUsedRow(0, 0, SheetRenderUtils.GetMaxRowIndex(this.book), SheetRenderUtils.GetMaxColumnIndex(this.book));
		if (this.lastRow < 0)
		{
			return;
		}
		// The column search covers every visible row, not only the rows up to lastRow, and is
		// capped at the workbook's maximum column index.
		this.lastColumn = this.FindLastUsedColumn(SheetRenderUtils.GetMaxColumnIndex(this.book));
		if (this.lastColumn < 0)
		{
			return;
		}
		this.firstColumn = 0;
		this.firstRow = 0;
	}

	/// <summary>
	/// Light setup used for chart sheets. It reads paper size and margins from the first setup
	/// view, but builds no merged ranges, no shape anchors and no print extent.
	/// </summary>
	private void InitSheetBasic(Worksheet worksheet)
	{
		this.sheet = worksheet;
		this.printAreas = null;
		this.cells = this.sheet.Cells;
		this.repeatRowStart = -1;
		this.repeatRowEnd = -1;
		PageSetup setup = this.sheet.SetupViews[0].PageSetup;
		this.ReadPageSetup(setup);
	}

	/// <summary>
	/// Resets all per-sheet state before a worksheet is paginated. Page setup is read first so that
	/// margins and printable size are ready. Shape anchors come next, because FindLastUsedRow and
	/// FindLastUsedColumn extend the extent with them. Merged areas are copied and sorted, and the
	/// extent is marked as not computed so the Print* accessors scan this sheet again.
	/// </summary>
	private void InitSheet(Worksheet worksheet)
	{
		this.sheet = worksheet;
		this.printAreas = null;
		this.cells = worksheet.Cells;
		this.repeatRowStart = -1;
		this.repeatRowEnd = -1;
		PageSetup setup = worksheet.GetPageSetup();
		this.ReadPageSetup(setup);
		this.InitShapeAnchors();
		CellAreaCollection mergedAreas = worksheet.Cells.MergedAreas;
		this.mergedRanges = new ArrayList(mergedAreas.Count);
		for (int i = 0; i < mergedAreas.Count; i++)
		{
			this.mergedRanges.Add(new CellRange2(mergedAreas[i]));
		}
		this.mergedRanges.Sort();
		this.repeatMergedRanges = new ArrayList();
		this.extentComputed = false;
		this.firstRow = -1;
		this.lastRow = -1;
		this.firstColumn = -1;
		this.lastColumn = -1;
		// A null or empty list here makes PaginateSheet page the whole used extent instead of
		// separate areas.
		this.printAreas = SheetRenderUtils.GetUsedCellAreas(worksheet);
	}

	/// <summary>
	/// Scans the rows and columns of a merged range for a visible cell that prints. Hidden and
	/// zero-height rows are skipped. A cell counts when it holds a non-null value (a non-empty one
	/// when ignoreBlankValues is set). Unless ignoreStyle is set, it also counts when its style
	/// differs from the workbook default. When either ignore flag is set, cells in columns whose
	/// GetColumnCount is zero or less are skipped.
	/// </summary>
	private bool MergedRangeHasContent(CellRange2 range, bool ignoreBlankValues, bool ignoreStyle)
	{
		EmptyRowSource rows = this.cells.Rows.RowTree.CreateEnumerator(range.FirstRow, range.LastRow, false);
		CellRecord4 buffer = new CellRecord4();
		while (rows.MoveNext())
		{
			TreeNode node = rows.GetFormat();
			if (BorderStyles.IsHidden(node.GetFlags()) || node.GetHeight() == 0)
			{
				continue;
			}
			IPositionCursor cursor = node.LocateSegment(range.FirstColumn, range.LastColumn, false);
			if (cursor == null)
			{
				continue;
			}
			int column;
			while ((column = cursor.Position()) >= 0)
			{
				CellRecord4 record = node.ReadValueAt(column, buffer, 7);
				if ((ignoreBlankValues || ignoreStyle) && this.GetColumnCount(record.ColumnIndex) <= 0)
				{
					continue;
				}
				if (record.GetValueType() != CellValueType.IsNull && (!ignoreBlankValues || !record.IsEmptyValue()))
				{
					return true;
				}
				if (!ignoreStyle)
				{
					Style style = Cell.GetCellStyle(this.cells, node, record);
					if (style != null && SheetRenderUtils.HasStyleDifference(style, this.defaultStyle))
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Finds the last row index within the given rows and columns that must print. The cell scan
	/// stops at the first visible row the enumerator yields that has a cell with a value or a
	/// non-default style, in a column with a positive GetColumnCount, and takes that row's
	/// GetDepth. The result is then raised to cover merged ranges with content, shape anchors,
	/// sparklines hosted on this sheet, and tables. It returns -1 when none of these exist.
	/// </summary>
	private int FindLastUsedRow(int startRow, int startColumn, int endRow, int endColumn)
	{
		int result = -1;
		EmptyRowSource rows = this.cells.Rows.RowTree.CreateEnumerator(startRow, endRow, true);
		CellRecord4 buffer = new CellRecord4();
		while (rows.MoveNext())
		{
			TreeNode node = rows.GetFormat();
			if (BorderStyles.IsHidden(node.GetFlags()) || node.GetHeight() == 0)
			{
				continue;
			}
			IPositionCursor cursor = node.LocateSegment(startColumn, endColumn, false);
			if (cursor != null)
			{
				int column;
				while ((column = cursor.Position()) >= 0)
				{
					CellRecord4 record = node.ReadValueAt(column, buffer, 7);
					if (this.GetColumnCount(record.ColumnIndex) <= 0)
					{
						continue;
					}
					if (record.GetValueType() != CellValueType.IsNull)
					{
						result = node.GetDepth();
						break;
					}
					Style style = Cell.GetCellStyle(this.cells, node, record);
					if (style != null && SheetRenderUtils.HasStyleDifference(style, this.defaultStyle))
					{
						result = node.GetDepth();
						break;
					}
				}
			}
			if (result != -1)
			{
				break;
			}
		}
		// A merged range raises the result only when it ends before endRow and holds something
		// printable. A merge that reaches the last grid row therefore does not stretch the extent
		// to the bottom of the grid.
		if (this.mergedRanges != null && this.mergedRanges.Count > 0)
		{
			for (int i = this.mergedRanges.Count - 1; i >= 0; i--)
			{
				CellRange2 range = (CellRange2)this.mergedRanges[i];
				if (result < range.LastRow && range.LastRow < endRow && this.MergedRangeHasContent(range, false, false))
				{
					result = range.LastRow;
				}
			}
		}
		// Every shape anchor counts whatever the cell contents are, so a picture below the data
		// adds rows to the printout.
		if (this.shapeAnchors != null && this.shapeAnchors.Count > 0)
		{
			for (int i = 0; i < this.shapeAnchors.Count; i++)
			{
				int anchorEndRow = ((ShapeAnchorInfo)this.shapeAnchors[i]).GetCellArea().EndRow;
				if (anchorEndRow > result)
				{
					result = anchorEndRow;
				}
			}
		}
		if (this.sheet.HasSparklines())
		{
			foreach (SparklineGroup group in this.sheet.SparklineGroupList)
			{
				SparklineCollection sparklines = group.Sparklines;
				// A sparkline group can be hosted on another sheet, and only sparklines hosted
				// here move the extent.
				if (sparklines.GetHostSheet().Index == this.sheet.Index)
				{
					foreach (Sparkline sparkline in sparklines)
					{
						if (sparkline.Row > result)
						{
							result = sparkline.Row;
						}
					}
				}
			}
		}
		if (this.sheet.HasListObjects())
		{
			foreach (ListObject listObject in this.sheet.ListObjectList)
			{
				if (listObject.EndRow > result)
				{
					// A table that ends exactly at endRow counts only if it starts in the lower
					// half of the grid. For example, with endRow 1048575, a table on rows 0 to
					// 1048575 is ignored because 0 < 524287. A table on rows 600000 to 1048575
					// sets the result to 1048575.
					if (listObject.EndRow != endRow || listObject.StartRow >= endRow / 2)
					{
						result = listObject.EndRow;
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Decides whether a page-sized region has anything to print. It serves both the PrintingPage
	/// filter and the removal of trailing blank pages. It returns true when any merged range or
	/// shape anchor overlaps the region; merged-range contents are not checked. It also returns
	/// true when a cell inside holds a value (non-empty if ignoreBlankValues is set), when a cell
	/// inside has a non-default display style unless ignoreStyle is set, or when string text from a
	/// cell just outside spills into the region.
	/// </summary>
	protected bool RegionNeedsPrinting(CellRange2 region, bool ignoreBlankValues, bool ignoreStyle)
	{
		int startRow = region.FirstRow;
		int startColumn = region.FirstColumn;
		int endRow = region.LastRow;
		int endColumn = region.LastColumn;
		Cells sheetCells = this.sheet.Cells;
		if (this.mergedRanges.Count > 0)
		{
			for (int i = this.mergedRanges.Count - 1; i >= 0; i--)
			{
				CellRange2 merged = (CellRange2)this.mergedRanges[i];
				if (merged.FirstRow <= endRow && merged.LastRow >= startRow && merged.FirstColumn <= endColumn && merged.LastColumn >= startColumn)
				{
					return true;
				}
			}
		}
		if (this.shapeAnchors != null && this.shapeAnchors.Count > 0)
		{
			for (int i = 0; i < this.shapeAnchors.Count; i++)
			{
				ShapeAnchorInfo anchor = (ShapeAnchorInfo)this.shapeAnchors[i];
				// An anchor whose end offset is zero finishes on the leading edge of its end cell,
				// which it therefore does not cover, so the end index steps back by one. For
				// example, a picture from row 3 to row 6 with end-row offset 0 covers rows 3 to 5
				// and does not touch a region that starts at row 6.
				int anchorEndRow = anchor.GetEndRow();
				if (anchor.GetEndRowOffset() == 0d)
				{
					anchorEndRow--;
				}
				int anchorEndColumn = anchor.GetEndColumn();
				if (anchor.GetEndColumnOffset() == 0d)
				{
					anchorEndColumn--;
				}
				if (anchor.GetStartRow() <= endRow && anchorEndRow >= startRow && anchor.GetStartColumn() <= endColumn && anchorEndColumn >= startColumn)
				{
					return true;
				}
			}
		}
		Cell rightCell = null;
		Cell leftCell = null;
		EmptyRowSource rows = sheetCells.Rows.RowTree.CreateEnumerator(startRow, endRow, true);
		while (rows.MoveNext())
		{
			Row row = rows.GetRow();
			if (row.GetCellCount() <= 0)
			{
				continue;
			}
			// Walks every cell of the row, including cells left and right of the region, because
			// cells outside can overflow text into it.
			IPositionCursor cursor = row.CellIndex.FindSegment(-1, -1, true);
			int column;
			while ((column = cursor.Position()) >= 0)
			{
				Cell cell = new Cell(row, column);
				if (cell.Column > endColumn)
				{
					if (cell.Record.GetValueType() != CellValueType.IsNull)
					{
						rightCell = cell;
					}
				}
				else if (cell.Column < startColumn)
				{
					if (cell.Record.GetValueType() != CellValueType.IsNull)
					{
						leftCell = cell;
					}
				}
				else
				{
					if (cell.Record.GetValueType() != CellValueType.IsNull && (!ignoreBlankValues || !cell.Record.IsEmptyValue()))
					{
						return true;
					}
					if (!ignoreStyle)
					{
						Style cellStyle = cell.GetDisplayStyle();
						if (cellStyle != null && SheetRenderUtils.HasStyleDifference(cellStyle, this.defaultStyle))
						{
							return true;
						}
					}
				}
				// Text in a left neighbour that is neither right-aligned nor wrapped overflows to
				// the right. The region prints if the measured text width plus 2 exceeds what
				// GetColumnCountBetween returns for the columns from that cell to the column just
				// before the region.
				if (leftCell != null && leftCell.Record.GetValueType() == CellValueType.IsString && leftCell.GetDisplayStyle().HorizontalAlignment != TextAlignmentType.Right)
				{
					Style leftStyle = leftCell.GetDisplayStyle();
					if (!leftStyle.IsTextWrapped)
					{
						double textWidth = SheetRenderUtils.MeasureTextWidth(leftCell.GetDisplayText(0, false), leftStyle.Font, 1d, leftStyle.RotationAngle);
						if (this.GetColumnCountBetween(leftCell.Column, startColumn - 1) < textWidth + 2d)
						{
							return true;
						}
					}
				}
				// Right-aligned, unwrapped text in a right neighbour overflows to the left. It is
				// tested the same way, against the span from the column after the region to that
				// cell. This test also requires the current cell to hold a string.
				if (rightCell != null && rightCell.Record.GetValueType() == CellValueType.IsString)
				{
					Style rightStyle = rightCell.GetDisplayStyle();
					if (rightStyle.HorizontalAlignment == TextAlignmentType.Right && cell.Record.GetValueType() == CellValueType.IsString && !rightStyle.IsTextWrapped)
					{
						double textWidth = SheetRenderUtils.MeasureTextWidth(rightCell.GetDisplayText(0, false), rightStyle.Font, 1d, rightStyle.RotationAngle);
						if (this.GetColumnCountBetween(endColumn + 1, rightCell.Column) < textWidth + 2d)
						{
							return true;
						}
					}
				}
				// Both neighbours are cleared after every cell, so each outside cell is tested
				// only on the iteration that found it.
				rightCell = null;
				leftCell = null;
			}
		}
		return false;
	}

	/// <summary>
	/// Finds the last column that must print, capped at maxColumn. In each visible, non-empty row,
	/// style-only cells raise the result until the first cell with a value, which ends the scan of
	/// that row. That value's column can widen when its unwrapped string text overflows to the
	/// right. Afterwards, merged ranges with content, shape anchors and sparklines hosted on this
	/// sheet raise the result further. A result of -1 means nothing was found.
	/// </summary>
	private int FindLastUsedColumn(int maxColumn)
	{
		int result = -1;
		EmptyRowSource rows = this.cells.Rows.RowTree.CreateEnumerator(-1, -1, false);
		CellRecord4 buffer = new CellRecord4();
		CellRecord4 record = buffer;
		while (rows.MoveNext())
		{
			TreeNode node = rows.GetFormat();
			if (BorderStyles.IsHidden(node.GetFlags()) || node.GetHeight() == 0 || node.GetSize() <= 0)
			{
				continue;
			}
			IPositionCursor cursor = node.FindSegment(-1, -1, true);
			Style style = null;
			CellValueType valueType = CellValueType.IsNull;
			bool found = false;
			int column;
			while ((column = cursor.Position()) >= 0)
			{
				record = node.ReadValueAt(column, buffer, 7);
				if (this.GetColumnCount(record.ColumnIndex) <= 0)
				{
					continue;
				}
				style = Cell.GetCellStyle(this.cells, node, record);
				valueType = record.GetValueType();
				if (valueType != CellValueType.IsNull)
				{
					found = true;
					break;
				}
				if (result < record.ColumnIndex && SheetRenderUtils.HasStyleDifference(style, this.defaultStyle))
				{
					result = record.ColumnIndex;
				}
			}
			if (!found)
			{
				continue;
			}
			int endColumn = record.ColumnIndex;
			// Only strings that are not wrapped or shrunk, are left, general, center or
			// center-across aligned, and have a rotation that is non-negative and other than 90 or
			// 255 can spill into neighbouring columns.
			if (valueType == CellValueType.IsString && !style.IsTextWrapped && !style.ShrinkToFit)
			{
				if (style.HorizontalAlignment == TextAlignmentType.Left || style.HorizontalAlignment == TextAlignmentType.General || style.HorizontalAlignment == TextAlignmentType.Center || style.HorizontalAlignment == TextAlignmentType.CenterAcross)
				{
					int rotation = style.RotationAngle;
					if (rotation >= 0 && rotation != 90 && rotation != 255)
					{
						string text = Cell.GetDisplayText(this.cells, node, record, 0, false);
						// When the CellTextLengthLimit behaviour is on, only the first 1024
						// characters are measured.
						if ((this.renderOptions.GetRenderingBehavior() & ExcelRenderingBehavior.CellTextLengthLimit) != 0 && text.Length > 1024)
						{
							text = text.Substring(0, 1024);
						}
						Font font = this.defaultStyle.Font;
						if (style != null && style.GetFontOrNull() != null)
						{
							font = style.GetFontOrNull();
						}
						// Text that contains right-to-left characters is not measured, so its cell
						// keeps its own column as the end.
						if (!BidiUtil.ContainsRtl(text))
						{
							double textExtent = SheetRenderUtils.MeasureTextRotatedExtent(text, font, 1d, style.RotationAngle);
							// Column width in points, scaled by the sheet's horizontal font scale
							// so it can be compared with the measured text.
							double columnWidth = this.cells.ColumnStore.GetWidthInch(endColumn) * 72d * this.fontScaleFactors[0];
							if (textExtent >= columnWidth)
							{
								double overflow;
								// Centered text spreads evenly, so only half of the excess, plus
								// 1, lies to the right of the cell. For example, text measuring
								// 150 in a column of 64 gives 44 of overflow when centered and 86
								// when left-aligned. FitColumnsToWidth turns that overflow,
								// starting from the next column, into the end column.
								if (style.HorizontalAlignment == TextAlignmentType.Center || style.HorizontalAlignment == TextAlignmentType.CenterAcross)
								{
									overflow = (textExtent - columnWidth) / 2d + 1d;
								}
								else
								{
									overflow = textExtent - columnWidth;
								}
								endColumn = SheetRenderUtils.FitColumnsToWidth(this.cells.ColumnStore, record.ColumnIndex + 1, overflow, this.fontScaleFactors[0], maxColumn, false);
							}
						}
					}
				}
			}
			CellRange2 containing;
			// A value cell that lies inside a merged range does not move the result here. Merged
			// ranges are handled afterwards using their own LastColumn.
			if (result < endColumn && !SheetRenderUtils.TryFindRegionContaining(node.GetDepth(), record.ColumnIndex, this.mergedRanges, out containing))
			{
				result = endColumn;
			}
		}
		for (int i = this.mergedRanges.Count - 1; i >= 0; i--)
		{
			CellRange2 range = (CellRange2)this.mergedRanges[i];
			// Merged ranges that end at column 16383, the last column of a 16384-column sheet, are
			// ignored, so full-row merges do not stretch the extent.
			if (result < range.LastColumn && range.LastColumn < 16383 && this.MergedRangeHasContent(range, false, false))
			{
				result = range.LastColumn;
			}
		}
		if (this.shapeAnchors != null && this.shapeAnchors.Count > 0)
		{
			for (int i = 0; i < this.shapeAnchors.Count; i++)
			{
				int anchorEndColumn = ((ShapeAnchorInfo)this.shapeAnchors[i]).GetCellArea().EndColumn;
				if (anchorEndColumn > result)
				{
					result = anchorEndColumn;
				}
			}
		}
		if (this.sheet.HasSparklines())
		{
			foreach (SparklineGroup group in this.sheet.SparklineGroupList)
			{
				SparklineCollection sparklines = group.Sparklines;
				if (sparklines.GetHostSheet().Index == this.sheet.Index)
				{
					foreach (Sparkline sparkline in sparklines)
					{
						if (sparkline.Column > result)
						{
							result = sparkline.Column;
						}
					}
				}
			}
		}
		// The result is clamped so that overflow, anchors or sparklines never push it past
		// maxColumn.
		if (result >= maxColumn)
		{
			return maxColumn;
		}
		return result;
	}

	/// <summary>
	/// Renders the selected sheets in order until the page limit is hit. When a start page or a
	/// finite page count is requested, hasEarlierSheets and hasLaterSheets are recomputed from
	/// whether any selected sheet's headers or footers contain certain StringTable strings;
	/// otherwise they keep their default of true. While hasLaterSheets is true, IsPageLimitReached
	/// is false, so every page of every sheet is laid out.
	/// </summary>
	public virtual void RenderSheetSet(SheetSet sheetSet)
	{
		IndexList sheetIndexes = sheetSet.GetSheetIndexes(this.book.Worksheets);
		if (this.renderOptions.PageIndex > 0)
		{
			this.hasEarlierSheets = this.ContainsHeaderFooterText(StringTable.GetString(-301304167), sheetIndexes);
		}
		if (this.renderOptions.PageCount < int.MaxValue)
		{
			this.hasLaterSheets = this.ContainsHeaderFooterText(StringTable.GetString(-301304176), sheetIndexes);
		}
		for (int i = 0; i < sheetIndexes.Count(); i++)
		{
			if (!this.RenderWorksheet(this.book.Worksheets[sheetIndexes[i]]))
			{
				break;
			}
		}
	}

	/// <summary>
	/// Renders the sheet set named in the options.
	/// </summary>
	public void RenderAll()
	{
		this.RenderSheetSet(this.renderOptions.SheetSet);
	}

	/// <summary>
	/// Pages one sheet and then its sheet-end comments. It returns false once enough pages exist,
	/// which makes RenderSheetSet stop.
	/// </summary>
	protected bool RenderWorksheet(Worksheet worksheet)
	{
		this.PaginateSheet(worksheet.Index);
		this.LayoutSheetEndComments();
		return !this.IsPageLimitReached();
	}

	/// <summary>
	/// Works out the cell bounds of one area and its zoom. With useArea, any side given as -1 takes
	/// the sheet's print extent; without it, the whole extent is used. The method also loads the
	/// repeat bounds and sizes the headings when they print. Unless only an area or only drawings
	/// are rendered, it computes a fit zoom and derives scaleFactors from it. For example, a font
	/// scale of 1 and a zoom of 80 give scaleFactors of 0.8 by 0.8.
	/// </summary>
	protected CellArea ResolveAreaBounds(CellArea area, bool useArea)
	{
		int startRow;
		int startColumn;
		int endRow;
		int endColumn;
		if (useArea)
		{
			startRow = area.StartRow == -1 ? this.FirstPrintRow() : area.StartRow;
			startColumn = area.StartColumn == -1 ? this.FirstPrintColumn() : area.StartColumn;
			endRow = area.EndRow == -1 ? this.LastPrintRow() : area.EndRow;
			endColumn = area.EndColumn == -1 ? this.LastPrintColumn() : area.EndColumn;
		}
		else
		{
			startRow = this.FirstPrintRow();
			endRow = this.LastPrintRow();
			startColumn = this.FirstPrintColumn();
			endColumn = this.LastPrintColumn();
		}
		int[] repeats = SheetRenderUtils.GetRepeatRegionBounds(this.sheet);
		this.repeatRowStart = repeats[0];
		this.repeatRowEnd = repeats[1];
		this.repeatColumnStart = repeats[2];
		this.repeatColumnEnd = repeats[3];
		CellArea bounds = default(CellArea);
		bounds.StartRow = startRow;
		bounds.StartColumn = startColumn;
		bounds.EndRow = endRow;
		bounds.EndColumn = endColumn;
		if (this.sheet.GetPageSetup().PrintHeadings)
		{
			// The heading size is measured from the label of the largest row number the area shows
			// (endRow + 1), in the default font.
			this.headingSize = SheetRenderUtils.MeasureRichTextSize(endRow + 1, this.book.DefaultStyle.Font);
		}
		if (!this.renderOptions.OnlyArea && !this.renderOptions.IsDrawingOnly())
		{
			// Headings take space from the printable area, so the zoom is fitted to what remains.
			this.zoom = PageScaling.CalculateFitZoom(this.sheet, this.printableWidth - this.headingSize.Width, this.printableHeight - this.headingSize.Height, startColumn, endColumn, startRow, endRow, this.repeatRowStart, this.repeatRowEnd, this.repeatColumnStart, this.repeatColumnEnd);
			this.scaleFactors = new double[]
			{
				this.fontScaleFactors[0] * this.zoom / 100d,
				this.fontScaleFactors[1] * this.zoom / 100d
			};
		}
		return bounds;
	}

	/// <summary>
	/// Maps PrintingPage to a RegionNeedsPrinting call. Default, or missing options, prints every
	/// region. IgnoreBlank skips blank values but keeps styled cells, and IgnoreStyle skips both.
	/// Any other value prints nothing.
	/// </summary>
	protected bool ShouldPrintRegion(CellRange2 region)
	{
		if (this.renderOptions == null || this.renderOptions.PrintingPage == PrintingPageType.Default)
		{
			return true;
		}
		if (this.renderOptions.PrintingPage == PrintingPageType.IgnoreBlank)
		{
			if (this.RegionNeedsPrinting(region, true, false))
			{
				return true;
			}
		}
		else if (this.renderOptions.PrintingPage == PrintingPageType.IgnoreStyle && this.RegionNeedsPrinting(region, true, true))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Splits one area into pages and appends a record for each page. The order matters. Printable
	/// size is first read again from page setup, which undoes the heading deduction left by the
	/// previous area. Then bounds and zoom are resolved, break lists are built, offsets are summed
	/// at the final scale, and scale settings are stored before any page is added. Each break list
	/// holds page start indexes and ends with one past the last index, so band i spans breaks[i-1]
	/// to breaks[i]-1.
	/// </summary>
	protected virtual void PaginateArea(CellArea area, bool useArea, int areaIndex)
	{
		PageScaling.GetPrintableArea(this.sheet, out this.printableWidth, out this.printableHeight, this.paperWidth, this.paperHeight);
		CellArea bounds = this.ResolveAreaBounds(area, useArea);
		PageSetup pageSetup = this.sheet.GetPageSetup();
		ArrayList rowBreaks = new ArrayList();
		ArrayList rowOffsets = new ArrayList();
		ArrayList columnBreaks = new ArrayList();
		ArrayList columnOffsets = new ArrayList();
		// A rectangle in cell units: X and Width are columns, Y and Height are rows. For example,
		// rows 2 to 10 and columns 0 to 4 give (0, 2, 5, 9).
		System.Drawing.Rectangle checkRange = new System.Drawing.Rectangle(bounds.StartColumn, bounds.StartRow, bounds.EndColumn - bounds.StartColumn + 1, bounds.EndRow - bounds.StartRow + 1);
		this.CollectHorizontalBreaks(this.printableHeight, rowBreaks, checkRange);
		this.CollectVerticalBreaks(this.printableWidth, columnBreaks, checkRange);
		// Break collection above still sees the full printable size. The heading band is removed
		// only afterwards, and this persists in the fields until the next area starts.
		this.printableWidth -= this.headingSize.Width * this.scaleFactors[0];
		this.printableHeight -= this.headingSize.Height * this.scaleFactors[1];
		this.ComputeRowOffsets(rowBreaks, rowOffsets);
		this.ComputeColumnOffsets(columnBreaks, columnOffsets);
		this.CollectRepeatRegions();
		this.StoreScaleSettings();
		// Records where this area's pages begin, so the trailing blank-page pass below removes
		// only pages of this area.
		int firstNewPage = this.pages.Count;
		CellRange2 region = default(CellRange2);
		// When either break list is empty, a single record is added for the area with a default
		// region and rectangle.
		if (rowBreaks.Count <= 0 || columnBreaks.Count <= 0)
		{
			this.AddPageRecordForRegion(region, default(System.Drawing.RectangleF), bounds, areaIndex);
			return;
		}
		System.Drawing.RectangleF pageRect;
		// OverThenDown walks each row band across all column bands before moving down; the other
		// order walks down each column band first. For example, with 2 row bands and 2 column
		// bands the pages come out as (r1,c1),(r1,c2),(r2,c1),(r2,c2) in the first order and as
		// (r1,c1),(r2,c1),(r1,c2),(r2,c2) in the second.
		if (pageSetup.Order == PrintOrderType.OverThenDown)
		{
			for (int i = 1; i < rowBreaks.Count; i++)
			{
				region.LastRow = (int)rowBreaks[i] - 1;
				region.FirstRow = (int)rowBreaks[i - 1];
				for (int j = 1; j < columnBreaks.Count; j++)
				{
					region.LastColumn = (int)columnBreaks[j] - 1;
					region.FirstColumn = (int)columnBreaks[j - 1];
					// For right-to-left sheets the rectangle is mirrored: its X is the negated
					// right edge of the column band.
					if (this.sheet.DisplayRightToLeft)
					{
						pageRect = new System.Drawing.RectangleF(-(float)columnOffsets[j], (float)rowOffsets[i - 1], (float)columnOffsets[j] - (float)columnOffsets[j - 1], (float)rowOffsets[i] - (float)rowOffsets[i - 1]);
					}
					else
					{
						pageRect = new System.Drawing.RectangleF((float)columnOffsets[j - 1], (float)rowOffsets[i - 1], (float)columnOffsets[j] - (float)columnOffsets[j - 1], (float)rowOffsets[i] - (float)rowOffsets[i - 1]);
					}
					// Explicit print areas print every band; only the used-extent path applies the
					// PrintingPage filter.
					if (useArea || this.ShouldPrintRegion(region))
					{
						this.AddPageRecordForRegion(region, pageRect, bounds, areaIndex);
						// Paging stops as soon as the requested page count is reached, and the
						// remaining bands are not recorded.
						if (this.IsPageLimitReached())
						{
							return;
						}
					}
				}
			}
		}
		else
		{
			for (int j = 1; j < columnBreaks.Count; j++)
			{
				region.LastColumn = (int)columnBreaks[j] - 1;
				region.FirstColumn = (int)columnBreaks[j - 1];
				// An empty column band is skipped, and only in this order.
				if (region.FirstColumn > region.LastColumn)
				{
					continue;
				}
				for (int i = 1; i < rowBreaks.Count; i++)
				{
					region.LastRow = (int)rowBreaks[i] - 1;
					region.FirstRow = (int)rowBreaks[i - 1];
					if (this.sheet.DisplayRightToLeft)
					{
						pageRect = new System.Drawing.RectangleF(-(float)columnOffsets[j], (float)rowOffsets[i - 1], (float)columnOffsets[j] - (float)columnOffsets[j - 1], (float)rowOffsets[i] - (float)rowOffsets[i - 1]);
					}
					else
					{
						pageRect = new System.Drawing.RectangleF((float)columnOffsets[j - 1], (float)rowOffsets[i - 1], (float)columnOffsets[j] - (float)columnOffsets[j - 1], (float)rowOffsets[i] - (float)rowOffsets[i - 1]);
					}
					if (useArea || this.ShouldPrintRegion(region))
					{
						this.AddPageRecordForRegion(region, pageRect, bounds, areaIndex);
						if (this.IsPageLimitReached())
						{
							return;
						}
					}
				}
			}
		}
		// When the used extent is paged with no repeated rows or columns, pages at the end that
		// RegionNeedsPrinting finds empty are removed. Removal stops at the first page with
		// content, and emittedPages is lowered to match.
		if (this.HasNoRepeats(useArea))
		{
			for (int i = this.pages.Count - 1; i >= firstNewPage; i--)
			{
				CellRange2 pageRange = ((CellContext)this.pages[i]).Range;
				if (this.RegionNeedsPrinting(pageRange, false, false))
				{
					break;
				}
				this.pages.RemoveAt(i);
				this.emittedPages--;
			}
		}
	}

	/// <summary>
	/// True only on the used-extent path when there are neither repeat rows nor repeat columns.
	/// </summary>
	protected bool HasNoRepeats(bool useArea)
	{
		return !useArea && this.repeatRowStart == -1 && this.repeatColumnStart == -1;
	}

	/// <summary>
	/// While hasLaterSheets is true the limit is never reached. Otherwise pages before PageIndex do
	/// not count toward PageCount. For example, PageIndex 2 and PageCount 3 stop paging once 5
	/// pages have been emitted.
	/// </summary>
	protected bool IsPageLimitReached()
	{
		if (this.hasLaterSheets)
		{
			return false;
		}
		return this.emittedPages - this.renderOptions.PageIndex >= this.renderOptions.PageCount;
	}

	/// <summary>
	/// Lays out comments for PrintSheetEnd after the sheet's cell pages. A comment is kept only if
	/// its cell lies inside a print area, or all are kept when there are no print areas. Space is
	/// counted in lines of the sheet's standard row height. Each comment part takes GetIndex lines,
	/// a part that does not fit in the remaining lines starts a new page, and one blank line
	/// follows each comment. For example, a printable height of 700 with a line height of 15 gives
	/// 46 lines per page.
	/// </summary>
	private void LayoutSheetEndComments()
	{
		if (this.sheet.GetPageSetup().PrintComments != PrintCommentsType.PrintSheetEnd)
		{
			return;
		}
		if (this.sheet.CommentList == null || this.sheet.CommentList.Count == 0)
		{
			return;
		}
		ArrayList selectedComments = new ArrayList();
		if (this.printAreas == null || this.printAreas.Count == 0)
		{
			foreach (Comment comment in this.sheet.CommentList)
			{
				selectedComments.Add(comment);
			}
		}
		else
		{
			foreach (Comment comment in this.sheet.CommentList)
			{
				for (int j = 0; j < this.printAreas.Count; j++)
				{
					CellArea area = this.printAreas[j];
					if (comment.Row >= area.StartRow && comment.Row <= area.EndRow && comment.Column >= area.StartColumn && comment.Column <= area.EndColumn)
					{
						selectedComments.Add(comment);
						break;
					}
				}
			}
		}
		if (selectedComments.Count <= 0)
		{
			return;
		}
		float offsetX = 0f;
		float offsetY = 0f;
		DrawingElement drawing = new DrawingElement();
		// Converts the standard row height from pixels to points (× 72 / DPI) and applies the
		// vertical scale.
		float lineHeight = (float)(this.sheet.Cells.StandardHeightPixels * 72f * this.scaleFactors[1]) / UnitConverter3.GetDpi();
		int linesPerPage = (int)(this.printableHeight / lineHeight);
		int usedLines = 0;
		this.AddCommentPage(drawing);
		for (int i = 0; i < selectedComments.Count; i++)
		{
			Comment current = (Comment)selectedComments[i];
			// Scale settings come from SheetOptions. When paging stored none for this sheet,
			// font-scale settings are stored first so that the lookup succeeds.
			RenderOptions options = (RenderOptions)this.renderer.SheetOptions[this.cells.OwnerSheet.Index];
			if (options == null)
			{
				this.StoreFontScaleSettings();
				options = (RenderOptions)this.renderer.SheetOptions[this.cells.OwnerSheet.Index];
			}
			CommentLayout layout = new CommentLayout(current, this.sheet, options.Scale, (float)this.printableWidth, (float)this.printableHeight, this.commentState, options.GetFontScale());
			List<IndexedTarget> parts = layout.BuildParts();
			for (int j = 0; j < parts.Count; j++)
			{
				IndexedTarget part = parts[j];
				if (linesPerPage - usedLines < part.GetIndex())
				{
					drawing = new DrawingElement();
					offsetY = 0f;
					usedLines = 0;
					this.AddCommentPage(drawing);
				}
				// Parts are placed by translation only. offsetX stays 0, so every part starts at
				// the left edge of the comment page.
				part.GetTarget().SetTransform(new System.Drawing.Drawing2D.Matrix(1f, 0f, 0f, 1f, offsetX, offsetY));
				drawing.AddChild((IDrawable2)part.GetTarget());
				offsetY += part.GetIndex() * lineHeight;
				usedLines += part.GetIndex();
			}
			offsetY += lineHeight;
			usedLines++;
		}
	}

	/// <summary>
	/// AreaIndex -1 marks a comment page. The record carries the paper size, the plain margins and
	/// the drawing to fill, but no cell range.
	/// </summary>
	private void AddCommentPage(DrawingElement drawing)
	{
		CellContext page = new CellContext();
		page.AreaIndex = -1;
		page.SheetIndex = this.sheetIndex;
		page.PageWidth = this.paperWidth;
		page.PageHeight = this.paperHeight;
		page.LeftMargin = this.leftMargin;
		page.RightMargin = this.rightMargin;
		page.TopMargin = this.topMargin;
		page.BottomMargin = this.bottomMargin;
		page.Drawing = drawing;
		this.pages.Add(page);
		this.emittedPages++;
	}

	/// <summary>
	/// Pages one sheet. fontScaleFactors is set first because InitSheet's shape anchors and the
	/// later scale computations read it. A chart sheet gets a single full-page record. Without
	/// print areas, the used extent is paged as one area with index -1, or nothing is paged when
	/// the sheet has no extent. Otherwise each print area is paged with its own index.
	/// </summary>
	private void PaginateSheet(int index)
	{
		Worksheet worksheet = this.book.Worksheets[index];
		this.sheetIndex = index;
		this.fontScaleFactors = PageScaling.GetFontScaleFactors(worksheet);
		if (worksheet.Type == SheetType.Chart)
		{
			this.AddChartSheetPage(worksheet);
			return;
		}
		this.InitSheet(worksheet);
		if (this.printAreas == null || this.printAreas.Count == 0)
		{
			if (this.HasNoPrintExtent())
			{
				return;
			}
			this.PaginateArea(default(CellArea), false, -1);
			return;
		}
		if (worksheet.ViewType != ViewType.PageLayoutView)
		{
			// Print areas are merged with MergeAreasUntilStable, except in page layout view.
			CellAreaOps.MergeAreasUntilStable(this.printAreas);
		}
		for (int i = 0; i < this.printAreas.Count; i++)
		{
			CellArea area = this.printAreas[i];
			// Areas that cover whole columns (rows 0 to 65535, rows 0 to 1048575, or rows -1 to
			// -1) take their rows from the print extent, and any column side of -1 is filled from
			// it as well. Whole-row areas whose columns are -1 take the extent's columns. Both
			// kinds are skipped when the sheet has no extent. The area is a local copy, so
			// printAreas itself is not changed.
			if (area.StartRow == 0 && area.EndRow == 65535 || (area.StartRow == -1 && area.EndRow == -1 || area.StartRow == 0 && area.EndRow == 1048575))
			{
				if (this.HasNoPrintExtent())
				{
					continue;
				}
				area.EndRow = this.LastPrintRow();
				area.StartRow = this.FirstPrintRow();
				if (area.StartColumn == -1)
				{
					area.StartColumn = this.FirstPrintColumn();
				}
				if (area.EndColumn == -1)
				{
					area.EndColumn = this.LastPrintColumn();
				}
			}
			else if (area.StartColumn == -1 && area.EndColumn == -1)
			{
				if (this.HasNoPrintExtent())
				{
					continue;
				}
				area.StartColumn = this.FirstPrintColumn();
				area.EndColumn = this.LastPrintColumn();
			}
			this.PaginateArea(area, true, i);
		}
	}

	/// <summary>
	/// True when any side of the print extent is negative. The first call triggers
	/// ComputePrintExtent.
	/// </summary>
	private bool HasNoPrintExtent()
	{
		return this.LastPrintRow() < 0 || this.LastPrintColumn() < 0 || this.FirstPrintColumn() < 0 || this.FirstPrintRow() < 0;
	}

	/// <summary>
	/// A chart sheet prints as one page at scale 1. The default scale settings are stored, margins
	/// pass through the centering helpers with an empty region, and Bounds is the whole paper in
	/// points.
	/// </summary>
	private void AddChartSheetPage(Worksheet chartSheet)
	{
		this.InitSheetBasic(chartSheet);
		CellContext page = new CellContext();
		CellRange2 region = default(CellRange2);
		this.StoreDefaultScaleSettings();
		page.SheetIndex = this.sheetIndex;
		page.Range = region;
		page.AreaStartRow = 0;
		page.AreaEndRow = 0;
		page.AreaStartColumn = 0;
		page.AreaEndColumn = 0;
		page.PageWidth = this.paperWidth;
		page.PageHeight = this.paperHeight;
		page.ContentWidth = this.printableWidth;
		page.ContentHeight = this.printableHeight;
		page.MergedRanges = this.mergedRanges;
		double[] margins = new double[2];
		this.ComputeHorizontalMargins(region.FirstColumn, region.LastColumn, this.printableWidth, margins);
		page.LeftMargin = margins[0];
		page.RightMargin = margins[1];
		this.ComputeVerticalMargins(region.FirstRow, region.LastRow, this.printableHeight, margins);
		page.TopMargin = margins[0];
		page.BottomMargin = margins[1];
		page.Bounds = new System.Drawing.RectangleF(0f, 0f, (float)this.paperWidth * 72f, (float)this.paperHeight * 72f);
		this.pages.Add(page);
		this.emittedPages++;
	}

	/// <summary>
	/// Computes left and right margins in points for one page. With horizontal centering, which is
	/// ignored in one-page and all-columns-per-sheet modes, half of the spare width is added to
	/// each margin and rounded by RoundMargin. The content width is the page's columns plus the
	/// repeat columns when the page does not already contain them, scaled. For example, total 500,
	/// content 300 and a left margin of 54 give RoundMargin(154). Negative results are clamped to
	/// 0.
	/// </summary>
	private void ComputeHorizontalMargins(int startColumn, int endColumn, double totalWidth, double[] margins)
	{
		double left = 0d;
		double right = 0d;
		if (this.sheet.GetPageSetup().CenterHorizontally && !this.renderOptions.OnePagePerSheet && !this.renderOptions.AllColumnsInOnePagePerSheet)
		{
			double contentWidth = 0d;
			bool includesRepeats = false;
			// Checks whether the page's own columns already include a repeat column, so the repeat
			// width is not counted twice.
			for (int i = startColumn; i <= endColumn; i++)
			{
				if (i >= this.repeatColumnStart && i <= this.repeatColumnEnd)
				{
					includesRepeats = true;
				}
			}
			contentWidth += this.GetColumnWidthBetween(startColumn, endColumn);
			if (!includesRepeats && this.repeatColumnStart >= 0 && this.repeatColumnEnd >= 0)
			{
				contentWidth += this.GetColumnWidthBetween(this.repeatColumnStart, this.repeatColumnEnd);
			}
			contentWidth *= this.scaleFactors[0];
			if (totalWidth > contentWidth)
			{
				double half = (totalWidth - contentWidth) / 2d;
				left = half + this.leftMargin;
				left = PrintPageRenderer.RoundMargin(left);
				right = half + this.rightMargin;
				right = PrintPageRenderer.RoundMargin(right);
			}
			else
			{
				left = this.leftMargin;
				right = this.rightMargin;
			}
		}
		else
		{
			left = this.leftMargin;
			right = this.rightMargin;
		}
		if (left < 0d)
		{
			left = 0d;
		}
		if (right < 0d)
		{
			right = 0d;
		}
		margins[0] = left;
		margins[1] = right;
	}

	/// <summary>
	/// Vertical counterpart of ComputeHorizontalMargins, using rows and repeat rows. Only
	/// OnePagePerSheet turns the centering off here.
	/// </summary>
	private void ComputeVerticalMargins(int startRow, int endRow, double totalHeight, double[] margins)
	{
		double top = 0d;
		double bottom = 0d;
		if (this.sheet.GetPageSetup().CenterVertically && !this.renderOptions.OnePagePerSheet)
		{
			double contentHeight = 0d;
			bool includesRepeats = false;
			for (int i = startRow; i <= endRow; i++)
			{
				if (i >= this.repeatRowStart && i <= this.repeatRowEnd)
				{
					includesRepeats = true;
				}
			}
			contentHeight += this.GetRowHeightBetween(startRow, endRow);
			if (!includesRepeats && this.repeatRowStart >= 0 && this.repeatRowEnd >= 0)
			{
				contentHeight += this.GetRowHeightBetween(this.repeatRowStart, this.repeatRowEnd);
			}
			contentHeight *= this.scaleFactors[1];
			if (totalHeight > contentHeight)
			{
				double half = (totalHeight - contentHeight) / 2d;
				top = half + this.topMargin;
				top = PrintPageRenderer.RoundMargin(top);
				bottom = half + this.bottomMargin;
				bottom = PrintPageRenderer.RoundMargin(bottom);
			}
			else
			{
				top = this.topMargin;
				bottom = this.bottomMargin;
			}
		}
		else
		{
			top = this.topMargin;
			bottom = this.bottomMargin;
		}
		if (top < 0d)
		{
			top = 0d;
		}
		if (bottom < 0d)
		{
			bottom = 0d;
		}
		margins[0] = top;
		margins[1] = bottom;
	}

	/// <summary>
	/// Rounds a point value to hundredths of a centimetre. For example, 50 pt is 1.7639 cm, which
	/// rounds to 1.76 cm and comes back as about 49.89 pt.
	/// </summary>
	private static double RoundMargin(double value)
	{
		return Math.Round(value * 2.54 / 72d, 2) * 72d / 2.54;
	}

	/// <summary>
	/// Appends one page record for a region. Margins are computed unless OnlyArea is set, but
	/// OnePagePerSheet without IgnoreMargins still gets them. The page size depends on the mode.
	/// One page per sheet grows the page, in inches, to content plus headings plus margins. All
	/// columns on one page does the same for width only and keeps the paper height. Only-area sizes
	/// the page to content plus headings. Otherwise the paper and printable sizes are used. The
	/// workbook's page counter is also increased.
	/// </summary>
	protected void AddPageRecordForRegion(CellRange2 region, System.Drawing.RectangleF bounds, CellArea area, int areaIndex)
	{
		CellContext page = new CellContext();
		page.AreaIndex = areaIndex;
		page.SheetIndex = this.sheetIndex;
		page.Range = new CellRange2(region.FirstRow, region.FirstColumn, region.LastRow, region.LastColumn);
		page.AreaStartRow = area.StartRow;
		page.AreaEndRow = area.EndRow;
		page.AreaStartColumn = area.StartColumn;
		page.AreaEndColumn = area.EndColumn;
		double[] margins = new double[2];
		if (!this.renderOptions.OnlyArea || this.renderOptions.OnePagePerSheet && !this.renderOptions.IgnoreMargins)
		{
			this.ComputeHorizontalMargins(region.FirstColumn, region.LastColumn, this.printableWidth, margins);
			page.LeftMargin = margins[0];
			page.RightMargin = margins[1];
			this.ComputeVerticalMargins(region.FirstRow, region.LastRow, this.printableHeight, margins);
			page.TopMargin = margins[0];
			page.BottomMargin = margins[1];
		}
		if (this.renderOptions != null && this.renderOptions.OnePagePerSheet)
		{
			page.ContentWidth = bounds.Width;
			// Repeat columns add to the content width only when they start left of this region,
			// and repeat rows add to the height likewise.
			if (this.repeatColumnStart != -1 && this.repeatColumnStart < region.FirstColumn)
			{
				double repeatWidth = 0d;
				repeatWidth += this.GetColumnWidthBetween(this.repeatColumnStart, this.repeatColumnEnd);
				repeatWidth *= this.scaleFactors[0];
				page.ContentWidth += repeatWidth;
			}
			page.ContentHeight = bounds.Height;
			if (this.repeatRowStart != -1 && this.repeatRowStart < region.FirstRow)
			{
				double repeatHeight = 0d;
				repeatHeight += this.GetRowHeightBetween(this.repeatRowStart, this.repeatRowEnd);
				repeatHeight *= this.scaleFactors[1];
				page.ContentHeight += repeatHeight;
			}
			// Content, headings and margins are all in points, so each term is divided by 72 to
			// give inches, like paperWidth. For example, content 720, a heading of 20 at scale 1,
			// and margins of 54 and 54 give 10 + 0.28 + 1.5, about 11.78 in.
			page.PageWidth = page.ContentWidth / 72d + this.headingSize.Width * this.scaleFactors[0] / 72d + (page.LeftMargin + page.RightMargin) / 72d;
			page.PageHeight = page.ContentHeight / 72d + this.headingSize.Height * this.scaleFactors[1] / 72d + (page.TopMargin + page.BottomMargin) / 72d;
		}
		else if (this.renderOptions != null && this.renderOptions.AllColumnsInOnePagePerSheet)
		{
			page.ContentWidth = bounds.Width;
			if (this.repeatColumnStart != -1 && this.repeatColumnStart < region.FirstColumn)
			{
				double repeatWidth = 0d;
				repeatWidth += this.GetColumnWidthBetween(this.repeatColumnStart, this.repeatColumnEnd);
				repeatWidth *= this.scaleFactors[0];
				page.ContentWidth += repeatWidth;
			}
			page.ContentHeight = bounds.Height;
			page.PageWidth = page.ContentWidth / 72d + this.headingSize.Width * this.scaleFactors[0] / 72d + (page.LeftMargin + page.RightMargin) / 72d;
			page.PageHeight = this.paperHeight;
		}
		else if (this.renderOptions != null && this.renderOptions.OnlyArea)
		{
			page.ContentWidth = bounds.Width;
			if (this.repeatColumnStart != -1 && this.repeatColumnStart < region.FirstColumn)
			{
				double repeatWidth = 0d;
				repeatWidth += this.GetColumnWidthBetween(this.repeatColumnStart, this.repeatColumnEnd);
				repeatWidth *= this.scaleFactors[0];
				page.ContentWidth += repeatWidth;
			}
			page.ContentHeight = bounds.Height;
			if (this.repeatRowStart != -1 && this.repeatRowStart < region.FirstRow)
			{
				double repeatHeight = 0d;
				repeatHeight += this.GetRowHeightBetween(this.repeatRowStart, this.repeatRowEnd);
				repeatHeight *= this.scaleFactors[1];
				page.ContentHeight += repeatHeight;
			}
			page.PageWidth = page.ContentWidth / 72d + this.headingSize.Width * this.scaleFactors[0] / 72d;
			page.PageHeight = page.ContentHeight / 72d + this.headingSize.Height * this.scaleFactors[1] / 72d;
		}
		else
		{
			page.PageWidth = this.paperWidth;
			page.PageHeight = this.paperHeight;
			page.ContentWidth = this.printableWidth;
			page.ContentHeight = this.printableHeight;
		}
		// Each page gets its own list: the repeat merged ranges plus the merged ranges that
		// overlap the region.
		page.MergedRanges = this.GetMergedRangesFor(region);
		page.Bounds = bounds;
		this.pages.Add(page);
		this.emittedPages++;
		this.book.PageCounter.Increment();
	}

	/// <summary>
	/// Adds the merged ranges that touch the repeat rows or repeat columns to repeatMergedRanges.
	/// Only InitSheet resets this list, so it gathers ranges across all areas of a sheet. With no
	/// repeats the bounds are -1 and no range with non-negative indexes matches.
	/// </summary>
	protected void CollectRepeatRegions()
	{
		if (this.mergedRanges != null)
		{
			foreach (CellRange2 range in this.mergedRanges)
			{
				if (range.FirstRow <= this.repeatRowEnd && range.LastRow >= this.repeatRowStart || range.FirstColumn <= this.repeatColumnEnd && range.LastColumn >= this.repeatColumnStart)
				{
					this.repeatMergedRanges.Add(range);
				}
			}
		}
	}

	private ArrayList GetMergedRangesFor(CellRange2 region)
	{
		ArrayList result = new ArrayList();
		foreach (CellRange2 repeatRange in this.repeatMergedRanges)
		{
			result.Add(repeatRange);
		}
		if (this.mergedRanges != null)
		{
			foreach (CellRange2 range in this.mergedRanges)
			{
				if (range.FirstRow <= region.LastRow && range.FirstColumn <= region.LastColumn && range.LastRow >= region.FirstRow && range.LastColumn >= region.FirstColumn)
				{
					result.Add(range);
				}
			}
		}
		// The combined list is ordered by CellRange2's own comparison, the same order mergedRanges
		// was sorted into.
		result.Sort();
		return result;
	}

	private bool IsWithin(int value, int low, int high)
	{
		return low <= value && high >= value;
	}

	/// <summary>
	/// Returns the already-scaled height of repeat rows printed above a page that starts at row.
	/// Past the repeat block the full height counts; inside it, only the repeat rows above row
	/// count; at or above its start, nothing does. For example, with repeat rows 0 to 2 of 20 each
	/// at scale 1, row 1 gives 20 and row 5 gives the full 60 passed in.
	/// </summary>
	private double GetRepeatRowsHeight(int row, double fullHeight)
	{
		if (this.repeatRowStart == -1)
		{
			return 0d;
		}
		double height;
		if (row > this.repeatRowEnd)
		{
			height = fullHeight;
		}
		else if (row > this.repeatRowStart)
		{
			height = this.GetRowHeightBetween(this.repeatRowStart, row - 1) * this.scaleFactors[1];
		}
		else
		{
			height = 0d;
		}
		return height;
	}

	/// <summary>
	/// Width counterpart of GetRepeatRowsHeight, for repeat columns.
	/// </summary>
	private double GetRepeatColumnsWidth(int column, double fullWidth)
	{
		if (this.repeatColumnStart == -1)
		{
			return 0d;
		}
		double width;
		if (column > this.repeatColumnEnd)
		{
			width = fullWidth;
		}
		else if (column > this.repeatColumnStart)
		{
			width = this.GetColumnWidthBetween(this.repeatColumnStart, column - 1) * this.scaleFactors[0];
		}
		else
		{
			width = 0d;
		}
		return width;
	}

	/// <summary>
	/// Returns the extra break rows for rows startRow to endRow-1, so each page fits the printable
	/// height minus headings and repeat rows. Row heights are adjusted for the default font and
	/// scaled. When adding a row overflows, that row starts a new page and its height seeds the
	/// next one. For example, with 100 available and rows of 20 at scale 1, rows 0 to 4 fill
	/// exactly 100, and row 5 makes 120 and becomes a break.
	/// </summary>
	private ArrayList SplitRows(int startRow, int endRow, PageSetup pageSetup, double repeatHeight)
	{
		ArrayList breaks = new ArrayList();
		double used = 0d;
		double available = this.printableHeight - this.headingSize.Height * this.scaleFactors[1] - this.GetRepeatRowsHeight(startRow, repeatHeight);
		for (int row = startRow; row < endRow; row++)
		{
			double height = this.GetRowHeight(row);
			height = FontSizeAdjuster.AdjustSize(height, this.book.DefaultStyle.Font, this.fontScaleFactors[1]);
			used += height * this.scaleFactors[1];
			if (used > available)
			{
				breaks.Add(row);
				used = height * this.scaleFactors[1];
				// The available height is computed again for each new page, because
				// GetRepeatRowsHeight depends on where the page starts.
				available = this.printableHeight - this.headingSize.Height * this.scaleFactors[1] - this.GetRepeatRowsHeight(row, repeatHeight);
			}
		}
		return breaks;
	}

	/// <summary>
	/// Column counterpart of SplitRows. A 0.01 tolerance keeps rounding from breaking before a
	/// column that fits, and column 0 never becomes a break.
	/// </summary>
	private ArrayList SplitColumns(int startColumn, int endColumn, PageSetup pageSetup, double repeatWidth)
	{
		ArrayList breaks = new ArrayList();
		double used = 0d;
		double available = this.printableWidth - this.headingSize.Width * this.scaleFactors[0] - this.GetRepeatColumnsWidth(startColumn, repeatWidth);
		for (int column = startColumn; column < endColumn; column++)
		{
			double width = this.GetColumnWidth(column);
			used += width * this.scaleFactors[0];
			if (used - 0.01f > available && column > 0)
			{
				breaks.Add(column);
				used = width * this.scaleFactors[0];
				available = this.printableWidth - this.headingSize.Width * this.scaleFactors[0] - this.GetRepeatColumnsWidth(column, repeatWidth);
			}
		}
		return breaks;
	}

	/// <summary>
	/// Builds the sorted row breaks for the check range, starting from its first row and one past
	/// its last. In OnePagePerSheet nothing else is added. With percent scaling, no fit-to-tall
	/// setting, or a zoom already at the minimum, breaks come from AddRowBreaks. Otherwise it tries
	/// lower zooms, one percent at a time, until the rows fit in FitToPagesTall pages, and keeps
	/// the reduced scaleFactors. If even the minimum zoom does not fit, it falls back to
	/// AddRowBreaks at that scale.
	/// </summary>
	protected void CollectHorizontalBreaks(double totalHeight, ArrayList rowBreaks, System.Drawing.Rectangle checkRange)
	{
		PageSetup pageSetup = this.sheet.GetPageSetup();
		rowBreaks.Add(checkRange.Y);
		rowBreaks.Add(checkRange.Y + checkRange.Height);
		double repeatHeight = 0d;
		if (this.renderOptions == null || !this.renderOptions.OnePagePerSheet)
		{
			if (this.repeatRowStart != -1)
			{
				repeatHeight = this.GetRowHeightBetween(this.repeatRowStart, this.repeatRowEnd);
			}
			if (pageSetup.IsPercentScale || pageSetup.FitToPagesTall == 0 || this.zoom == PageScaling.MinimumZoom)
			{
				this.AddRowBreaks(rowBreaks, checkRange, repeatHeight * this.scaleFactors[1]);
				return;
			}
			if (!pageSetup.IsPercentScale && pageSetup.FitToPagesTall != 0)
			{
				double[] scale = (double[])this.scaleFactors.Clone();
				int pagesTall = pageSetup.FitToPagesTall;
				ArrayList candidate;
				bool fitted = false;
				do
				{
					candidate = (ArrayList)rowBreaks.Clone();
					double used = 0d;
					for (int row = checkRange.Y; row < checkRange.Y + checkRange.Height; row++)
					{
						double height = this.GetRowHeight(row);
						used += height;
						double available = this.printableHeight - this.headingSize.Height * scale[1];
						// Repeat rows take space unless the repeat block starts inside the current
						// page, between its last break and this row.
						if (this.repeatRowStart >= 0 && !this.IsWithin(this.repeatRowStart, this.GetLastBreak(candidate, row), row))
						{
							available -= repeatHeight * scale[1];
						}
						if (used * scale[1] - 0.001f > available)
						{
							if (!rowBreaks.Contains(row))
							{
								candidate.Add(row);
							}
							used = height;
						}
					}
					// The page count is the number of breaks minus one, because the list holds the
					// start row and one past the end. For example, FitToPagesTall 2 fits with
					// breaks 0, 40 and 80, but not with 0, 30, 60 and 80, in which case the zoom
					// drops by one.
					if (candidate.Count - 1 <= pagesTall)
					{
						fitted = true;
						break;
					}
					// The zoom field itself is lowered, so the column pass that follows starts
					// from the reduced zoom and StoreScaleSettings records it.
					this.zoom--;
					scale[0] = this.fontScaleFactors[0] * this.zoom / 100d;
					scale[1] = this.fontScaleFactors[1] * this.zoom / 100d;
				}
				while (this.zoom > PageScaling.MinimumZoom);
				this.scaleFactors = scale;
				if (!fitted)
				{
					this.AddRowBreaks(rowBreaks, checkRange, repeatHeight * this.scaleFactors[1]);
					return;
				}
				rowBreaks.Clear();
				rowBreaks.AddRange(candidate);
				rowBreaks.Sort();
			}
		}
	}

	/// <summary>
	/// Adds pivot table breaks and manual horizontal page breaks, but only under percent scaling or
	/// with no fit-to-tall setting. Then it splits every span between consecutive breaks with
	/// SplitRows. A manual break counts only when its columns meet the check range and its row is
	/// after the range's first row and not beyond its last, because Rectangle.IntersectsWith with a
	/// zero-height line excludes both edges.
	/// </summary>
	private void AddRowBreaks(ArrayList rowBreaks, System.Drawing.Rectangle checkRange, double repeatHeight)
	{
		PageSetup pageSetup = this.sheet.GetPageSetup();
		if (pageSetup.IsPercentScale || pageSetup.FitToPagesTall == 0)
		{
			if (this.sheet.HasPivotTables())
			{
				foreach (PivotTable pivotTable in this.sheet.PivotTableList)
				{
					ArrayList pivotBreaks = pivotTable.GetHorizontalBreaks();
					if (pivotBreaks != null && pivotBreaks.Count > 0)
					{
						foreach (int row in pivotBreaks)
						{
							if (!rowBreaks.Contains(row))
							{
								rowBreaks.Add(row);
							}
						}
					}
				}
			}
			foreach (HorizontalPageBreak pageBreak in this.sheet.GetHorizontalPageBreaks())
			{
				System.Drawing.Rectangle breakLine = new System.Drawing.Rectangle(pageBreak.StartColumn, pageBreak.Row, pageBreak.EndColumn - pageBreak.StartColumn + 1, 0);
				if (checkRange.IntersectsWith(breakLine) && !rowBreaks.Contains(pageBreak.Row))
				{
					rowBreaks.Add(pageBreak.Row);
				}
			}
			rowBreaks.Sort();
		}
		ArrayList splits = new ArrayList();
		for (int i = 0; i < rowBreaks.Count - 1; i++)
		{
			int start = (int)rowBreaks[i];
			int end = (int)rowBreaks[i + 1];
			splits.AddRange(this.SplitRows(start, end, pageSetup, repeatHeight));
		}
		foreach (int row in splits)
		{
			if (!rowBreaks.Contains(row))
			{
				rowBreaks.Add(row);
			}
		}
		rowBreaks.Sort();
	}

	/// <summary>
	/// Returns the start of the current page while a fit loop runs. With only the two bounds in the
	/// list, that is the first bound. Otherwise it is the last element, the most recently appended
	/// break, since added breaks follow the two bounds.
	/// </summary>
	private int GetLastBreak(ArrayList breaks, int current)
	{
		if (breaks.Count == 2)
		{
			return (int)breaks[0];
		}
		return (int)breaks[breaks.Count - 1];
	}

	/// <summary>
	/// Turns row breaks into cumulative scaled vertical offsets, one per break, measured from row
	/// 0, so the first offset includes the rows above the area. For example, breaks 3, 10 and 20
	/// with rows of 15 at scale 1 give offsets 45, 150 and 300.
	/// </summary>
	protected void ComputeRowOffsets(ArrayList rowBreaks, ArrayList offsets)
	{
		double offset = 0d;
		int start = (int)rowBreaks[0];
		if (start > 0)
		{
			offset += this.GetRowHeightBetween(0, start - 1) * this.scaleFactors[1];
		}
		offsets.Add((float)offset);
		for (int i = 1; i < rowBreaks.Count; i++)
		{
			int end = (int)rowBreaks[i];
			offset += this.GetRowHeightBetween(start, end - 1) * this.scaleFactors[1];
			start = end;
			offsets.Add((float)offset);
		}
	}

	/// <summary>
	/// Column counterpart of CollectHorizontalBreaks, also skipped for AllColumnsInOnePagePerSheet.
	/// In the fit loop, if the repeat columns alone are wider than the space available, the fit is
	/// abandoned. Both scale factors are then set so that the repeat and area columns exactly fill
	/// totalWidth, and the breaks stay at the two bounds. For example, totalWidth 500 with 100 of
	/// repeats and 900 of columns gives a scale of 0.5.
	/// </summary>
	protected void CollectVerticalBreaks(double totalWidth, ArrayList columnBreaks, System.Drawing.Rectangle checkRange)
	{
		columnBreaks.Add(checkRange.X);
		columnBreaks.Add(checkRange.X + checkRange.Width);
		PageSetup pageSetup = this.sheet.GetPageSetup();
		double repeatWidth = 0d;
		if (this.renderOptions == null || !this.renderOptions.OnePagePerSheet && !this.renderOptions.AllColumnsInOnePagePerSheet)
		{
			if (this.repeatColumnStart != -1)
			{
				repeatWidth += this.GetColumnWidthBetween(this.repeatColumnStart, this.repeatColumnEnd);
			}
			if (pageSetup.IsPercentScale || pageSetup.FitToPagesWide == 0 || this.zoom == PageScaling.MinimumZoom)
			{
				this.AddColumnBreaks(columnBreaks, checkRange, repeatWidth * this.scaleFactors[0]);
				return;
			}
			int pagesWide = pageSetup.FitToPagesWide;
			if (!pageSetup.IsPercentScale && pagesWide != 0)
			{
				double[] scale = (double[])this.scaleFactors.Clone();
				ArrayList candidate;
				bool fitted = false;
				do
				{
					candidate = (ArrayList)columnBreaks.Clone();
					double used = 0d;
					for (int column = checkRange.X; column < checkRange.X + checkRange.Width; column++)
					{
						used += this.GetColumnWidth(column);
						double available = this.printableWidth - this.headingSize.Width * scale[0];
						if (this.repeatColumnStart >= 0 && !this.IsWithin(this.repeatColumnStart, this.GetLastBreak(candidate, column), column))
						{
							if (available < repeatWidth * scale[0])
							{
								used = 0d;
								used += repeatWidth * scale[0];
								used += this.GetColumnWidthBetween(checkRange.X, checkRange.X + checkRange.Width - 1);
								// This path changes scaleFactors directly and leaves zoom as it
								// was, so the vertical scale follows the horizontal one.
								this.scaleFactors[0] = totalWidth / used;
								this.scaleFactors[1] = this.scaleFactors[0];
								return;
							}
							available -= repeatWidth * scale[0];
						}
						if (used * scale[0] > available)
						{
							if (!candidate.Contains(column))
							{
								candidate.Add(column);
							}
							used = this.GetColumnWidth(column);
						}
					}
					if (candidate.Count - 1 <= pagesWide)
					{
						fitted = true;
						break;
					}
					this.zoom--;
					scale[0] = this.fontScaleFactors[0] * this.zoom / 100d;
					scale[1] = this.fontScaleFactors[1] * this.zoom / 100d;
				}
				while (this.zoom > PageScaling.MinimumZoom);
				this.scaleFactors = scale;
				if (!fitted)
				{
					this.AddColumnBreaks(columnBreaks, checkRange, repeatWidth * this.scaleFactors[0]);
					return;
				}
				columnBreaks.Clear();
				columnBreaks.AddRange(candidate);
				columnBreaks.Sort();
			}
		}
	}

	/// <summary>
	/// Adds manual vertical page breaks, but only under percent scaling or with no fit-to-wide
	/// setting. A break counts when its column is after the range's first column and not beyond its
	/// last and its rows meet the range. Then each span is split with SplitColumns. Unlike rows, no
	/// pivot table breaks are added.
	/// </summary>
	private void AddColumnBreaks(ArrayList columnBreaks, System.Drawing.Rectangle checkRange, double repeatWidth)
	{
		PageSetup pageSetup = this.sheet.GetPageSetup();
		if (pageSetup.IsPercentScale || pageSetup.FitToPagesWide == 0)
		{
			foreach (VerticalPageBreak pageBreak in this.sheet.GetVerticalPageBreaks())
			{
				System.Drawing.Rectangle breakLine = new System.Drawing.Rectangle(pageBreak.Column, pageBreak.StartRow, 0, pageBreak.EndRow - pageBreak.StartRow + 1);
				if (checkRange.IntersectsWith(breakLine) && !columnBreaks.Contains(pageBreak.Column))
				{
					columnBreaks.Add(pageBreak.Column);
				}
			}
		}
		columnBreaks.Sort();
		ArrayList splits = new ArrayList();
		for (int i = 0; i < columnBreaks.Count - 1; i++)
		{
			int start = (int)columnBreaks[i];
			int end = (int)columnBreaks[i + 1];
			splits.AddRange(this.SplitColumns(start, end, pageSetup, repeatWidth));
		}
		foreach (int column in splits)
		{
			if (!columnBreaks.Contains(column))
			{
				columnBreaks.Add(column);
			}
		}
		columnBreaks.Sort();
	}

	/// <summary>
	/// Cumulative scaled horizontal offsets, one per column break, measured from column 0 as in
	/// ComputeRowOffsets.
	/// </summary>
	protected void ComputeColumnOffsets(ArrayList columnBreaks, ArrayList offsets)
	{
		double offset = 0d;
		int start = (int)columnBreaks[0];
		if (start > 0)
		{
			offset += this.GetColumnWidthBetween(0, start - 1) * this.scaleFactors[0];
		}
		offsets.Add((float)offset);
		for (int i = 1; i < columnBreaks.Count; i++)
		{
			int end = (int)columnBreaks[i];
			offset += this.GetColumnWidthBetween(start, end - 1) * this.scaleFactors[0];
			start = end;
			offsets.Add((float)offset);
		}
	}

	/// <summary>
	/// Reads the paper size in inches and the printable size. A negative printable width or height
	/// is rejected with a CellsException whose message includes the margins involved. The margins
	/// are then stored in points (inches × 72).
	/// </summary>
	private void ReadPageSetup(PageSetup pageSetup)
	{
		PageScaling.GetPaperDimensions(pageSetup, out this.paperWidth, out this.paperHeight);
		PageScaling.GetPrintableArea(this.sheet, out this.printableWidth, out this.printableHeight, this.paperWidth, this.paperHeight);
		if (this.printableWidth < 0d)
		{
			throw new CellsException(ExceptionType.PageSetup, StringTable.GetString(-301174648) + pageSetup.LeftMarginInch.ToString() + StringTable.GetString(-301174570) + pageSetup.RightMarginInch.ToString());
		}
		if (this.printableHeight < 0d)
		{
			throw new CellsException(ExceptionType.PageSetup, StringTable.GetString(-301174729) + pageSetup.TopMarginInch.ToString() + StringTable.GetString(-301174658) + pageSetup.BottomMarginInch.ToString());
		}
		this.headerMargin = pageSetup.HeaderMarginInch * 72d;
		this.footerMargin = pageSetup.FooterMarginInch * 72d;
		this.leftMargin = pageSetup.LeftMarginInch * 72d;
		this.rightMargin = pageSetup.RightMarginInch * 72d;
		this.topMargin = pageSetup.TopMarginInch * 72d;
		this.bottomMargin = pageSetup.BottomMarginInch * 72d;
	}

	/// <summary>
	/// SheetOptions entry for a chart sheet: zoom 100 and a scale of 1 in both directions.
	/// </summary>
	private void StoreDefaultScaleSettings()
	{
		RenderOptions options = new RenderOptions();
		options.Zoom = 100;
		options.BaseScale = new double[] { 1d, 1d };
		options.Scale = new double[] { 1d, 1d };
		options.HeaderMargin = this.headerMargin;
		options.FooterMargin = this.footerMargin;
		options.RepeatRowStart = this.repeatRowStart;
		options.RepeatRowEnd = this.repeatRowEnd;
		options.RepeatColumnStart = this.repeatColumnStart;
		options.RepeatColumnEnd = this.repeatColumnEnd;
		options.ShapeAnchors = this.shapeAnchors;
		this.renderer.SheetOptions[this.sheetIndex] = options;
	}

	/// <summary>
	/// The first area of a sheet creates its SheetOptions entry. Later areas replace zoom and scale
	/// only when their zoom is smaller, so the whole sheet draws at the smallest zoom any of its
	/// areas needed. The heading size is stored scaled, and only when the entry is created.
	/// </summary>
	protected void StoreScaleSettings()
	{
		int currentZoom = this.zoom;
		if (this.renderer.SheetOptions.Contains(this.sheetIndex))
		{
			RenderOptions existing = (RenderOptions)this.renderer.SheetOptions[this.sheetIndex];
			if (currentZoom < existing.Zoom)
			{
				existing.Zoom = currentZoom;
				existing.Scale = new double[] { this.scaleFactors[0], this.scaleFactors[1] };
			}
		}
		else
		{
			RenderOptions options = new RenderOptions();
			options.Zoom = currentZoom;
			options.BaseScale = new double[] { this.fontScaleFactors[0], this.fontScaleFactors[1] };
			options.Scale = new double[] { this.scaleFactors[0], this.scaleFactors[1] };
			options.HeaderMargin = this.headerMargin;
			options.FooterMargin = this.footerMargin;
			options.RepeatRowStart = this.repeatRowStart;
			options.RepeatRowEnd = this.repeatRowEnd;
			options.RepeatColumnStart = this.repeatColumnStart;
			options.RepeatColumnEnd = this.repeatColumnEnd;
			options.ShapeAnchors = this.shapeAnchors;
			options.HeadingSize = new System.Drawing.SizeF((float)(this.headingSize.Width * this.scaleFactors[0]), (float)(this.headingSize.Height * this.scaleFactors[1]));
			this.renderer.SheetOptions[this.sheetIndex] = options;
		}
	}

	/// <summary>
	/// Fallback entry with zoom 100 that uses the sheet's font scale as its scale. Comment layout
	/// uses it when paging stored none.
	/// </summary>
	private void StoreFontScaleSettings()
	{
		RenderOptions options = new RenderOptions();
		options.Zoom = 100;
		options.BaseScale = new double[] { this.fontScaleFactors[0], this.fontScaleFactors[1] };
		options.Scale = new double[] { this.fontScaleFactors[0], this.fontScaleFactors[1] };
		options.HeaderMargin = this.headerMargin;
		options.FooterMargin = this.footerMargin;
		options.RepeatRowStart = this.repeatRowStart;
		options.RepeatRowEnd = this.repeatRowEnd;
		options.RepeatColumnStart = this.repeatColumnStart;
		options.RepeatColumnEnd = this.repeatColumnEnd;
		options.ShapeAnchors = this.shapeAnchors;
		this.renderer.SheetOptions[this.sheetIndex] = options;
	}

	/// <summary>
	/// Lazy accessor. Whichever of the four Print* accessors runs first for a sheet computes the
	/// whole extent.
	/// </summary>
	internal int FirstPrintRow()
	{
		if (!this.extentComputed)
		{
			this.ComputePrintExtent();
		}
		return this.firstRow;
	}

	internal int LastPrintRow()
	{
		if (!this.extentComputed)
		{
			this.ComputePrintExtent();
		}
		return this.lastRow;
	}

	internal int FirstPrintColumn()
	{
		if (!this.extentComputed)
		{
			this.ComputePrintExtent();
		}
		return this.firstColumn;
	}

	internal int LastPrintColumn()
	{
		if (!this.extentComputed)
		{
			this.ComputePrintExtent();
		}
		return this.lastColumn;
	}

	/// <summary>
	/// Thin wrappers over SheetRenderUtils bound to the current sheet's cells. Callers apply
	/// scaleFactors themselves.
	/// </summary>
	private double GetRowHeight(int row)
	{
		return SheetRenderUtils.GetRowHeight(this.cells, row);
	}

	private double GetRowHeightBetween(int startRow, int endRow)
	{
		return SheetRenderUtils.GetRowHeightBetween(this.cells, startRow, endRow);
	}

	private double GetColumnWidth(int column)
	{
		return SheetRenderUtils.GetColumnWidth(this.cells, column);
	}

	private double GetColumnWidthBetween(int startColumn, int endColumn)
	{
		return SheetRenderUtils.GetColumnWidthBetween(this.cells, startColumn, endColumn);
	}

	private int GetColumnCount(int column)
	{
		return SheetRenderUtils.GetColumnCount(this.cells, column);
	}

	private int GetColumnCountBetween(int startColumn, int endColumn)
	{
		return SheetRenderUtils.GetColumnCountBetween(this.cells, startColumn, endColumn);
	}

	[FieldFlag]
	protected Workbook book;

	[FieldFlag]
	protected Worksheet sheet;

	[FieldFlag]
	private Cells cells;

	private int sheetIndex;

	/// <summary>
	/// Horizontal and vertical drawing scale: fontScaleFactors times zoom / 100, or the direct fit
	/// that CollectVerticalBreaks sets.
	/// </summary>
	protected double[] scaleFactors;

	private bool extentComputed;

	/// <summary>
	/// Paper size in inches, from ReadPageSetup.
	/// </summary>
	protected double paperWidth;

	protected double paperHeight;

	/// <summary>
	/// Read again at the start of each area by PaginateArea.
	/// </summary>
	protected double printableWidth;

	protected double printableHeight;

	protected double headerMargin;

	protected double footerMargin;

	[FieldFlag]
	private Style defaultStyle;

	/// <summary>
	/// Sorted copies of the sheet's merged areas, rebuilt for each sheet in InitSheet.
	/// </summary>
	private ArrayList mergedRanges;

	private ArrayList repeatMergedRanges;

	private int repeatRowEnd;

	private int repeatColumnEnd;

	/// <summary>
	/// One ShapeAnchorInfo per printed shape of the current sheet, also handed to SheetOptions for
	/// drawing.
	/// </summary>
	private ArrayList shapeAnchors;

	internal ShapeVisitor commentState;

	/// <summary>
	/// Page margins in points.
	/// </summary>
	private double leftMargin;

	private double topMargin;

	private double rightMargin;

	private double bottomMargin;

	/// <summary>
	/// CellContext records in output order, across all sheets this instance renders.
	/// </summary>
	internal ArrayList pages;

	[FieldFlag]
	internal ImageOrPrintOptions renderOptions;

	private WorkbookRenderer renderer;

	private double[] fontScaleFactors;

	/// <summary>
	/// Pages counted toward the PageIndex and PageCount limit. It is lowered when trailing blank
	/// pages are removed.
	/// </summary>
	protected int emittedPages;

	private List<CellArea> printAreas;

	/// <summary>
	/// Print extent of the current sheet, -1 until ComputePrintExtent finds content.
	/// </summary>
	private int firstRow = -1;

	private int lastRow = -1;

	private int firstColumn = -1;

	private int lastColumn = -1;

	/// <summary>
	/// Repeat bounds from GetRepeatRegionBounds, where -1 means no repeat.
	/// </summary>
	private int repeatRowStart = -1;

	private int repeatColumnStart = -1;

	/// <summary>
	/// Current zoom percent. The fit loops lower it one step at a time, down to
	/// PageScaling.MinimumZoom.
	/// </summary>
	private int zoom = 100;

	/// <summary>
	/// Unscaled heading band size, zero unless headings print.
	/// </summary>
	protected System.Drawing.SizeF headingSize = new System.Drawing.SizeF(0f, 0f);

	/// <summary>
	/// Both flags start true. RenderSheetSet recomputes them only when a page range is requested.
	/// </summary>
	internal bool hasEarlierSheets = true;

	internal bool hasLaterSheets = true;
}
