/*
 * Divides each selected worksheet into printable pages and appends one PageArea per page to
 * pageAreas. Each page records its cell block, the print area borders, a clip rectangle in points,
 * page and content sizes and margins, and gatheredPageCount counts the pages. SplitToPages walks
 * the output sheets, and WorksheetToPageAreaList resets per-sheet state through InitWorksheet or
 * InitChartSheet. It then calls GatherPrintArea once per print area, or once for the lazily
 * computed used range. GatherPrintArea fixes zoom and scaling, builds row and column break lists,
 * turns them into cumulative point offsets and emits pages through GatherPages, while per-sheet
 * scaling is stored on the shared VisualRender. Comment pages follow a sheet's cell pages, and
 * gathering stops early once the requested page window is full.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Tables;
using Aspose.Cells.Converter;
using Aspose.Cells.Collections;
using Aspose.Cells.Rendering;
using Aspose.Cells.Charts;
using Aspose.Cells.Pivot;
using System.Drawing;
using Aspose.Cells.Internal.Rendering;

using Rectangle = System.Drawing.Rectangle;
using RectangleF = System.Drawing.RectangleF;


namespace Aspose.Cells.PdfFD
{
	/// <summary>
	/// Represents a work sheet page spliter.
	/// </summary>
	internal class ExcelPageSpliter
	{

#region Fields

		/*
		///<summary>
		///Represents the reference of <see cref="Workbook"/>.
		///</summary>
		///*/
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		protected Workbook workbook;

		/*
		///<summary>
		///Represents the reference of <see cref="Worksheet"/>.
		///</summary>
		///*/
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		protected Worksheet worksheet;
		
		/// <summary>
		/// Cells of the sheet being split. Every width and height helper at the end of the class
		/// reads from it, so InitWorksheet or InitChartSheet must set it first.
		/// </summary>
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private Cells cells;
		/// <summary>
		/// Index of the sheet being split. It is stamped on every PageArea and is the key into the
		/// renderer's SheetLayoutDatas.
		/// </summary>
		private int sheetIndex;
		
		
		/// <summary>
		/// Horizontal and vertical multipliers applied to point sizes. They start at 1,1 and become
		/// defaultScale times sheetZoom/100, or lower when the fit-to-pages loops in the break
		/// methods shrink them.
		/// </summary>
		protected double[] scaling;
		
		/// <summary>
		/// Page size from the page setup. The chart sheet clip multiplies it by 72 to get points,
		/// so it holds inches.
		/// </summary>
		protected double pageWidthBase;
		protected double pageHeightBase;
		/// <summary>
		/// Printable content size in points. It is recomputed per print area and reduced by the
		/// scaled heading size before pages are stored.
		/// </summary>
		protected double pageContentWidth;
		protected double pageContentHeight;
		protected double HeaderMargin;
		protected double FooterMargin;
		
		/// <summary>
		/// Lazily computed used-range bounds. A -1 in any of them means the sheet has nothing to
		/// show, as tested by IsNoContentToShow.
		/// </summary>
		private bool mSheetBoundCalculated = false;
		private int mRowBorderMin = -1;
		private int mRowBorderMax = -1;
		private int mColumnBorderMin = -1;
		private int mColumnBorderMax = -1;
		/*
		///<summary>
		///Represents the default styles.
		///</summary>
		///*/
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private Style defaultStyle;
		
		/// <summary>
		/// Merged ranges of the current sheet as sorted CellAreas. The second list collects those
		/// touching the print titles and is recreated only per sheet.
		/// </summary>
		private ArrayList mergeAreas;
		private ArrayList mergeAreasInPrintTitle;
		
		/// <summary>
		/// ShapeInfo entries for shapes that take part in layout. The list is also handed to
		/// SheetLayoutData.
		/// </summary>
		private ArrayList shapesList;
		internal GarmenixDocumentVisitor Vistor;//for comments
		
		/// <summary>
		/// Print title row and column ranges, refreshed from the sheet in GetAreaPrintTitleScale. A
		/// -1 first index means no titles on that axis.
		/// </summary>
		private int printTitleRowsFirst = -1;
		private int printTitleRowsEnd = 0;
		private int printTitleColumnFirst = -1;
		private int printTitleColumnEnd = 0;
		/// <summary>
		/// Page setup margins in points.
		/// </summary>
		private double leftMargin;
		private double topMargin;
		private double rightMargin;
		private double bottomMargin;
		
		/// <summary>
		/// Output list of PageArea objects, appended across all sheets in page order.
		/// </summary>
		internal ArrayList pageAreas;
		
		
		/// <summary>
		/// Zoom percentage for the current print area. The fit-to-pages loops decrement it.
		/// </summary>
		private int sheetZoom = 100;
		
		/// <summary>
		/// Unscaled size of the row and column headings. It is zero when headings are not printed.
		/// </summary>
		protected SizeF mDefaultHeadingsSize = new SizeF(0, 0);
		
		/// <summary>
		/// Pages appended so far, including comment and chart pages. Removing trailing blank pages
		/// lowers it again.
		/// </summary>
		protected int gatheredPageCount = 0;
		
		/// <summary>
		/// Whether any output sheet's header or footer contains the "&amp;P" or "&amp;N" code. Both
		/// start true and are recomputed only when a start page or page limit is requested.
		/// </summary>
		internal bool PageNoSetInHF = true;
		internal bool PageCountSetInHF = true;
		/*
		///<summary>
		///Represents the renderer of excel file.
		///</summary>
		///*/
		private VisualRender mVisualRender;
		/// <summary>
		/// Per-sheet base scale from PageHelper.GetDefaultScale. It is set before the sheet is
		/// initialised, so shape info and bounds use it.
		/// </summary>
		private double[] defaultScale;
		/// <summary>
		/// Print areas of the current sheet. Null or empty means none are set and the used range is
		/// printed.
		/// </summary>
		private List<CellArea> prinAreas;
		
		/*
		///<summary>
		///Represents the image or print options used for calculate the page counnt of excel.
		///</summary>
		///*/
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		internal ImageOrPrintOptions imageOption;

#endregion
		
		
#region Methods

		/*
		///<summary>
		///Initalize PageSpliter
		///</summary>
		///<param name="workbook">Workbook</param>
		///<param name="visualRender">VisualRender</param>
		///<param name="option">ImageOrPrintOptions</param>
		///*/
		internal ExcelPageSpliter(Workbook workbook, VisualRender visualRender, ImageOrPrintOptions option)
		{
			this.workbook = workbook;
			this.mVisualRender = visualRender;
			scaling = new double[] { 1.0, 1.0 };
			this.imageOption = option;
			
			
			this.defaultStyle = workbook.DefaultStyle;
			
			WorksheetCollection worksheetCollection = workbook.Worksheets;
			// Every sheet's conditional formats get PrepareSave(null) up front, before any sheet
			// is measured.
			for (int i = 0; i < worksheetCollection.Count; i++)
			{
				if (worksheetCollection[i].HasConditionalFormattings)
				{
					worksheetCollection[i].m_ConditionalFormattings.PrepareSave(null);
				}
			}
			
			
			this.pageAreas = new ArrayList();
		}
		
		/// <summary>
		/// Returns true as soon as one output sheet's header or footer contains value. An empty
		/// index list gives false.
		/// </summary>
		private bool HasValueInHeaderFooterForWorkbook(string value, IntArrayList outputSheetIndexes)
		{
			for (int i = 0; i < outputSheetIndexes.Count; i++)
			{
				if (HasValueInHeaderFooterForWorksheet(value, workbook.Worksheets[outputSheetIndexes[i]])) return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Searches the six script arrays: normal, first-page and even-page headers and footers. It
		/// uses substring matching and skips null arrays and null entries.
		/// </summary>
		private bool HasValueInHeaderFooterForWorksheet(string value, Worksheet sheet)
		{
			PageSetup pageSetup = sheet.InnerPageSetup;
			if (pageSetup.headerScripts != null)
			{
				foreach (string script in pageSetup.headerScripts)
				{
					if (script != null)
					{
						if (script.IndexOf(value) >= 0)
						{
							return true;
						}
					}
				}
			}
			if (pageSetup.footerScripts != null)
			{
				foreach (string script in pageSetup.footerScripts)
				{
					if (script != null)
					{
						if (script.IndexOf(value) >= 0)
						{
							return true;
						}
					}
				}
			}
			
			if (pageSetup.firstHeaderScripts != null)
			{
				foreach (string script in pageSetup.firstHeaderScripts)
				{
					if (script != null)
					{
						if (script.IndexOf(value) >= 0)
						{
							return true;
						}
					}
				}
			}
			if (pageSetup.firstFooterScripts != null)
			{
				foreach (string script in pageSetup.firstFooterScripts)
				{
					if (script != null)
					{
						if (script.IndexOf(value) >= 0)
						{
							return true;
						}
					}
				}
			}
			
			if (pageSetup.evenHeaderScripts != null)
			{
				foreach (string script in pageSetup.evenHeaderScripts)
				{
					if (script != null)
					{
						if (script.IndexOf(value) >= 0)
						{
							return true;
						}
					}
				}
			}
			if (pageSetup.evenFooterScripts != null)
			{
				foreach (string script in pageSetup.evenFooterScripts)
				{
					if (script != null)
					{
						if (script.IndexOf(value) >= 0)
						{
							return true;
						}
					}
				}
			}
			
			return false;
		}
		
		
		/// <summary>
		/// Rebuilds shapesList for the current sheet. Visible, printable, ungrouped shapes come
		/// first, in collection order. Threaded comment shapes that fail that test come after them,
		/// but only when the page setup asks to print threaded comments.
		/// </summary>
		private void InitShapesFile()
		{
			shapesList = new ArrayList();
			if (!worksheet.HasShapes)
			{
				return;
			}
			ShapeCollection shapes = worksheet.m_Shapes;
			ArrayList comments = new ArrayList();
			for (int i = 0; i < shapes.Count; i++)
			{
				Shape shape = shapes[i];
				if (!shape.IsHidden && shape.IsPrintable && !shape.IsInGroup)
				{
					ShapeInfo info = new ShapeInfo(shape, i, defaultScale);
					this.shapesList.Add(info);
				}
				else if (shape is CommentShape)
				{
					CommentShape comment = shape as CommentShape;
					if (comment.Comment.IsThreadedComment)
					{
						if (shape.Worksheet.InnerPageSetup.PrintComments == PrintCommentsType.PrintWithThreadedComments)
						{
							comments.Add(shape);
						}
					}
				}
			}
			
			for (int i = 0; i < comments.Count; i++)
			{
				Shape shape = (Shape)comments[i];
				// The index passed here is the position in the comments list, not in the shape
				// collection.
				ShapeInfo info = new ShapeInfo(shape, i, defaultScale);
				this.shapesList.Add(info);
			}
		}
		
		/// <summary>
		/// Sets the flag first, so the border getters do not recompute even when nothing is found.
		/// Both minimums stay -1 unless a maximum row and a maximum column are found, so an empty
		/// sheet leaves the bounds as a no-content signal.
		/// </summary>
		private void CalcWorkSheetBound()
		{
			mSheetBoundCalculated = true;
			mRowBorderMax = InitMaxRow(0, 0, PdfHelper.GetRowLimit(workbook), PdfHelper.GetColumnLimit(workbook));
			if (mRowBorderMax < 0) return;
			mColumnBorderMax = InitMaxColumn(PdfHelper.GetColumnLimit(workbook));
			if (mColumnBorderMax < 0) return;
			mColumnBorderMin = 0;
			mRowBorderMin = 0;
		}
		
		/// <summary>
		/// A chart sheet takes its page setup from its first chart. No shapes, merges or print
		/// areas are collected here.
		/// </summary>
		private void InitChartSheet(Worksheet chartSheet)
		{
			this.worksheet = chartSheet;
			prinAreas = null;
			cells = worksheet.Cells;
			printTitleRowsFirst = -1;
			printTitleRowsEnd = -1;
			
			PageSetup pageSetup = worksheet.m_Charts[0].PageSetup;
			
			InitPageProperty(pageSetup);
		}
		
		/// <summary>
		/// Resets all per-sheet state. Page properties come first because they can throw on invalid
		/// margins. Shapes and sorted merges must exist before the lazy bound calculation runs,
		/// which is why the bound flags are cleared after them.
		/// </summary>
		private void InitWorksheet(Worksheet worksheet)
		{
			this.worksheet = worksheet;
			prinAreas = null;
			cells = worksheet.Cells;
			printTitleRowsFirst = -1;
			printTitleRowsEnd = -1;
			PageSetup pageSetup = worksheet.InnerPageSetup;
			InitPageProperty(pageSetup);
			this.InitShapesFile();
			MergedCellsCollection coll = worksheet.Cells.mergeAreaList;
			
			mergeAreas = new ArrayList(coll.Count);
			
			for (int i = 0; i < coll.Count; i++)
			{
				mergeAreas.Add(new CellAreas(coll[i]));
			}
			
			mergeAreas.Sort();
			mergeAreasInPrintTitle = new ArrayList();
			
			mSheetBoundCalculated = false;
			mRowBorderMin = -1;
			mRowBorderMax = -1;
			mColumnBorderMin = -1;
			mColumnBorderMax = -1;

			prinAreas = PdfHelper.GetPrintAreas(worksheet);
		}
		
		/// <summary>
		/// Decides whether a merged area has something drawable. That is a non-null value
		/// (non-blank when ignoreBlank), or, unless ignoreStyle, a style that
		/// PdfHelper.IsWriteStyle reports against the default. Zero-height rows are skipped, and
		/// zero-width columns are skipped only in the ignore modes.
		/// </summary>
		private bool IsAreaNeedToShow(CellAreas areas, bool ignoreBlank, bool ignoreStyle)
		{
			RowEnumerator iterator = cells.Rows.CellsAccessor.GetRowEnumerator(areas.StartRow, areas.EndRow, false);
			IPositionEnumerator iter;
			AbstractRow data;
			CellData cellData = new CellData();
			
			while (iterator.MoveNext())
			{
				data = iterator.CurrentRowData;
				
				if (data.RowRawHeight == 0)
				{
					continue;
				}
				
				iter = data.GetPositionEnumeratorBetweenId(areas.StartColumn, areas.EndColumn, false);
				if (iter == null)
				{
					continue;
				}
				int cellId;
				while (true)
				{
					cellId = iter.MoveNext();
					if (cellId < 0)
					{
						break;
					}
					
					CellData currentCellData = data.ToCellData(cellId, cellData, CellData.VALUE | CellData.TEXTVALUE | CellData.STYLE);
					if (ignoreBlank || ignoreStyle)
					{
						if (GetColumnWidthPixel(currentCellData.Column) <= 0)
						{
							continue;
						}
					}
					
					if (currentCellData.GetExportValueType() != CellValueType.IsNull)
					{
						if (!ignoreBlank || !currentCellData.IsBlank)
						{
							return true;
						}
					}
					
					if (!ignoreStyle)
					{
						Style style = Cell.GetRefStyle(cells, data, currentCellData);
						if (style != null)
						{
							if (PdfHelper.IsWriteStyle(style, defaultStyle))
							{
								return true;
							}
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Finds the last row to print, returning -1 when nothing is found. The cell scan takes the
		/// first visible row holding a non-null value or a written style in a visible column. The
		/// result is then raised by merged areas with drawable content ending before endRow, by
		/// shape bounds, by this sheet's sparklines and by table end rows.
		/// </summary>
		private int InitMaxRow(int startRow, int startColumn, int endRow, int endColumn)
		{
			int maxRow = -1;
			
			RowEnumerator iterator = cells.Rows.CellsAccessor.GetRowEnumerator(startRow, endRow, true);
			IPositionEnumerator iter;
			AbstractRow data;
			CellData cellData = new CellData();
			
			while (iterator.MoveNext())
			{
				data = iterator.CurrentRowData;
				
				if (Row.IsRowHidden(data) || data.RowRawHeight == 0)
				{
					continue;
				}
				
				iter = data.GetPositionEnumeratorBetweenId(startColumn, endColumn, false);
				if (iter == null)
				{
					continue;
				}
				
				int cellId;
				while (true)
				{
					cellId = iter.MoveNext();
					if (cellId < 0)
					{
						break;
					}
					
					CellData currentCellData = data.ToCellData(cellId, cellData, CellData.VALUE | CellData.TEXTVALUE | CellData.STYLE);
					if (GetColumnWidthPixel(currentCellData.Column) <= 0)
					{
						continue;
					}
					
					if (currentCellData.GetExportValueType() != CellValueType.IsNull)
					{
						maxRow = data.RowIndex;
						break;
					}
					else
					{
						Style style = Cell.GetRefStyle(cells, data, currentCellData);
						if (style != null)
						{
							if (PdfHelper.IsWriteStyle(style, defaultStyle))
							{
								maxRow = data.RowIndex;
								break;
							}
						}
					}
				}
				
				// The row scan ends at the first qualifying row, so the enumerator's order decides
				// which row that is.
				if (maxRow != -1)
				{
					break;
				}
			}
			
			//Merged area
			if ((mergeAreas != null) && (mergeAreas.Count > 0))
			{
				for (int j = mergeAreas.Count - 1; j >= 0; j--)
				{
					CellAreas area = (CellAreas)mergeAreas[j];
					
					// A merged area ending at row 40 raises a maxRow of 30 only if it also ends
					// before endRow and has drawable content.
					if ((maxRow < area.EndRow) && (area.EndRow < endRow))
					{
						//If area is contains something that can be drawn.Then should export it. 
						if (this.IsAreaNeedToShow(area, false, false))
						{
							maxRow = area.EndRow;
						}
					}
				}
			}
			//Shape
			if ((shapesList != null) && (shapesList.Count > 0))
			{
				
				// Shapes raise the bound without any content test. A shape ending at row 50 makes
				// maxRow at least 50.
				for (int i = 0; i < shapesList.Count; i++)
				{
					ShapeInfo info = (ShapeInfo)shapesList[i];
					int endRowShape = info.BoundArea.EndRow;
					if (endRowShape <= maxRow)
					{
						continue;
					}
					
					maxRow = endRowShape;
				}
			}
			
			//Sparkline
			if (worksheet.HasSparklineGroup)
			{
				foreach (SparklineGroup sparklineGroup in worksheet.m_SparklineGroups)
				{
					SparklineCollection sparklines = sparklineGroup.Sparklines;
					if (sparklines.Sheet.Index != worksheet.Index)
					{
						continue;
					}
					
					foreach (Sparkline sparkline in sparklines)
					{
						if (sparkline.Row > maxRow)
						{
							maxRow = sparkline.Row;
						}
					}
				}
			}
			
			//ListObject
			if (worksheet.HasListObject)
			{
				foreach (ListObject listObject in worksheet.m_ListObjects)
				{
					if (listObject.EndRow > maxRow)
					{
						maxRow = listObject.EndRow;
					}
				}
			}
			return maxRow;
		}
		
		/// <summary>
		/// Tells whether a page block has anything to print. Any merged area or shape overlapping
		/// the block counts at once. Otherwise rows are scanned for a value or written style inside
		/// the block's columns, or for string text beside the block that would spill into it.
		/// </summary>
		protected bool HasDataInPage(CellAreas pageArea, bool ignoreBlank, bool ignoreStyle)
		{
			int startRow = pageArea.StartRow;
			int startColumn = pageArea.StartColumn;
			int endRow = pageArea.EndRow;
			int endColumn = pageArea.EndColumn;
			
			Cells cells = worksheet.Cells;
			//Merged area
			if ((mergeAreas.Count > 0))
			{
				for (int j = mergeAreas.Count - 1; j >= 0; j--)
				{
					CellAreas area = (CellAreas)mergeAreas[j];
					if (((area.StartRow <= endRow) && ((area.EndRow >= startRow) && (area.StartColumn <= endColumn) && (area.EndColumn >= startColumn))))
					{
						return true;
					}
				}
			}
			
			//Shape
			if ((shapesList != null) && (shapesList.Count > 0))
			{
				for (int i = 0; i < shapesList.Count; i++)
				{
					ShapeInfo info = (ShapeInfo)shapesList[i];
					// A zero offset means the shape ends exactly on the row or column edge, so
					// that row or column holds none of it. For example, BottomRow 10 with offset 0
					// covers rows up to 9.
					int bottomRow = info.BottomRow;
					if (info.BottomRowOff == 0)
					{
						bottomRow -= 1;
					}
					
					int rightColumn = info.RightColumn;
					if (info.RightColumnOff == 0)
					{
						rightColumn -= 1;
					}
					if (((info.TopRow <= endRow) && ((bottomRow >= startRow) && (info.LeftColumn <= endColumn) && (rightColumn >= startColumn))))
					{
						return true;
					}
				}
			}
			
			Cell leftCell = null;
			Cell rightCell = null;
			
			RowEnumerator iterator = cells.Rows.CellsAccessor.GetRowEnumerator(startRow, endRow, true);
			while (iterator.MoveNext())
			{
				Row row = iterator.CurrentRow;
				if (row.CellCount <= 0)
				{
					continue;
				}
				IPositionEnumerator iter = row.RowData.GetPositionEnumeratorBetweenPosition(-1, -1, true);
				int cellId;
				while (true)
				{
					cellId = iter.MoveNext();
					if (cellId < 0)
					{
						break;
					}
					
					Style rightStyle = null;
					Cell cell = new Cell(row, cellId);
					if (cell.Column > endColumn)
					{
						if (cell.CellData.GetExportValueType() != CellValueType.IsNull)
						{
							rightCell = cell;
						}
					}
					else if (cell.Column < startColumn)
					{
						if (cell.CellData.GetExportValueType() != CellValueType.IsNull)
						{
							leftCell = cell;
						}
					}
					else
					{
						if (cell.CellData.GetExportValueType() != CellValueType.IsNull)
						{
							if (!ignoreBlank || !cell.CellData.IsBlank)
							{
								return true;
							}
						}
						
						if (!ignoreStyle)
						{
							Style style = cell.GetRefStyle();
							if (style != null)
							{
								if (PdfHelper.IsWriteStyle(style, defaultStyle))
								{
									return true;
								}
							}
						}
					}
					
					//If data of string type is in the left side of page. When draw data, it must draw left value in the right side of page if the data is left align.
					if (leftCell != null)
					{
						// An unwrapped string that is not right-aligned, left of the page, spills
						// rightward. If the columns from its own up to the page's first column are
						// narrower than the text plus 2, it reaches the page. Example: text 120
						// wide over columns totalling 100 returns true.
						if (leftCell.CellData.GetExportValueType() == CellValueType.IsString)
						{
							if (leftCell.GetRefStyle().HorizontalAlignment != TextAlignmentType.Right)
							{
								rightStyle = leftCell.GetRefStyle();
								if (!rightStyle.IsTextWrapped)
								{
									double width = PdfHelper.GetStringWidthWithAngle(leftCell.GetDevStringValue(0, false), rightStyle.Font, 1, rightStyle.RotationAngle);
									int columnWidth = 0;
									columnWidth += GetColumnWidthPixel(leftCell.Column, startColumn - 1);
									if (columnWidth < width + 2)
									{
										return true;
									}
								}
							}
						}
					}
					//If data of string type is in the right side of page. When draw data, it must draw right value in the left side of page if the data is right align.
					if (rightCell != null)
					{
						// Mirror case: a right-aligned, unwrapped string beyond the page spills
						// leftward. The width of the columns from just after the page up to its
						// own column is compared with the text width plus 2.
						if (rightCell.CellData.GetExportValueType() == CellValueType.IsString)
						{
							rightStyle = rightCell.GetRefStyle();
							if (rightStyle.HorizontalAlignment == TextAlignmentType.Right)
							{
								if (cell.CellData.GetExportValueType() == CellValueType.IsString && !rightStyle.IsTextWrapped)
								{
									double width = PdfHelper.GetStringWidthWithAngle(rightCell.GetDevStringValue(0, false), rightStyle.Font, 1, rightStyle.RotationAngle);
									int columnWidth = 0;
									columnWidth += GetColumnWidthPixel(endColumn + 1, rightCell.Column);
									if (columnWidth < width + 2)
									{
										return true;
									}
								}
							}
						}
					}
					
					// Both are cleared after every cell, so each overflow test only looks at the
					// cell just read.
					leftCell = null;
					rightCell = null;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Finds the last column to print, clamped to endColumn. In each visible row, style-only
		/// cells can raise the bound, and the first non-null value ends that row's scan. Unwrapped
		/// left, general, centered or center-across strings are measured so their overflow into
		/// later columns counts. Merged areas with content, shapes and sparklines can raise it
		/// further.
		/// </summary>
		private int InitMaxColumn(int endColumn)
		{
			int maxColumn = -1;
			CellData orginalData = new CellData();
			
			RowEnumerator iterator1 = cells.Rows.CellsAccessor.GetRowEnumerator(-1, -1, false);
			AbstractRow data;
			IPositionEnumerator iter;
			CellData cellData = orginalData;
			int cellId;
			while (iterator1.MoveNext())
			{
				data = iterator1.CurrentRowData;
				
				if (Row.IsRowHidden(data) || data.RowRawHeight == 0)
				{
					continue;
				}
				
				if (data.Count > 0)
				{
					iter = data.GetPositionEnumeratorBetweenPosition(-1, -1, true);
					
					while (true)
					{
						cellId = iter.MoveNext();
						
						if (cellId < 0)
						{
							break;
						}
						cellData = data.ToCellData(cellId, orginalData, CellData.VALUE | CellData.TEXTVALUE | CellData.STYLE);
						
						if (GetColumnWidthPixel(cellData.Column) <= 0)
						{
							continue;
						}
						
						Style style = Cell.GetRefStyle(cells, data, cellData);
						
						CellValueType cellType = cellData.GetExportValueType();
						
						if (cellType == CellValueType.IsNull)
						{
							if ((maxColumn < cellData.Column) && (PdfHelper.IsWriteStyle(style, defaultStyle)))
							{
								maxColumn = cellData.Column;
							}
						}
						else
						{
							int maxColumnTemp = cellData.Column;
							CellAreas tempArea;
							// Together these alignment tests accept Left, General, Center and
							// CenterAcross, and the text must be neither wrapped nor shrunk.
							if (cellType == CellValueType.IsString && !(style.IsTextWrapped) && !(style.ShrinkToFit) &&
							(!(style.HorizontalAlignment != TextAlignmentType.Left
							&& style.HorizontalAlignment != TextAlignmentType.General
							&& style.HorizontalAlignment != TextAlignmentType.Center)
							|| (style.HorizontalAlignment == TextAlignmentType.CenterAcross)))
							{
								int rotateAngle = style.RotationAngle;
								
								// Rotations of 90 or 255, or below zero, are not measured for
								// overflow.
								if (rotateAngle != 90 && rotateAngle >= 0 && rotateAngle != 255)
								{
									string val = Cell.GetDevStringValue(cells, data, cellData, 0, false);
									// Only the first 1024 characters are measured.
									if (val.Length > 1024)
									{
										val = val.Substring(0, 1024);
									}
									
									Aspose.Cells.Font font = this.defaultStyle.Font;
									if (style != null && style.GetInternalFont() != null)
									{
										font = style.GetInternalFont();
									}
									
									// Strings that ArabicLigaturizer reports as containing Arabic
									// characters keep their own column.
									if (!ArabicLigaturizer.IsContainArabicChar(val))
									{
										double valueWidth = PdfHelper.GetStringWidthPtWithAnglePrintView(val, font, 1, style.RotationAngle);
										double columnWidth = (double)(cells.ColumnWidthAccessor.GetColumnWidthInch(maxColumnTemp) * 72 * defaultScale[0]);
										if (valueWidth >= columnWidth)
										{
											double extraWidth;
											// Centered text overflows on both sides, so only half
											// the excess plus one extends right. Example: text of
											// 150 pt in a 50 pt column gives 51 when centered and
											// 100 when left aligned. The span is then found
											// starting from the next column.
											if (style.HorizontalAlignment == TextAlignmentType.Center || style.HorizontalAlignment == TextAlignmentType.CenterAcross)
											{
												extraWidth = (valueWidth - columnWidth) / 2 + 1;
											}
											else
											{
												extraWidth = (valueWidth - columnWidth);
											}
											maxColumnTemp = PdfHelper.GetSpanColumnPrintView(cells.ColumnWidthAccessor, cellData.Column + 1, extraWidth, defaultScale[0], endColumn, false);
										}
									}
								}
							}
							
							// Cells inside a merged area do not raise the bound here. The
							// merged-area pass below handles them.
							if ((maxColumn < maxColumnTemp) && (!PdfHelper.IsInMergedArea(data.RowIndex, cellData.Column, mergeAreas, out tempArea)))
							{
								maxColumn = maxColumnTemp;
							}
							break;
						}
					}
				}
			}
			
			//Merged area
			for (int j = mergeAreas.Count - 1; j >= 0; j--)
			{
				CellAreas area = (CellAreas)mergeAreas[j];
				if ((maxColumn < area.EndColumn) && (area.EndColumn < 16383))
				{
					//If area is contains something that can be drawn.Then should export it. 
					if (this.IsAreaNeedToShow(area, false, false))
					{
						maxColumn = area.EndColumn;
					}
				}
			}
			
			//Shape
			if ((shapesList != null) && (shapesList.Count > 0))
			{
				int endColumnShape = 0;
				for (int i = 0; i < shapesList.Count; i++)
				{
					ShapeInfo info = (ShapeInfo)shapesList[i];
					endColumnShape = info.BoundArea.EndColumn;
					
					if (endColumnShape > maxColumn)
					{
						maxColumn = endColumnShape;
					}					
				}
			}
			//Sparkline
			if (worksheet.HasSparklineGroup)
			{
				foreach (SparklineGroup sparklineGroup in worksheet.m_SparklineGroups)
				{
					SparklineCollection sparklines = sparklineGroup.Sparklines;
					if (sparklines.Sheet.Index != worksheet.Index)
					{
						continue;
					}
					
					foreach (Sparkline sparkline in sparklines)
					{
						if (sparkline.Column > maxColumn)
						{
							maxColumn = sparkline.Column;
						}
					}
				}
			}
			// The result never exceeds endColumn.
			return (maxColumn < endColumn ? maxColumn : endColumn);
		}
		
		/// <summary>
		/// Entry point. When a start page or page limit is requested, it first checks whether
		/// headers or footers use the page number or page count codes, which decides in
		/// IsAllDesiredPagesGathered whether gathering may stop early. Sheets are then split in
		/// output order until one reports the window is full.
		/// </summary>
		public virtual void SplitToPages(SheetSet sheetSet)
		{
			IntArrayList outputSheetIndexes = sheetSet.GetOutputSheets(workbook.Worksheets);
			if (this.imageOption.PageIndex > 0)
			{
				this.PageNoSetInHF = this.HasValueInHeaderFooterForWorkbook("&P", outputSheetIndexes);
			}
			if (this.imageOption.PageCount < int.MaxValue)
			{
				this.PageCountSetInHF = this.HasValueInHeaderFooterForWorkbook("&N", outputSheetIndexes);
			}
			for (int i = 0; i < outputSheetIndexes.Count; i++)
			{
				if(!this.SplitToPages(this.workbook.Worksheets[outputSheetIndexes[i]]))
				{
					return;
				}
			}
		}
		
		public void SplitToPages()
		{
			this.SplitToPages(this.imageOption.SheetSet);
		}
		
		/// <summary>
		/// Builds one sheet's pages: cell pages first, then any comment pages for the sheet end.
		/// Returns false once all desired pages are present, which stops the sheet loop.
		/// </summary>
		protected bool SplitToPages(Worksheet worksheet)
		{
			WorksheetToPageAreaList(worksheet.Index);
			GatherCommentPages();
			return !IsAllDesiredPagesGathered();
		}
		
		/// <summary>
		/// Resolves the area to lay out. The -1 ends of a print area, or the whole area when there
		/// is none, fall back to the used bounds. It also loads print titles and heading size and,
		/// unless OnlyArea is set, computes sheetZoom and scaling. Example: default scale 1.0 with
		/// zoom 80 gives scaling 0.8 on both axes.
		/// </summary>
		protected CellArea GetAreaPrintTitleScale(CellArea ca, bool hasPrintArea)
		{
			int startRow;
			int startColumn;
			int endRow;
			int endColumn;
			
			if (hasPrintArea)
			{
				
				startRow= ca.StartRow == -1 ? RowBorderMin : ca.StartRow;
				startColumn=ca.StartColumn == -1 ? ColumnBorderMin : ca.StartColumn;
				endRow=ca.EndRow == -1 ? RowBorderMax : ca.EndRow;
				endColumn=ca.EndColumn == -1 ? ColumnBorderMax : ca.EndColumn;
				
			}
			else
			{
				startRow=RowBorderMin;
				endRow=RowBorderMax;
				startColumn=ColumnBorderMin;
				endColumn=ColumnBorderMax;
			}
			
			int[] printTitles=PdfHelper.GetPrintTitles(worksheet);
			printTitleRowsFirst=printTitles[0];
			printTitleRowsEnd=printTitles[1];
			printTitleColumnFirst=printTitles[2];
			printTitleColumnEnd=printTitles[3];
			
			CellArea tempCells;
			tempCells =new CellArea();
			tempCells.StartRow=startRow;
			tempCells.StartColumn=startColumn;
			tempCells.EndRow=endRow;
			tempCells.EndColumn=endColumn;
			
			if (worksheet.InnerPageSetup.PrintHeadings)
			{
				// Heading width depends on the largest row number shown, hence endRow + 1.
				mDefaultHeadingsSize=PdfHelper.GetDefaultHeadingsSize(endRow + 1, workbook.DefaultStyle.Font);
			}
			else
			{
				mDefaultHeadingsSize = new SizeF(0, 0);
			}
			
			if (!imageOption.OnlyArea)
			{
				sheetZoom=PageHelper.CalSheetZoom(
				worksheet,
				this.pageContentWidth - mDefaultHeadingsSize.Width,
				this.pageContentHeight - mDefaultHeadingsSize.Height,
				startColumn,
				endColumn,
				startRow,
				endRow,
				printTitleRowsFirst,
				printTitleRowsEnd,
				printTitleColumnFirst,
				printTitleColumnEnd);
				scaling = new double[] { defaultScale[0] * sheetZoom / 100.0, defaultScale[1] * sheetZoom / 100.0 };
			}
			return tempCells;
		}
		
		/// <summary>
		/// Null options or Default printing keep every page. IgnoreBlank keeps pages with a
		/// non-blank value or written style, and IgnoreStyle keeps only pages with content other
		/// than styles. Merges, shapes and overflow still count in both modes. Any other
		/// PrintingPage value drops the page.
		/// </summary>
		protected bool IsPrintOptionsNeedPrint(CellAreas ca)
		{
			if (this.imageOption == null || this.imageOption.PrintingPage == PrintingPageType.Default)
			{
				return true;
			}
			else
			{
				if (this.imageOption.PrintingPage == PrintingPageType.IgnoreBlank)
				{
					if (HasDataInPage(ca, true, false))
					{
						return true;
					}
				}
				else if (this.imageOption.PrintingPage == PrintingPageType.IgnoreStyle)
				{
					if (HasDataInPage(ca, true, true))
					{
						return true;
					}
				}
				
				return false;
			}
		}
		
		/// <summary>
		/// Lays out one print area. The page size is recomputed and GetAreaPrintTitleScale fixes
		/// zoom and scaling. Break lists are then built, which may lower scaling further, the
		/// content size loses the scaled heading size, and break indexes become cumulative point
		/// offsets. Each block between adjacent breaks becomes a page through GatherPages, in the
		/// sheet's print order.
		/// </summary>
		protected virtual void GatherPrintArea(CellArea ca, bool hasPrintArea, int pageSetupPrintAreaIndex)
		{
			PageHelper.GetPageSize(worksheet, out pageContentWidth, out pageContentHeight, pageWidthBase, pageHeightBase);
			CellArea tempCell=GetAreaPrintTitleScale(ca, hasPrintArea);
			
			PageSetup pageSetup = worksheet.InnerPageSetup;
			
			ArrayList hBreaksCellRows=new ArrayList();
			ArrayList hBreaksPageHeight = new ArrayList();
			ArrayList vBreaksCellColumns = new ArrayList();
			ArrayList vBreaksPageWidth = new ArrayList();
			
			// X is the first column and Y the first row, and the sizes count columns and rows.
			// Rows 3 to 10 give Y 3 and Height 8.
			Rectangle bound = new Rectangle(tempCell.StartColumn, tempCell.StartRow, tempCell.EndColumn - tempCell.StartColumn + 1, tempCell.EndRow - tempCell.StartRow + 1);
			
			
			GetHPageBreaks(pageContentHeight, hBreaksCellRows, bound);
			GetVPageBreaks(pageContentWidth, vBreaksCellColumns, bound);
			
			// Breaks are computed on the full content size because the sub-break methods subtract
			// headings themselves. The size is reduced only afterwards, using the scaling the
			// break methods settled on.
			pageContentWidth -= mDefaultHeadingsSize.Width * scaling[0];
			pageContentHeight -= mDefaultHeadingsSize.Height * scaling[1];
			
			GetHPageBreaksHeight(hBreaksCellRows, hBreaksPageHeight);
			GetVPageBreaksWidth(vBreaksCellColumns, vBreaksPageWidth);
			
			GetMergeAreasInPrintTitle();
			
			GatherSheetLayoutData();
			RectangleF pageBound;
			
			int startPageIndex = pageAreas.Count;
			CellAreas pageArea;
			pageArea = new CellAreas();
			if (hBreaksCellRows.Count > 0 && vBreaksCellColumns.Count > 0)
			{
				// OverThenDown goes across all column blocks before moving down. The other order
				// goes down first and also skips empty column blocks.
				if (pageSetup.Order == PrintOrderType.OverThenDown)
				{
					// Page k on an axis spans from break k-1 up to the cell before break k, and
					// its bound uses the matching point offsets.
					for (int row = 1; row < hBreaksCellRows.Count; row++)
					{
						pageArea.EndRow = (int) hBreaksCellRows[row] - 1;
						pageArea.StartRow = (int) hBreaksCellRows[row - 1];
						for (int column = 1; column < vBreaksCellColumns.Count; column++)
						{
							pageArea.EndColumn = (int) vBreaksCellColumns[column] - 1;
							pageArea.StartColumn = (int) vBreaksCellColumns[column - 1];
							
							// Right-to-left sheets mirror the bound, so X is the negated far edge.
							// Example: column offsets 0 and 300 give X -300 and width 300.
							if (worksheet.DisplayRightToLeft)
							{
								pageBound = new RectangleF(-(float) vBreaksPageWidth[column],
								(float) hBreaksPageHeight[row - 1],
								(float) vBreaksPageWidth[column] - (float) vBreaksPageWidth[column - 1],
								(float) hBreaksPageHeight[row] - (float) hBreaksPageHeight[row - 1]);
							}
							else
							{
								pageBound = new RectangleF((float) vBreaksPageWidth[column - 1],
								(float) hBreaksPageHeight[row - 1],
								(float) vBreaksPageWidth[column] - (float) vBreaksPageWidth[column - 1],
								(float) hBreaksPageHeight[row] - (float) hBreaksPageHeight[row - 1]);
							}
							
							// Without a print area, the PrintingPage option may drop a page.
							// Explicit print areas keep every page.
							if (!hasPrintArea && !IsPrintOptionsNeedPrint(pageArea))
							{
								continue;
							}
							
							GatherPages(pageArea, pageBound, tempCell, pageSetupPrintAreaIndex);
							// Returning here also skips the trailing blank page trim below.
							if (IsAllDesiredPagesGathered())
							{
								return;
							}
						}
					}
				}
				else
				{
					for (int column = 1; column < vBreaksCellColumns.Count; column++)
					{
						pageArea.EndColumn = (int) vBreaksCellColumns[column] - 1;
						pageArea.StartColumn = (int) vBreaksCellColumns[column - 1];
						
						if (pageArea.StartColumn > pageArea.EndColumn)
						{
							continue;
						}
						
						for (int row = 1; row < hBreaksCellRows.Count; row++)
						{
							pageArea.EndRow = (int) hBreaksCellRows[row] - 1;
							pageArea.StartRow = (int) hBreaksCellRows[row - 1];
							if (worksheet.DisplayRightToLeft)
							{
								pageBound = new RectangleF(-(float) vBreaksPageWidth[column],
								(float) hBreaksPageHeight[row - 1],
								(float) vBreaksPageWidth[column] - (float) vBreaksPageWidth[column - 1],
								(float) hBreaksPageHeight[row] - (float) hBreaksPageHeight[row - 1]);
							}
							else
							{
								pageBound = new RectangleF((float) vBreaksPageWidth[column - 1],
								(float) hBreaksPageHeight[row - 1],
								(float) vBreaksPageWidth[column] - (float) vBreaksPageWidth[column - 1],
								(float) hBreaksPageHeight[row] - (float) hBreaksPageHeight[row - 1]);
							}
							
							if (!hasPrintArea && !IsPrintOptionsNeedPrint(pageArea))
							{
								continue;
							}
							
							GatherPages(pageArea, pageBound, tempCell, pageSetupPrintAreaIndex);
							if (IsAllDesiredPagesGathered())
							{
								return;
							}
							
						}
					}
				}
				
				// Pages with no data at all are removed from the end backwards until one with data
				// is found. This happens only for whole-sheet output with no print titles, and it
				// also lowers gatheredPageCount.
				if (NeedCheckTailBlankPages(hasPrintArea))
				{
					int endPageIndex = pageAreas.Count;
					for (int i = endPageIndex - 1; i >= startPageIndex; i--)
					{
						CellAreas ca1 = ((PageArea) pageAreas[i]).Area;
						if (HasDataInPage(ca1, false, false))
						{
							break;
						}
						pageAreas.RemoveAt(i);
						gatheredPageCount--;
					}
				}
			}
			else
			{
				GatherPages(pageArea, new RectangleF(), tempCell, pageSetupPrintAreaIndex);
			}
		}
		
		protected bool NeedCheckTailBlankPages(bool hasPrintArea)
		{
			return (!hasPrintArea) && (printTitleRowsFirst == -1) && (printTitleColumnFirst == -1);
		}
		
		/// <summary>
		/// When headers or footers show the page count, every page must be counted, so it never
		/// stops early. Otherwise it stops once the pages past PageIndex reach PageCount. Example:
		/// PageIndex 2 and PageCount 3 stop at 5 gathered pages.
		/// </summary>
		protected bool IsAllDesiredPagesGathered()
		{
			if (this.PageCountSetInHF)
			{
				return false;
			}
			else if (gatheredPageCount - this.imageOption.PageIndex >= this.imageOption.PageCount)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Adds pages listing comments at the sheet end. A comment is kept when no print area
		/// exists or its cell lies in one. Comments are laid out as line blocks stacked down
		/// canvases, and each canvas is its own PageArea.
		/// </summary>
		private void GatherCommentPages()
		{
			if (this.worksheet.InnerPageSetup.PrintComments != PrintCommentsType.PrintSheetEnd)
				return;
			if (this.worksheet.m_Comments == null || this.worksheet.m_Comments.Count == 0)
				return;
			ArrayList printingComments = new ArrayList();
			if (this.prinAreas == null || this.prinAreas.Count == 0)
			{
				foreach (Comment comment in this.worksheet.m_Comments)
					printingComments.Add(comment);
			}
			else
			{
				foreach (Comment comment in this.worksheet.m_Comments)
				{
					for (int i = 0; i < this.prinAreas.Count; i++)
					{
						CellArea area = this.prinAreas[i];
						if (comment.Row >= area.StartRow && comment.Row <= area.EndRow && comment.Column >= area.StartColumn && comment.Column <= area.EndColumn)
						{
							printingComments.Add(comment);
							break;
						}
					}
				}
			}
			if (printingComments.Count <= 0)
				return;
			float xStart = 0.0f;
			float y = 0.0f;
			GarmenixCanvas canvas = new GarmenixCanvas();
			// Line height in points is the standard row height in pixels, scaled and converted by
			// DPI. Example: 20 px, scaling 1 and DPI 96 give 15 pt, so 700 pt of content holds 46
			// lines.
			float lineHeight = (float) (this.worksheet.Cells.StandardHeightPixels * 72f * this.scaling[1]) / UnitHelper.DPI;
			int maxLineCountPerPage = (int) (this.pageContentHeight / (double) lineHeight);
			int curLineCountInPage = 0;
			// The canvas is registered as a page before anything is drawn on it. Later elements
			// are added to that same canvas.
			this.AddCommnetPageArea(canvas);
			for (int i = 0; i < printingComments.Count; i++)
			{
				Comment comment = (Comment) printingComments[i];
				// Layout data is looked up by sheet index. When none was stored, a default one at
				// zoom 100 is created.
				SheetLayoutData sheetLayoutData = (SheetLayoutData) this.mVisualRender.SheetLayoutDatas[(object) this.cells.sheet.Index];
				if (sheetLayoutData == null)
				{
					this.GatherSheetLayoutDataForComment();
					sheetLayoutData = (SheetLayoutData) this.mVisualRender.SheetLayoutDatas[(object) this.cells.sheet.Index];
				}
				CommentLayout commentLayout = new CommentLayout(comment, this.worksheet, sheetLayoutData.Scaling, (float) this.pageContentWidth, (float) this.pageContentHeight, this.Vistor, sheetLayoutData.FontScale);
				List<CommentLayoutElementInfo> infos = commentLayout.Elements;
				for (int j = 0; j < infos.Count; j++)
				{
					CommentLayoutElementInfo info = infos[j];
					// A block that does not fit in the remaining lines starts a new canvas and
					// page, and the line count restarts at zero.
					if (maxLineCountPerPage - curLineCountInPage < info.LineCount)
					{
						canvas = new GarmenixCanvas();
						y = 0f;
						curLineCountInPage = 0;
						this.AddCommnetPageArea(canvas);
					}
					info.Canvas.RenderTransform = new System.Drawing.Drawing2D.Matrix(1f, 0.0f, 0.0f, 1f, xStart, y);
					canvas.Add(info.Canvas);
					y += (float) info.LineCount * lineHeight;
					curLineCountInPage += info.LineCount;
				}
				// One blank line separates comments.
				y += lineHeight;
				++curLineCountInPage;
			}
		}
		
		/// <summary>
		/// Comment pages carry print area index -1 and no cell area. They use the sheet's base page
		/// size and its unadjusted page setup margins.
		/// </summary>
		private void AddCommnetPageArea(GarmenixCanvas canvas)
		{
			PageArea pageArea = new PageArea();
			pageArea.PageSetupPrintAreaIndex = -1;
			pageArea.SheetIndex = this.sheetIndex;
			pageArea.PageWidthBase = this.pageWidthBase;
			pageArea.PageHeightBase = this.pageHeightBase;
			pageArea.LeftMargin = this.leftMargin;
			pageArea.RightMargin = this.rightMargin;
			pageArea.TopMargin = this.topMargin;
			pageArea.BottomMargin = this.bottomMargin;
			pageArea.CommentPageCanvas = canvas;
			this.pageAreas.Add((object) pageArea);
			++this.gatheredPageCount;
		}
		
		
		/// <summary>
		/// Splits one sheet. A chart sheet becomes a single page. Otherwise, with no print area,
		/// the used range is laid out if it has content, and with print areas each one is resolved
		/// and laid out in turn.
		/// </summary>
		private void WorksheetToPageAreaList(int worksheetIndex)
		{
			Worksheet worksheet = workbook.Worksheets[worksheetIndex];
			this.sheetIndex = worksheetIndex;
			this.defaultScale = PageHelper.GetDefaultScale(worksheet);
			
			if (worksheet.Type == SheetType.Chart)
			{
				GetChartSheetPageAreas(worksheet);
				return;
			}
			
			InitWorksheet(worksheet);
			
			if (this.prinAreas == null || this.prinAreas.Count == 0)
			{
				if (IsNoContentToShow())
				{
					return;
				}
				GatherPrintArea(new CellArea(), false,-1);
			}
			else
			{
				//If option = PrintingPage::SheetStyleArea, it should not merge the areas, while options = excelToPdfOptions::PrintArea, it should merge the areas.
				if (worksheet.ViewType != ViewType.PageLayoutView)
				{
					RangeHelper.MergeAreas(this.prinAreas);
				}
				bool gatherd = false;
				for (int i = 0; i < this.prinAreas.Count; i++)
				{
					CellArea ca = this.prinAreas[i];
					// A print area open in rows takes the used row bounds, and the used column
					// bounds for -1 columns. Open in rows means an end of -1, or rows 0 to either
					// limit tested here. Sheets without content skip such areas.
					if ((ca.StartRow == 0 && ca.EndRow == 65535) || ca.StartRow == -1 || ca.EndRow == -1 || (ca.StartRow == 0 && ca.EndRow == 1048575))
					{
						if (IsNoContentToShow())
						{
							continue;
						}
						ca.EndRow = RowBorderMax;
						ca.StartRow = RowBorderMin;
						if (ca.StartColumn == -1)
							ca.StartColumn = ColumnBorderMin;
						if (ca.EndColumn == -1)
							ca.EndColumn = ColumnBorderMax;
					}
					else if (ca.StartColumn == -1 && ca.EndColumn == -1)
					{
						// An area open only in columns takes the used column range.
						if (IsNoContentToShow())
						{
							continue;
						}
						ca.StartColumn = ColumnBorderMin;
						ca.EndColumn = ColumnBorderMax;
					}
					gatherd = true;
					// The loop index is stored on each page as its print area index.
					GatherPrintArea(ca, true,i);
				}
				
				if (!gatherd)
				{
					return;
				}
			}
		}
		
		private bool IsNoContentToShow()
		{
			// Reading the borders triggers the lazy bound calculation on first use.
			if (RowBorderMax < 0 || ColumnBorderMax < 0 || ColumnBorderMin < 0 || RowBorderMin < 0)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// A chart sheet yields exactly one page. Its clip is the full page in points (inches times
		/// 72), and its cell area and borders are all zero.
		/// </summary>
		private void GetChartSheetPageAreas(Worksheet worksheet)
		{
			InitChartSheet(worksheet);
			
			PageArea pageArea = new PageArea();
			
			CellAreas area = new CellAreas();
			
			GatherChartSheetLayoutData();
			pageArea.SheetIndex = sheetIndex;
			pageArea.Area = area;

			pageArea.RowBorderMin = 0;
			pageArea.RowBorderMax = 0;
			pageArea.ColumnBorderMin = 0;
			pageArea.ColumnBorderMax = 0;
			
			pageArea.PageWidthBase = pageWidthBase;
			pageArea.PageHeightBase = pageHeightBase;
			
			pageArea.PageContentWidth = pageContentWidth;
			pageArea.PageContentHeight = pageContentHeight;

			pageArea.MergeAreas = mergeAreas;
			
			double[] temp = new double[2];
			
			GetLeftAndRightMargins(area.StartColumn, area.EndColumn, pageContentWidth, temp);
			pageArea.LeftMargin = temp[0];
			pageArea.RightMargin = temp[1];
			
			GetTopAndBottomMargins(area.StartRow, area.EndRow, pageContentHeight, temp);
			pageArea.TopMargin = temp[0];
			pageArea.BottomMargin = temp[1];
			
			pageArea.BoundClip = new RectangleF(0, 0, (float) pageWidthBase * 72, (float) pageHeightBase * 72);
			
			
			this.pageAreas.Add(pageArea);
			++this.gatheredPageCount;
		}
		
		/// <summary>
		/// With CenterHorizontally, and neither one-page option set, half the spare width is added
		/// to each margin. The content width is the page's columns, plus title columns when the
		/// page does not include them, times scaling. Results pass through HandleMargin and
		/// negatives clamp to 0. Example: width 500, content 400 and left margin 50 give 100, which
		/// becomes about 100.06 pt.
		/// </summary>
		private void GetLeftAndRightMargins(int startColumn, int endColumn, double wholeWidth, double[] param)
		{
			double tmpLeftMargin = 0, tmpRightMargin = 0;
			
			if (worksheet.InnerPageSetup.CenterHorizontally &&
			!imageOption.OnePagePerSheet && !imageOption.AllColumnsInOnePagePerSheet)
			{
				double currentTotalWidth = 0;
				bool IsColumnInTitle = false;
				
				// Any page column inside the title columns means the titles are already on the
				// page and are not added again.
				for (int col = startColumn; col <= endColumn; col++)
				{
					if (col >= printTitleColumnFirst && col <= printTitleColumnEnd)
					{
						IsColumnInTitle = true;
					}
				}
				currentTotalWidth += GetColumnWidthPoint(startColumn, endColumn);
				
				if (!IsColumnInTitle && printTitleColumnFirst >= 0 && printTitleColumnEnd >= 0)
				{
					currentTotalWidth += GetColumnWidthPoint(printTitleColumnFirst, printTitleColumnEnd);
				}
				
				currentTotalWidth *= scaling[0];
				
				if (wholeWidth > currentTotalWidth)
				{
					double diffWidth = (wholeWidth - currentTotalWidth) / 2;
					tmpLeftMargin = diffWidth + leftMargin;
					tmpLeftMargin = HandleMargin(tmpLeftMargin);
					tmpRightMargin = diffWidth + rightMargin;
					tmpRightMargin = HandleMargin(tmpRightMargin);
				}
				else
				{
					tmpLeftMargin = leftMargin;
					tmpRightMargin = rightMargin;
				}
			}
			else
			{
				tmpLeftMargin = leftMargin;
				tmpRightMargin = rightMargin;
			}
			
			if (tmpLeftMargin < 0) tmpLeftMargin = 0;
			if (tmpRightMargin < 0) tmpRightMargin = 0;
			
			param[0] = tmpLeftMargin;
			param[1] = tmpRightMargin;
		}
		
		
		/// <summary>
		/// Vertical counterpart of GetLeftAndRightMargins, using row heights and title rows. Only
		/// OnePagePerSheet disables centering here.
		/// </summary>
		private void GetTopAndBottomMargins(int startRow, int endRow, double wholeHeight, double[] param)
		{
			double tmpTopMargin = 0, tmpBottomMargin = 0;
			
			if (worksheet.InnerPageSetup.CenterVertically
			&& !imageOption.OnePagePerSheet)
			{
				double currentTotalHeight = 0;
				bool IsRowInTitle = false;
				
				for (int row = startRow; row <= endRow; row++)
				{
					if (row >= printTitleRowsFirst && row <= printTitleRowsEnd)
					{
						IsRowInTitle = true;
					}
				}
				
				currentTotalHeight += GetRowHeightPoint(startRow, endRow);
				if (!IsRowInTitle && printTitleRowsFirst >= 0 && printTitleRowsEnd >= 0)
				{
					currentTotalHeight += GetRowHeightPoint(printTitleRowsFirst, printTitleRowsEnd);
				}
				
				currentTotalHeight *= scaling[1];
				
				if (wholeHeight > currentTotalHeight)
				{
					double diffWidth = (wholeHeight - currentTotalHeight) / 2;
					tmpTopMargin = diffWidth + topMargin;
					tmpTopMargin = HandleMargin(tmpTopMargin);
					tmpBottomMargin = diffWidth + bottomMargin;
					tmpBottomMargin = HandleMargin(tmpBottomMargin);
				}
				else
				{
					tmpTopMargin = topMargin;
					tmpBottomMargin = bottomMargin;
				}
			}
			else
			{
				tmpTopMargin = topMargin;
				tmpBottomMargin = bottomMargin;
			}
			
			if (tmpTopMargin < 0) tmpTopMargin = 0;
			if (tmpBottomMargin < 0) tmpBottomMargin = 0;
			
			param[0] = tmpTopMargin;
			param[1] = tmpBottomMargin;
		}
		
		/// <summary>
		/// Rounds a margin to hundredths of a centimetre. Example: 50 pt is 1.7639 cm, which rounds
		/// to 1.76 cm, or about 49.89 pt.
		/// </summary>
		private static double HandleMargin(double marginInPoints)
		{
			double margin;
			margin = marginInPoints * 2.54 / 72.0;
			margin = Math.Round(margin, 2);
			return margin * 72.0 / 2.54;
		}
		
		
		/// <summary>
		/// Appends one PageArea for a cell block. It records the block, the print area borders,
		/// margins, sizes, the merges the page needs and its clip, then counts the page.
		/// </summary>
		protected void GatherPages(CellAreas pageArea, RectangleF pageBound, CellArea printArea, int pageSetupPrintAreaIndex)
		{
			PageArea area = new PageArea();
			area.PageSetupPrintAreaIndex = pageSetupPrintAreaIndex;
			area.SheetIndex = sheetIndex;
			area.Area = new CellAreas(pageArea.StartRow, pageArea.StartColumn, pageArea.EndRow, pageArea.EndColumn);
			area.RowBorderMin = printArea.StartRow;
			area.RowBorderMax = printArea.EndRow;
			area.ColumnBorderMin = printArea.StartColumn;
			area.ColumnBorderMax = printArea.EndColumn;
			double[] param = new double[2];
			// Margins are computed unless OnlyArea is on. The exception is OnePagePerSheet without
			// IsUpdateShapeSelectedValue, which still gets margins.
			if (!imageOption.OnlyArea || ((imageOption.OnePagePerSheet && (!imageOption.IsUpdateShapeSelectedValue))))
			{
				GetLeftAndRightMargins(pageArea.StartColumn, pageArea.EndColumn, pageContentWidth, param);
				area.LeftMargin = param[0];
				area.RightMargin = param[1];
				
				GetTopAndBottomMargins(pageArea.StartRow, pageArea.EndRow, pageContentHeight, param);
				area.TopMargin = param[0];
				area.BottomMargin = param[1];
				
			}
			
			// OnePagePerSheet sizes the page to its content: the block plus any title columns or
			// rows before it, headings and margins, converted from points to inches. Example: 500
			// pt of content, 20 pt headings and two 36 pt margins give a page 8.22 in wide.
			if (imageOption != null && imageOption.OnePagePerSheet)
			{
				area.PageContentWidth = pageBound.Width;
				if (printTitleColumnFirst != -1 && printTitleColumnFirst < pageArea.StartColumn)
				{
					double tempWidth = 0;
					tempWidth += GetColumnWidthPoint(printTitleColumnFirst, printTitleColumnEnd);
					tempWidth *= scaling[0];
					area.PageContentWidth += tempWidth;
				}
				area.PageContentHeight = pageBound.Height;
				if (printTitleRowsFirst != -1 && printTitleRowsFirst < pageArea.StartRow)
				{
					double tempHeight = 0;
					tempHeight += GetRowHeightPoint(printTitleRowsFirst, printTitleRowsEnd);
					tempHeight *= scaling[1];
					area.PageContentHeight += tempHeight;
				}
				area.PageWidthBase = area.PageContentWidth / 72 +
				mDefaultHeadingsSize.Width * scaling[0] / 72 + (area.LeftMargin +
				area.RightMargin) / 72;
				area.PageHeightBase = area.PageContentHeight / 72 +
				mDefaultHeadingsSize.Height * scaling[1] / 72 + (area.TopMargin +
				area.BottomMargin) / 72;
			}
			else if (imageOption != null && imageOption.AllColumnsInOnePagePerSheet)
			{
				// Only the width follows content here. The height stays the page setup's.
				area.PageContentWidth = pageBound.Width;
				if (printTitleColumnFirst != -1 && printTitleColumnFirst < pageArea.StartColumn)
				{
					double tempWidth = 0;
					tempWidth += GetColumnWidthPoint(printTitleColumnFirst, printTitleColumnEnd);
					tempWidth *= scaling[0];
					area.PageContentWidth += tempWidth;
				}
				
				area.PageContentHeight = pageBound.Height;
				area.PageWidthBase = area.PageContentWidth / 72 +
				mDefaultHeadingsSize.Width * scaling[0] / 72 + (area.LeftMargin +
				area.RightMargin) / 72;
				area.PageHeightBase = this.pageHeightBase;
			}
			else if (imageOption != null && imageOption.OnlyArea)
			{
				// OnlyArea pages include content and headings but no margins.
				area.PageContentWidth = pageBound.Width;
				
				if (printTitleColumnFirst != -1 && printTitleColumnFirst < pageArea.StartColumn)
				{
					double tempWidth = 0;
					tempWidth += GetColumnWidthPoint(printTitleColumnFirst, printTitleColumnEnd);
					tempWidth *= scaling[0];
					area.PageContentWidth += tempWidth;
				}
				
				area.PageContentHeight = pageBound.Height;
				if (printTitleRowsFirst != -1 && printTitleRowsFirst < pageArea.StartRow)
				{
					double tempHeight = 0;
					tempHeight += GetRowHeightPoint(printTitleRowsFirst, printTitleRowsEnd);
					tempHeight *= scaling[1];
					area.PageContentHeight += tempHeight;
				}
				
				area.PageWidthBase = area.PageContentWidth / 72 +
				mDefaultHeadingsSize.Width * scaling[0] / 72;
				area.PageHeightBase = area.PageContentHeight / 72 +
				mDefaultHeadingsSize.Height * scaling[1] / 72;
			}
			else
			{
				// Normal pages use the page setup size and the content size already reduced by
				// headings.
				area.PageWidthBase = this.pageWidthBase;
				area.PageHeightBase = this.pageHeightBase;
				
				area.PageContentWidth = this.pageContentWidth;
				area.PageContentHeight = this.pageContentHeight;
			}
			
			area.MergeAreas = GetMergeAreasInPage(pageArea);
			
			area.BoundClip = pageBound;
			
			
			this.pageAreas.Add(area);
			++this.gatheredPageCount;
			// Lets the workbook's interrupt monitor stop a long run after each page.
			workbook.m_InterruptMonitor.CheckInterrupt();
		}
		
		/// <summary>
		/// Collects merged ranges touching title rows or title columns. The list is recreated only
		/// per sheet, so it grows with each print area of that sheet.
		/// </summary>
		protected void GetMergeAreasInPrintTitle()
		{
			if (mergeAreas != null)
			{
				foreach (CellAreas areas in mergeAreas)
				{
					if ((areas.StartRow <= printTitleRowsEnd && areas.EndRow >= printTitleRowsFirst)
					|| (areas.StartColumn <= printTitleColumnEnd && areas.EndColumn >= printTitleColumnFirst))
					{
						mergeAreasInPrintTitle.Add(areas);
					}
				}
			}
		}
		
		/// <summary>
		/// Builds the merges for one page: all title merges, then those overlapping the block, then
		/// sorted. An area matching both lists appears twice.
		/// </summary>
		private ArrayList GetMergeAreasInPage(CellAreas cellArea)
		{
			ArrayList mergeAreasInPage = new ArrayList();
			
			foreach (CellAreas var in mergeAreasInPrintTitle)
			{
				mergeAreasInPage.Add(var);
			}
			
			if (mergeAreas != null)
			{
				foreach (CellAreas areas in mergeAreas)
				{
					if (areas.StartRow <= cellArea.EndRow
					&& areas.StartColumn <= cellArea.EndColumn
					&& areas.EndRow >= cellArea.StartRow
					&& areas.EndColumn >= cellArea.StartColumn)
					{
						mergeAreasInPage.Add(areas);
					}
				}
			}
			
			mergeAreasInPage.Sort();
			
			return mergeAreasInPage;
		}
		
		private bool IsTitleContained(int index, int titleStart, int titleEnd)
		{
			if (titleStart <= index && index <= titleEnd)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		
		
		/// <summary>
		/// Height of title rows repeated above a page starting at startRow. Example: title rows 0
		/// to 2 of 15 pt give 45 for startRow 5, 15 for startRow 1 (row 0 only) and 0 for startRow
		/// 0.
		/// </summary>
		private double GetAddtionalTitleHeight(int startRow, double totalRepeatRowHeight)
		{
			if (printTitleRowsFirst == -1)
			{
				return 0;
			}
			
			double addtionalHeight;
			
			if (startRow > printTitleRowsEnd)
			{
				addtionalHeight = totalRepeatRowHeight;
			}
			else if (startRow > printTitleRowsFirst)
			{
				addtionalHeight = GetRowHeightPoint(printTitleRowsFirst, startRow - 1) * scaling[1];
			}
			else
			{
				addtionalHeight = 0;
			}
			
			return addtionalHeight;
		}
		
		/// <summary>
		/// Width counterpart of GetAddtionalTitleHeight, using title columns and column widths.
		/// </summary>
		private double GetAddtionalTitleWidth(int startColumn, double totalRepeatColumnWidth)
		{
			if (printTitleColumnFirst == -1)
			{
				return 0;
			}
			
			double addtionalWidth;
			
			if (startColumn > printTitleColumnEnd)
			{
				addtionalWidth = totalRepeatColumnWidth;
			}
			else if (startColumn > printTitleColumnFirst)
			{
				addtionalWidth = GetColumnWidthPoint(printTitleColumnFirst, startColumn - 1) * scaling[0];
			}
			else
			{
				addtionalWidth = 0;
			}
			
			return addtionalWidth;
		}
		
		/// <summary>
		/// Splits rows from startRow up to endRow at each row that would overflow. Adjusted, scaled
		/// heights accumulate until they reach the space left after headings and title rows, and
		/// that row starts the next page. Example: 700 pt available with 20 pt rows gives a break
		/// at startRow + 34.
		/// </summary>
		private ArrayList GetSubHPageBreaks(int startRow, int endRow, PageSetup pageSetup, double repeatRowHeight)
		{
			ArrayList subHorizontalBreaks = new ArrayList();
			
			double currentTotalHeight = 0;
			
			double availablebleHeight = (pageContentHeight - mDefaultHeadingsSize.Height * scaling[1] - GetAddtionalTitleHeight(startRow, repeatRowHeight));
			for (int index = startRow; index < endRow; index++)
			{
				double currentHeight = GetRowHeightPoint(index);
				currentHeight = SpecialHandle.AdjustRowHeight(currentHeight, this.workbook.DefaultStyle.Font, this.defaultScale[1]);
				currentTotalHeight += currentHeight * scaling[1];
				if (currentTotalHeight >= availablebleHeight)
				{
					subHorizontalBreaks.Add(index);
					currentTotalHeight = currentHeight * scaling[1];
					// Available space is recomputed because the titles repeated on the new page
					// depend on its first row.
					availablebleHeight = (pageContentHeight - mDefaultHeadingsSize.Height * scaling[1] - GetAddtionalTitleHeight(index, repeatRowHeight));
				}
			}
			
			return subHorizontalBreaks;
		}
		
		/// <summary>
		/// Column version of GetSubHPageBreaks. Overflow needs the total to exceed the space by
		/// more than 0.01, and column 0 never starts a break.
		/// </summary>
		private ArrayList GetSubVPageBreaks(int startColumn, int endColumn, PageSetup pageSetup, double repeatColumnWidth)
		{
			ArrayList subVerticalBreaks = new ArrayList();
			double currentTotalWidth = 0;
			
			double availablebleWidth = (pageContentWidth - mDefaultHeadingsSize.Width * scaling[0] - GetAddtionalTitleWidth(startColumn, repeatColumnWidth));
			
			for (int index = startColumn; index < endColumn; index++)
			{
				double currentWidth = GetColumnWidthPoint(index);
				
				currentTotalWidth += currentWidth * scaling[0];
				if (currentTotalWidth - 0.01f > availablebleWidth && index > 0)//0.01 is to avoid float/double calculated error.
				{
					subVerticalBreaks.Add(index);
					currentTotalWidth = currentWidth * scaling[0];
					availablebleWidth = (pageContentWidth - mDefaultHeadingsSize.Width * scaling[0] - GetAddtionalTitleWidth(index, repeatColumnWidth));
				}
			}
			
			return subVerticalBreaks;
		}
		
		/// <summary>
		/// Builds sorted row break indexes that always begin with the first row and the row after
		/// the last. OnePagePerSheet keeps just those two. Percent scaling, no fit-tall count, or a
		/// zoom already at minimum use manual, pivot and overflow breaks; otherwise the fit loop
		/// runs.
		/// </summary>
		protected void GetHPageBreaks(double pageHeightPt, ArrayList hBreaks, Rectangle bound)
		{
			PageSetup pageSetup = worksheet.InnerPageSetup;
			
			hBreaks.Add(bound.Y);
			hBreaks.Add(bound.Y + bound.Height);
			
			double printTitleRowsHeight = 0;
			
			if (imageOption != null && imageOption.OnePagePerSheet)
			{
				return;
			}
			
			if (printTitleRowsFirst != -1)
			{
				printTitleRowsHeight = GetRowHeightPoint(printTitleRowsFirst, printTitleRowsEnd);
			}
			
			if ((pageSetup.IsPercentScale || pageSetup.FitToPagesTall == 0) || sheetZoom == PageHelper.MINI_SHEET_ZOOM)
			{
				GetHPageBreaksForPercentScale(hBreaks, bound, printTitleRowsHeight * scaling[1]);
			}
			else
			{
				int chartYPages = pageSetup.FitToPagesTall;
				
				if (!(pageSetup.IsPercentScale) && chartYPages != 0)
				{
					ArrayList newBreaks;
					double[] curScalings = (double[]) scaling.Clone();
					// Fit loop: breaks are recomputed at the current scale. While the page count
					// (entries minus one) exceeds FitToPagesTall, zoom drops by 1 and scaling
					// follows, and at the minimum zoom percent-scale breaking takes over. Example:
					// FitToPagesTall 1 with breaks 0, 50, 100 means two pages, so zoom is lowered.
					while (true)
					{
						newBreaks = (ArrayList) hBreaks.Clone();
						double total = 0;
						
						for (int j = bound.Y; j < bound.Y + bound.Height; j++)
						{
							double height = GetRowHeightPoint(j);
							total += height;
							double availablebleHeight = pageContentHeight - mDefaultHeadingsSize.Height * curScalings[1];
							if (printTitleRowsFirst >= 0)
							{
								// Title row height is reserved unless the title rows already lie
								// on the page being filled.
								if (!IsTitleContained(printTitleRowsFirst, GetLastRow(newBreaks, j), j))
								{
									availablebleHeight -= (printTitleRowsHeight * curScalings[1]);
								}
							}
							
							// A row that overflows starts a new page, and its height begins the
							// new total.
							if (total * curScalings[1] - 0.001f > availablebleHeight)
							{
								if (!hBreaks.Contains(j))
								{
									newBreaks.Add(j);
								}
								total = height;
							}
						}
						if (newBreaks.Count - 1 > chartYPages)
						{
							sheetZoom--;
							curScalings[0] = defaultScale[0] * sheetZoom / 100;
							curScalings[1] = defaultScale[1] * sheetZoom / 100;
							
							if (sheetZoom <= PageHelper.MINI_SHEET_ZOOM)
							{
								scaling = curScalings;
								GetHPageBreaksForPercentScale(hBreaks, bound, printTitleRowsHeight * scaling[1]);
								return;
							}
						}
						else
						{
							scaling = curScalings;
							break;
						}
					}
					hBreaks.Clear();
					hBreaks.AddRange(newBreaks);
					hBreaks.Sort();
				}
			}
		}
		
		/// <summary>
		/// Adds pivot table breaks and manual breaks that meet the bound, when scaling is by
		/// percent or there is no fit-tall count. Every span between neighbouring breaks is then
		/// split with GetSubHPageBreaks. Duplicates are skipped and the list is left sorted.
		/// </summary>
		private void GetHPageBreaksForPercentScale(ArrayList hBreaks, Rectangle bound, double repeatRowHeight)
		{
			PageSetup pageSetup = worksheet.InnerPageSetup;
			
			if (pageSetup.IsPercentScale || pageSetup.FitToPagesTall == 0)
			{
				//Pivot tables
				if (worksheet.HasPivotTable)
				{
					foreach (PivotTable table in worksheet.m_PivotTables)
					{
						ArrayList pivotHBreaks = table.GetHorizontalBreaks();
						if ((pivotHBreaks != null) && (pivotHBreaks.Count > 0))
						{
							foreach (int key in pivotHBreaks)
							{
								if (!hBreaks.Contains(key))
								{
									hBreaks.Add(key);
								}
							}
						}
					}
				}
				//Row page breaks
				foreach (HorizontalPageBreak horizontalPageBreak in worksheet.InnerHorizontalPageBreaks)
				{
					// With height 0, IntersectsWith only matches a break row strictly after the
					// area's first row and before its end, within the break's columns.
					Rectangle breakBound = new Rectangle(horizontalPageBreak.StartColumn,
						horizontalPageBreak.Row,
						horizontalPageBreak.EndColumn - horizontalPageBreak.StartColumn + 1, 0);
					
					if (bound.IntersectsWith(breakBound))
					{
						if (!hBreaks.Contains(horizontalPageBreak.Row))
						{
							hBreaks.Add(horizontalPageBreak.Row);
						}
					}
				}
				hBreaks.Sort();
			}
			
			ArrayList replacementBreaks = new ArrayList();
			for (int i = 0; i < hBreaks.Count - 1; i++)
			{
				int curBreaks = (int) hBreaks[i];
				int nextBreaks = (int) hBreaks[i + 1];
				
				replacementBreaks.AddRange(
					GetSubHPageBreaks(curBreaks, nextBreaks, pageSetup, repeatRowHeight));
			}
			
			foreach (int key in replacementBreaks)
			{
				if (!hBreaks.Contains(key))
				{
					hBreaks.Add(key);
				}
			}
			hBreaks.Sort();
		}

		/// <summary>
		/// Returns the first entry while only the two bound entries exist, otherwise the last entry
		/// added. Callers use it as the start of the page being filled.
		/// </summary>
		private int GetLastRow(ArrayList breaks, int i)
		{

			if (breaks.Count == 2)
			{
				return (int) breaks[0];
			}
			else
			{
				return (int) breaks[breaks.Count - 1];
			}
		}
		
		/// <summary>
		/// Turns break rows into cumulative scaled offsets measured from row 0, one per break.
		/// Example: breaks 2, 10, 20 with 15 pt rows at scaling 1 give 30, 150, 300.
		/// </summary>
		protected void GetHPageBreaksHeight(ArrayList hBreaks, ArrayList hBreaksHeight)
		{
			double currentTotalHeight = 0;

			int startRowIndex = (int) hBreaks[0];

			if (startRowIndex > 0)
			{
				currentTotalHeight += GetRowHeightPoint(0, startRowIndex - 1) * scaling[1];
			}
			hBreaksHeight.Add((float) currentTotalHeight);
			
			int endRowIndex;
			for (int i = 1; i < hBreaks.Count; i++)
			{
				endRowIndex = (int) hBreaks[i];

				currentTotalHeight += GetRowHeightPoint(startRowIndex, endRowIndex - 1) * scaling[1];

				startRowIndex = endRowIndex;
				
				hBreaksHeight.Add((float) currentTotalHeight);
			}
		}
		
		/// <summary>
		/// Column counterpart of GetHPageBreaks. Both one-page options keep only the two bound
		/// entries, and FitToPagesWide drives the fit loop.
		/// </summary>
		protected void GetVPageBreaks(double pageWidthPt, ArrayList vBreaks, Rectangle bound)
		{
			vBreaks.Add(bound.X);
			vBreaks.Add(bound.X + bound.Width);
			
			PageSetup pageSetup = worksheet.InnerPageSetup;
			
			Cells cells = worksheet.Cells;
			double printTitleColumnsWidth = 0;
			
			if (imageOption != null && (imageOption.OnePagePerSheet || imageOption.AllColumnsInOnePagePerSheet))
			{
				return;
			}
			
			if (printTitleColumnFirst != -1)
			{
				printTitleColumnsWidth += GetColumnWidthPoint(printTitleColumnFirst, printTitleColumnEnd);
			}
			
			if ((pageSetup.IsPercentScale || pageSetup.FitToPagesWide == 0) || sheetZoom == PageHelper.MINI_SHEET_ZOOM)
			{
				GetVPageBreaksForPercentScale(vBreaks, bound, printTitleColumnsWidth * scaling[0]);
			}
			else
			{
				int chartXPages = pageSetup.FitToPagesWide;
				
				if (!(pageSetup.IsPercentScale) && chartXPages != 0)
				{
					ArrayList newBreaks;
					double[] curScalings = (double[]) scaling.Clone();
					while (true)
					{
						newBreaks = (ArrayList) vBreaks.Clone();
						double total = 0;
						
						for (int i = bound.X; i < bound.X + bound.Width; i++)
						{
							total += GetColumnWidthPoint(i);
							double availablebleWidth = pageContentWidth - mDefaultHeadingsSize.Width * curScalings[0];
							if (printTitleColumnFirst >= 0)
							{
								if (!IsTitleContained(printTitleColumnFirst, GetLastRow(newBreaks, i), i))
								{
									// When the title columns alone exceed the space, scaling is
									// set so the titles plus the whole area fit the page width, on
									// both axes. No further breaks are added.
									if (availablebleWidth < printTitleColumnsWidth * curScalings[0])
									{
										total = 0; //if no enough space for printTitle, new break shoud be add at least 1 column.
										//break will be the page left margin + column width + right margin.
										total += (printTitleColumnsWidth * curScalings[0]);
										total += GetColumnWidthPoint(bound.X, bound.X + bound.Width - 1);
										scaling[0] = pageWidthPt / total;
										scaling[1] = scaling[0];
										return;
									}
									availablebleWidth -= (printTitleColumnsWidth * curScalings[0]);
								}
							}
							
							if (total * curScalings[0] > availablebleWidth)
							{
								if (!newBreaks.Contains(i))
								{
									newBreaks.Add(i);
								}
								// The overflowing column starts the new page, so its width begins
								// the new total.
								total = GetColumnWidthPoint(i);
							}
						}
						if (newBreaks.Count - 1 > chartXPages)
						{
							sheetZoom--;
							curScalings[0] = defaultScale[0] * sheetZoom / 100;
							curScalings[1] = defaultScale[1] * sheetZoom / 100;
							
							if (sheetZoom <= PageHelper.MINI_SHEET_ZOOM)
							{
								scaling = curScalings;
								GetVPageBreaksForPercentScale(vBreaks, bound, printTitleColumnsWidth * scaling[0]);
								return;
							}
						}
						else
						{
							scaling = curScalings;
							break;
						}
					}
					vBreaks.Clear();
					vBreaks.AddRange(newBreaks);
					vBreaks.Sort();
				}
			}
		}
		
		/// <summary>
		/// Adds manual vertical breaks that meet the bound, when scaling is by percent or there is
		/// no fit-wide count. Every span is then split by overflow, and duplicates are skipped.
		/// </summary>
		private void GetVPageBreaksForPercentScale(ArrayList vBreaks, Rectangle bound, double repeatColumnWidth)
		{
			PageSetup pageSetup = worksheet.InnerPageSetup;
			
			if (pageSetup.IsPercentScale || pageSetup.FitToPagesWide == 0)
			{
				foreach (VerticalPageBreak verticalPageBreak in worksheet.InnerVerticalPageBreaks)
				{
					Rectangle breakBound = new Rectangle(verticalPageBreak.Column,
						verticalPageBreak.StartRow,
						0,
						verticalPageBreak.EndRow - verticalPageBreak.StartRow + 1);
					
					if (bound.IntersectsWith(breakBound))
					{
						if (!vBreaks.Contains(verticalPageBreak.Column))
						{
							vBreaks.Add(verticalPageBreak.Column);
						}
					}
				}
			}
			vBreaks.Sort();
			
			
			ArrayList replacementBreaks = new ArrayList();
			for (int i = 0; i < vBreaks.Count - 1; i++)
			{
				int curBreaks = (int) vBreaks[i];
				int nextBreaks = (int) vBreaks[i + 1];
				
				replacementBreaks.AddRange(
					GetSubVPageBreaks(curBreaks, nextBreaks, pageSetup, repeatColumnWidth));
			}
			
			foreach (int key in replacementBreaks)
			{
				if (!vBreaks.Contains(key))
				{
					vBreaks.Add(key);
				}
			}
			
			vBreaks.Sort();
		}
		
		
		/// <summary>
		/// Cumulative scaled column offsets from column 0, one per break, built the same way as the
		/// row offsets.
		/// </summary>
		protected void GetVPageBreaksWidth(ArrayList vBreaks, ArrayList vBreaksWidth)
		{
			int startColumnIndex = (int) vBreaks[0];
			double currentTotalWidth = 0;
			
			if (startColumnIndex > 0)
			{
				currentTotalWidth += GetColumnWidthPoint(0, startColumnIndex - 1) * scaling[0];
			}
			
			vBreaksWidth.Add((float) currentTotalWidth);
			
			int endColumnIndex;
			
			for (int i = 1; i < vBreaks.Count; i++)
			{
				endColumnIndex = (int) vBreaks[i];
				
				currentTotalWidth += GetColumnWidthPoint(startColumnIndex, endColumnIndex - 1) * scaling[0];
				
				startColumnIndex = endColumnIndex;
				
				vBreaksWidth.Add((float) currentTotalWidth);
			}
		}
		
		/// <summary>
		/// Loads page size and content size and converts margins from inches to points, so 0.75 in
		/// becomes 54 pt. A negative content size means the margins exceed the page and raises
		/// CellsException.
		/// </summary>
		private void InitPageProperty(PageSetup pageSetup)
		{
			PageHelper.GetBasePageSize(pageSetup, out pageWidthBase, out pageHeightBase);
			
			PageHelper.GetPageSize(worksheet, out pageContentWidth, out pageContentHeight, pageWidthBase, pageHeightBase);
			
			if (pageContentWidth < 0.0)
			{
				throw new CellsException(ExceptionType.PageSetup,
				"Invalid left or right margin, Left margin in inch: " + pageSetup.LeftMarginInch.ToString()
				+ ", Right margin in inch: " + pageSetup.RightMarginInch.ToString());
			}
			else if (pageContentHeight < 0.0)
			{
				throw new CellsException(ExceptionType.PageSetup,
				"Invalid top or bottom margin, Top margin in inch: " + pageSetup.TopMarginInch.ToString()
				+ ", Bottom margin in inch: " + pageSetup.BottomMarginInch.ToString());
			}
			
			this.HeaderMargin = pageSetup.HeaderMarginInch * 72;
			this.FooterMargin = pageSetup.FooterMarginInch * 72;
			
			leftMargin = pageSetup.LeftMarginInch * 72;
			rightMargin = pageSetup.RightMarginInch * 72;
			topMargin = pageSetup.TopMarginInch * 72;
			bottomMargin = pageSetup.BottomMarginInch * 72;
		}
		
		/// <summary>
		/// Chart sheets store a fixed zoom of 100 and unit scaling.
		/// </summary>
		private void GatherChartSheetLayoutData()
		{
			SheetLayoutData layout = new SheetLayoutData();
			layout.SheetZoom = 100;
			layout.DefaultScaling = new double[] { 1, 1 };
			layout.Scaling = new double[] { 1, 1 };
			layout.HeaderMargin = HeaderMargin;
			layout.FooterMargin = FooterMargin;
			layout.PrintTitleRowsFirst = printTitleRowsFirst;
			layout.PrintTitleRowsEnd = printTitleRowsEnd;
			layout.PrintTitleColumnFirst = printTitleColumnFirst;
			layout.PrintTitleColumnEnd = printTitleColumnEnd;
			layout.ShapesList = shapesList;
			this.mVisualRender.SheetLayoutDatas[sheetIndex] = layout;
		}
		
		/// <summary>
		/// Stores the sheet's layout for the renderer the first time. Later print areas can only
		/// lower the stored zoom and scaling, so the sheet renders at the smallest zoom any area
		/// needed.
		/// </summary>
		protected void GatherSheetLayoutData()
		{
			PageSetup pageSetup = worksheet.InnerPageSetup;
			int sheetZoom = this.sheetZoom;
			if (this.mVisualRender.SheetLayoutDatas.Contains(sheetIndex))
			{
				SheetLayoutData data = (SheetLayoutData) this.mVisualRender.SheetLayoutDatas[sheetIndex];
				if (sheetZoom < data.SheetZoom)
				{
					data.SheetZoom = sheetZoom;
					data.Scaling = new double[] { this.scaling[0], this.scaling[1] };
				}
			}
			else
			{
				SheetLayoutData data = new SheetLayoutData();
				data.SheetZoom = sheetZoom;
				data.DefaultScaling = new double[] { this.defaultScale[0], this.defaultScale[1] };
				data.Scaling = new double[] { this.scaling[0], this.scaling[1] };
				data.HeaderMargin = HeaderMargin;
				data.FooterMargin = FooterMargin;
				data.PrintTitleRowsFirst = printTitleRowsFirst;
				data.PrintTitleRowsEnd = printTitleRowsEnd;
				data.PrintTitleColumnFirst = printTitleColumnFirst;
				data.PrintTitleColumnEnd = printTitleColumnEnd;
				data.ShapesList = this.shapesList;
				data.HeadingsSize = new SizeF((float) (this.mDefaultHeadingsSize.Width * this.scaling[0]), (float) (this.mDefaultHeadingsSize.Height * this.scaling[1]));
				this.mVisualRender.SheetLayoutDatas[this.sheetIndex] = data;
			}
		}
		
		/// <summary>
		/// Fallback layout for comment pages when no cell pages stored one: zoom 100 with the
		/// default scale.
		/// </summary>
		private void GatherSheetLayoutDataForComment()
		{
			SheetLayoutData data = new SheetLayoutData();
			data.SheetZoom = 100;
			data.DefaultScaling = new double[] { this.defaultScale[0], this.defaultScale[1] };
			data.Scaling = new double[] { this.defaultScale[0], this.defaultScale[1] };
			data.HeaderMargin = this.HeaderMargin;
			data.FooterMargin = this.FooterMargin;
			data.PrintTitleRowsFirst = this.printTitleRowsFirst;
			data.PrintTitleRowsEnd = this.printTitleRowsEnd;
			data.PrintTitleColumnFirst = this.printTitleColumnFirst;
			data.PrintTitleColumnEnd = this.printTitleColumnEnd;
			data.ShapesList = this.shapesList;
			this.mVisualRender.SheetLayoutDatas[this.sheetIndex] = data;
		}
		
		/// <summary>
		/// The border getters compute all four bounds on first read and return cached values until
		/// InitWorksheet clears the flag.
		/// </summary>
		internal int RowBorderMin
		{
			get
			{
				if (!mSheetBoundCalculated)
				{
					CalcWorkSheetBound();
				}
				return mRowBorderMin;
			}
		}
		
		
		internal int RowBorderMax
		{
			get
			{
				if (!mSheetBoundCalculated)
				{
					CalcWorkSheetBound();
				}
				return mRowBorderMax;
			}
		}
		
		internal int ColumnBorderMin
		{
			get
			{
				if (!mSheetBoundCalculated)
				{
					CalcWorkSheetBound();
				}
				return mColumnBorderMin;
			}
		}
		
		internal int ColumnBorderMax
		{
			get
			{
				if (!mSheetBoundCalculated)
				{
					CalcWorkSheetBound();
				}
				return mColumnBorderMax;
			}
		}
		/// <summary>
		/// Thin wrappers over PdfHelper, bound to the current sheet's cells.
		/// </summary>
		private double GetRowHeightPoint(int rowIndex)
		{
			return PdfHelper.GetRowHeightPoint(this.cells, rowIndex);
		}
		
		private double GetRowHeightPoint(int startRow, int endRow)
		{
			return PdfHelper.GetRowHeightPoint(this.cells, startRow, endRow);
		}
		
		private double GetColumnWidthPoint(int columnIndex)
		{
			return PdfHelper.GetColumnWidthPoint(this.cells, columnIndex);
		}
		
		private double GetColumnWidthPoint(int startColumn, int endColumn)
		{
			return PdfHelper.GetColumnWidthPoint(this.cells, startColumn, endColumn);
		}
		
		private int GetColumnWidthPixel(int columnIndex)
		{
			return PdfHelper.GetColumnWidthPixel(this.cells, columnIndex);
		}
		
		private int GetColumnWidthPixel(int startColumn, int endColumn)
		{
			return PdfHelper.GetColumnWidthPixel(this.cells, startColumn, endColumn);
		}

#endregion
		
		
	}
}
