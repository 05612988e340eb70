/*
 * Builds one printed worksheet page as a tree of canvases and hands it to the document visitor.
 * Accept produces a blank page, a sheet-end comment page (RenderCommentPage) or a full page
 * holding header, gridlines, body, title canvases, headings frame, footer and watermarks. Each of
 * these is placed by a translate transform that mirrors horizontally for right-to-left sheets.
 * WritePage fills pdfCell's collectors row by row through WriteRow, lets DrawShapesToGarmenix add
 * shapes and sparklines, then flushes backgrounds, borders, text and images.
 * CheckFontForTextInFormatRun swaps fonts on text runs whose font cannot display their text.
 */
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Converter;
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.DataStructures;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Internal.Rendering.TrueType;
using Aspose.Cells.Internal.Span;
using Aspose.Cells.PdfFD;
using Aspose.Cells.Rendering;
using Aspose.Cells.Words.Docx;
using Aspose.Cells.Slides.Pptx;
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.OpenXML;
namespace Aspose.Cells.Rendering
{
	internal partial class GarmenixExcelPage : GarmenixCompositeNode
	{
		public override void Accept(GarmenixDocumentVisitor visitor)
		{
			// The inner visitor is kept in a field because RenderCommentPage, DrawShapesToGarmenix
			// and the font check read it later rather than taking it as a parameter.
			GarmenixDocumentVisitor = visitor.Visitor;
			// A blank page gets only its two watermark layers at the page size: no header, footer,
			// eval mark or cell content.
			if (IsBlankPage)
			{
				GarmenixPage blankPage = new GarmenixPage((float)pageSize[0], (float)pageSize[1]);
				AddWatermark(blankPage, isUnderContent: true);
				AddWatermark(blankPage, isUnderContent: false);
				blankPage.Accept(visitor);
				return;
			}
			// A page area that carries a prepared comment canvas shows only sheet-end comments, so
			// all cell layout below is skipped.
			if (PageArea.CommentPageCanvas != null)
			{
				RenderCommentPage();
				return;
			}
			// The digit measurer is rescaled before any column width or row height is read for
			// this page.
			digitsCalculator.ResetSheetZoom(sheetLayoutData.FontScale);
			GarmenixPage garmenixPage = new GarmenixPage((float)pageSize[0], (float)pageSize[1]);
			garmenixPage.IsBlackWhite = Worksheet.InnerPageSetup.BlackAndWhite;
			AddWatermark(garmenixPage, isUnderContent: true);
			mOutputColumns.Clear();
			mOutputRows.Clear();
			printTitleColumnFirst = sheetLayoutData.PrintTitleColumnFirst;
			printTitleColumnEnd = sheetLayoutData.PrintTitleColumnEnd;
			// Moves the first title column past leading zero-width (hidden) columns. Negative
			// indexes are stepped over without changing the start. Example: titles 2..4 with
			// column 2 hidden gives i=2, width 0, first=3; then i=3 has width, so the loop stops
			// with first=3. If every title column is hidden, first ends at end+1 and the range is
			// empty.
			for (int i = printTitleColumnFirst; i <= printTitleColumnEnd && (i < 0 || GetColumnWidthPixel(i) == 0); i++)
			{
				if (i >= 0)
				{
					printTitleColumnFirst = i + 1;
				}
			}
			printTitleRowsFirst = sheetLayoutData.PrintTitleRowsFirst;
			printTitleRowsEnd = sheetLayoutData.PrintTitleRowsEnd;
			// Same trimming for title rows, using pixel row height.
			for (int j = printTitleRowsFirst; j <= printTitleRowsEnd && (j < 0 || GetRowHeightPixel(j) == 0); j++)
			{
				if (j >= 0)
				{
					printTitleRowsFirst = j + 1;
				}
			}
			// cornerTitleRect is a field reset per page because WriteRow reads it to mirror title
			// cells on right-to-left sheets.
			cornerTitleRect = new RectangleF();
			RectangleF rectangleF = new RectangleF();
			RectangleF rectangleF2 = new RectangleF();
			// OnlyArea leaves out the header and footer. The under-content watermark and then the
			// header come first in the page's child order.
			if (!ImageOptions.OnlyArea)
			{
				garmenixPage.Add(GetHeaderFooter(pageHeader: true));
			}
			// Element 0 is the row-heading strip width and element 1 the column-heading strip
			// height. Every canvas adds them to its X and Y offset.
			float[] sizeOfHeadings = GetSizeOfHeadings();
			// These lists hold every column and row index of the page area, inclusive, hidden ones
			// included.
			for (int k = PageArea.Area.StartColumn; k <= PageArea.Area.EndColumn; k++)
			{
				mOutputColumns.Add(k);
			}
			for (int l = PageArea.Area.StartRow; l <= PageArea.Area.EndRow; l++)
			{
				mOutputRows.Add(l);
			}
			// Before each canvas is built, the draw-object handler gets the page index and the
			// same origin that canvas will later be translated to, so reported objects carry page
			// coordinates.
			if (ImageOptions != null && ImageOptions.DrawObjectEventHandler != null)
			{
				ImageOptions.DrawObjectEventHandler.SetPage(pageIndex, TotalPage, sheetIndex);
				ImageOptions.DrawObjectEventHandler.SetOffset((float)PageArea.LeftMargin + sizeOfHeadings[0], (float)PageArea.TopMargin + sizeOfHeadings[1]);
			}
			// GetCornerTitle fills cornerTitleRect by reference. Its height shifts the column
			// title and body down, and its width shifts the row title and body right.
			GarmenixCanvas cornerTitle = GetCornerTitle(ref cornerTitleRect);
			if (ImageOptions != null && ImageOptions.DrawObjectEventHandler != null)
			{
				ImageOptions.DrawObjectEventHandler.SetPage(pageIndex, TotalPage, sheetIndex);
				ImageOptions.DrawObjectEventHandler.SetOffset((float)PageArea.LeftMargin + sizeOfHeadings[0], (float)PageArea.TopMargin + cornerTitleRect.Height + sizeOfHeadings[1]);
			}
			GarmenixCanvas columnTitle = GetColumnTitle(ref rectangleF);
			if (ImageOptions != null && ImageOptions.DrawObjectEventHandler != null)
			{
				ImageOptions.DrawObjectEventHandler.SetPage(pageIndex, TotalPage, sheetIndex);
				ImageOptions.DrawObjectEventHandler.SetOffset((float)PageArea.LeftMargin + cornerTitleRect.Width + sizeOfHeadings[0], (float)PageArea.TopMargin + sizeOfHeadings[1]);
			}
			GarmenixCanvas rowTitle = GetRowTitle(ref rectangleF2);
			GarmenixCanvas garmenixCanvas = null;
			if (Worksheet.InnerPageSetup.PrintHeadings)
			{
				garmenixCanvas = DrawHeadings(PageArea.LeftMargin, PageArea.TopMargin, sizeOfHeadings);
			}
			// An empty title canvas gets no transform, though it is still added to the page below.
			if (cornerTitle.GetChildren().Count > 0)
			{
				cornerTitle.RenderTransform = new System.Drawing.Drawing2D.Matrix();
				if (Worksheet.DisplayRightToLeft)
				{
					// pageWidthBase*72 is used as the page width. The canvas's right edge lands at
					// width - RightMargin - headings[0], since a point at rect.Right maps to
					// -Right - RM + W - h + Right.
					cornerTitle.RenderTransform.Translate(0f - cornerTitleRect.Right - (float)PageArea.RightMargin + (float)pageWidthBase * 72f - sizeOfHeadings[0], 0f - cornerTitleRect.Y + (float)PageArea.TopMargin + sizeOfHeadings[1]);
				}
				else
				{
					// Shifts the rectangle's top-left onto the margins plus headings. Example:
					// rect.X=10, LeftMargin=54 and headings[0]=20 put that point at 10-10+54+20 =
					// 74.
					cornerTitle.RenderTransform.Translate(0f - cornerTitleRect.X + (float)PageArea.LeftMargin + sizeOfHeadings[0], 0f - cornerTitleRect.Y + (float)PageArea.TopMargin + sizeOfHeadings[1]);
				}
			}
			if (columnTitle.GetChildren().Count > 0)
			{
				columnTitle.RenderTransform = new System.Drawing.Drawing2D.Matrix();
				if (Worksheet.DisplayRightToLeft)
				{
					columnTitle.RenderTransform.Translate(0f - rectangleF.Right - (float)PageArea.RightMargin + (float)pageWidthBase * 72f - sizeOfHeadings[0], 0f - rectangleF.Y + (float)PageArea.TopMargin + cornerTitleRect.Height + sizeOfHeadings[1]);
				}
				else
				{
					columnTitle.RenderTransform.Translate(0f - rectangleF.X + (float)PageArea.LeftMargin + sizeOfHeadings[0], 0f - rectangleF.Y + (float)PageArea.TopMargin + cornerTitleRect.Height + sizeOfHeadings[1]);
				}
			}
			if (rowTitle.GetChildren().Count > 0)
			{
				rowTitle.RenderTransform = new System.Drawing.Drawing2D.Matrix();
				if (Worksheet.DisplayRightToLeft)
				{
					rowTitle.RenderTransform.Translate(0f - rectangleF2.Right - (float)PageArea.RightMargin + (float)pageWidthBase * 72f - cornerTitleRect.Width - sizeOfHeadings[0], 0f - rectangleF2.Y + (float)PageArea.TopMargin + sizeOfHeadings[1]);
				}
				else
				{
					rowTitle.RenderTransform.Translate(0f - rectangleF2.X + cornerTitleRect.Width + (float)PageArea.LeftMargin + sizeOfHeadings[0], 0f - rectangleF2.Y + (float)PageArea.TopMargin + sizeOfHeadings[1]);
				}
			}
			// Stays Empty unless gridlines are printed. The outer gridline frame below takes its
			// size from this value.
			RectangleF rectOfInsideGridlines = RectangleF.Empty;
			if (cells.PageSetup.PrintGridlines)
			{
				// Inside gridlines are added before the body canvas in the page's child order.
				GarmenixCanvas gridlineInsideCanvas = GetGridlineInsideCanvas(out rectOfInsideGridlines);
				gridlineInsideCanvas.RenderTransform = new System.Drawing.Drawing2D.Matrix();
				garmenixPage.Add(gridlineInsideCanvas);
				if (Worksheet.DisplayRightToLeft)
				{
					gridlineInsideCanvas.RenderTransform.Translate(0f - rectOfInsideGridlines.Right - (float)PageArea.RightMargin + (float)pageWidthBase * 72f - sizeOfHeadings[0], 0f - rectOfInsideGridlines.Y + (float)PageArea.TopMargin + sizeOfHeadings[1]);
				}
				else
				{
					gridlineInsideCanvas.RenderTransform.Translate(0f - rectOfInsideGridlines.X + (float)PageArea.LeftMargin + sizeOfHeadings[0], 0f - rectOfInsideGridlines.Y + (float)PageArea.TopMargin + sizeOfHeadings[1]);
				}
			}
			// The body clip is registered with the visitor before GetPageCanvas builds the body.
			visitor.ExcelClips[PageContentType.Body] = GetBodyClip();
			if (ImageOptions != null && ImageOptions.DrawObjectEventHandler != null)
			{
				ImageOptions.DrawObjectEventHandler.SetPage(pageIndex, TotalPage, sheetIndex);
				ImageOptions.DrawObjectEventHandler.SetOffset((float)PageArea.LeftMargin + cornerTitleRect.Width + sizeOfHeadings[0], (float)PageArea.TopMargin + cornerTitleRect.Height + sizeOfHeadings[1]);
			}
			// The body sits past both the corner title and the headings. Under right-to-left it is
			// mirrored using BoundClip.Width as its own width.
			GarmenixCanvas pageCanvas = GetPageCanvas();
			pageCanvas.RenderTransform = new System.Drawing.Drawing2D.Matrix();
			garmenixPage.Add(pageCanvas);
			if (Worksheet.DisplayRightToLeft)
			{
				pageCanvas.RenderTransform.Translate(0f - PageArea.BoundClip.Width - (float)PageArea.RightMargin + (float)pageWidthBase * 72f - cornerTitleRect.Width - sizeOfHeadings[0], (float)PageArea.TopMargin + cornerTitleRect.Height + sizeOfHeadings[1]);
			}
			else
			{
				pageCanvas.RenderTransform.Translate((float)PageArea.LeftMargin + cornerTitleRect.Width + sizeOfHeadings[0], (float)PageArea.TopMargin + cornerTitleRect.Height + sizeOfHeadings[1]);
			}
			// Title canvases follow the body in child order, whether or not they received a
			// transform.
			garmenixPage.Add(cornerTitle);
			garmenixPage.Add(columnTitle);
			garmenixPage.Add(rowTitle);
			if (cells.PageSetup.PrintGridlines)
			{
				// Uses the option's gridline color when set, otherwise the sheet's, with alpha
				// forced to 255. Pen width is min(1, FontScale): scale 0.5 gives 0.5, scale 2
				// gives 1.
				Color color = ((!ImageOptions.GridlineColorBeSet) ? Color.FromArgb(255, cells.sheet.GridlineColor) : ImageOptions.GridlineColor);
				AsposePen pen = new AsposePen(color, Math.Min(1f, 1f * sheetLayoutData.FontScale));
				pen.StartCap = LineCap.Round;
				pen.EndCap = LineCap.Round;
				// Outer frame around the inside gridlines. It uses the same translation as the
				// inside gridline canvas so the two line up.
				GarmenixPath garmenixPath = GarmenixPath.CreateRectanglePath(new RectangleF(0f, 0f, rectOfInsideGridlines.Width, rectOfInsideGridlines.Height));
				garmenixPath.Pen = pen;
				GarmenixCanvas garmenixCanvas2 = new GarmenixCanvas();
				garmenixCanvas2.Add(garmenixPath);
				garmenixCanvas2.RenderTransform = new System.Drawing.Drawing2D.Matrix();
				garmenixPage.Add(garmenixCanvas2);
				if (Worksheet.DisplayRightToLeft)
				{
					garmenixCanvas2.RenderTransform.Translate(0f - rectOfInsideGridlines.Right - (float)PageArea.RightMargin + (float)pageWidthBase * 72f - sizeOfHeadings[0], 0f - rectOfInsideGridlines.Y + (float)PageArea.TopMargin + sizeOfHeadings[1]);
				}
				else
				{
					garmenixCanvas2.RenderTransform.Translate(0f - rectOfInsideGridlines.X + (float)PageArea.LeftMargin + sizeOfHeadings[0], 0f - rectOfInsideGridlines.Y + (float)PageArea.TopMargin + sizeOfHeadings[1]);
				}
				if (ImageOptions.ExportDocumentStructure)
				{
					garmenixCanvas2.ElementInfo = new PageElementInfo(PageElementRoleType.Gridline, cells.sheet.Index);
				}
			}
			// Frames the headings plus body. The clip starts 0.5 up and left and is 1 wider than
			// the ceilinged content, so the frame's stroke is not cut at any edge. Width uses the
			// smaller of BoundClip.Width and PageContentWidth.
			if (garmenixCanvas != null)
			{
				float num = Math.Min(1f, 1f * sheetLayoutData.FontScale);
				if (ImageOptions.ExportDocumentStructure)
				{
					garmenixCanvas.ElementInfo = new PageElementInfo(PageElementRoleType.Headings, sheetIndex);
				}
				garmenixCanvas.Clip = new GarmenixPath(new RectangleF(-0.5f, -0.5f, cornerTitleRect.Width + sizeOfHeadings[0] + (float)Math.Ceiling(Math.Min(PageArea.BoundClip.Width, PageArea.PageContentWidth)) + 1f, cornerTitleRect.Height + (float)Math.Ceiling(PageArea.BoundClip.Height + 1f) + sizeOfHeadings[1]));
				GarmenixPath garmenixPath = GarmenixPath.CreateRectanglePath(new RectangleF(0, 0, cornerTitleRect.Width + sizeOfHeadings[0] + (float)Math.Min(PageArea.BoundClip.Width, PageArea.PageContentWidth), cornerTitleRect.Height + PageArea.BoundClip.Height + sizeOfHeadings[1]));
				garmenixPath.Pen = new AsposePen(Color.Black, num);
				garmenixCanvas.Add(garmenixPath);
				garmenixPage.Add(garmenixCanvas);
			}
			// Footer, top watermark and eval mark are added last.
			if (!ImageOptions.OnlyArea)
			{
				garmenixPage.Add(GetHeaderFooter(pageHeader: false));
			}
			AddWatermark(garmenixPage, isUnderContent: false);
			AddEval(garmenixPage, workbook);
			// Once the visitor has consumed the page, references are dropped and hfWriter, picHs
			// and pdfCell are recreated so the next page starts with empty per-page state. The new
			// pdfCell's origin is this page's BoundClip top-left.
			garmenixPage.Accept(visitor);
			garmenixCanvas = null;
			pageCanvas.Clip = null;
			pageCanvas.Parent = null;
			pageCanvas = null;
			garmenixPage = null;
			hfWriter = null;
			picHs = new Hashtable();
			pdfCell = new PdfCell(visualRender, ImageOptions);

			pdfCell.PageOrigin = new PointF(PageArea.BoundClip.X, PageArea.BoundClip.Y);
		}

		/// <summary>
		/// Renders a page that holds only the prepared comment canvas at the margins. Unlike
		/// Accept, the header and footer are always added, whatever OnlyArea says. The visitor used
		/// is the one Accept stored, so Accept must run first.
		/// </summary>
		private void RenderCommentPage()
		{
			GarmenixPage garmenixPage = new GarmenixPage((float)pageSize[0], (float)pageSize[1]);
			AddWatermark(garmenixPage, isUnderContent: true);
			garmenixPage.Add(GetHeaderFooter(pageHeader: true));
			GarmenixCanvas commentCanvas = PageArea.CommentPageCanvas;
			if (ImageOptions.ExportDocumentStructure)
			{
				commentCanvas.ElementInfo = new PageElementInfo(PageElementRoleType.CommentAtSheetEnd, sheetIndex);
			}
			commentCanvas.RenderTransform = new System.Drawing.Drawing2D.Matrix();
			garmenixPage.Add(commentCanvas);
			if (Worksheet.DisplayRightToLeft)
			{
				// Right-to-left places the canvas origin at the right margin line. Unlike body
				// canvases, the canvas is not shifted back by its own width.
				commentCanvas.RenderTransform.Translate(0f - (float)PageArea.RightMargin + (float)pageWidthBase * 72f, (float)PageArea.TopMargin);
			}
			else
			{
				commentCanvas.RenderTransform.Translate((float)PageArea.LeftMargin, (float)PageArea.TopMargin);
			}
			garmenixPage.Add(GetHeaderFooter(pageHeader: false));
			AddWatermark(garmenixPage, isUnderContent: false);
			AddEval(garmenixPage, workbook);
			garmenixPage.Accept(GarmenixDocumentVisitor);
			commentCanvas.Clip = null;
			commentCanvas.Parent = null;
			commentCanvas = null;
			garmenixPage = null;
			hfWriter = null;
			picHs = new Hashtable();
			pdfCell = new PdfCell(visualRender, ImageOptions);
			// pdfCell is recreated with origin (0,0), since no cell area defined this page.
			pdfCell.PageOrigin = new PointF(0f, 0f);
		}

		/// <summary>
		/// Sets the section origin and gives pdfCell a fresh page canvas before laying out the
		/// area, so content from an earlier section is not mixed in.
		/// </summary>
		private void WriteSection(CellAreas cellArea, float x, float y)
		{
			xOffset = x;
			yOffset = y;
			pdfCell.page = new GarmenixCanvas();
			WritePage(cellArea);
		}

		/// <summary>
		/// Inclusive range test. Example: index 5 with titles 3..5 gives true, and index 6 gives
		/// false.
		/// </summary>
		private static bool IsTitleNeedPrint(int index, int titleStart, int titleEnd)
		{
			if (titleStart <= index && titleEnd >= index)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Copies margins and area bounds into pdfCell and starts its four collectors. Rows are
		/// laid top-down, then shapes are drawn unless in draft mode. The collected layers are
		/// flushed in order: backgrounds, borders, text, images.
		/// </summary>
		private void WritePage(CellAreas cellArea)
		{
			int startRow = cellArea.StartRow;
			int endRow = cellArea.EndRow;
			int startColumn = cellArea.StartColumn;
			int endColumn = cellArea.EndColumn;
			int num = startRow;
			pdfCell.pageTopMargin = PageArea.TopMargin;
			pdfCell.pageBottomMargin = PageArea.BottomMargin;
			pdfCell.pageLeftMargin = PageArea.LeftMargin;
			pdfCell.pageRightMargin = PageArea.RightMargin;
			pdfCell.pageStartRow = startRow;
			pdfCell.pageStartColumn = startColumn;
			pdfCell.pageEndRow = endRow;
			pdfCell.pageEndColumn = endColumn;
			pdfCell.cells = Worksheet.Cells;
			pdfCell.StartCollectBackground();
			pdfCell.StartCollectText();
			pdfCell.StartCollectBound();
			pdfCell.StartCollectImage();
			pdfCell.PageContentType = PageContentType.Body;
			pdfCell.yOffset = yOffset;
			pdfCell.xOffset = xOffset;
			pdfCell.scale = scaling;

			RectangleF rectangleF = new RectangleF(0, 0, PageArea.BoundClip.Width, PageArea.BoundClip.Height);
			// Paired with RemoveRenderredLeftElements at the end. Both work on the body within a
			// rectangle at the origin sized to BoundClip.
			AddLeftCellsTextToPageContent(PageContentType.Body, rectangleF);

			// The running Y is summed in double and copied to pdfCell after each row. Example:
			// 15pt rows with vertical scale 0.5 advance it by 7.5 each.
			double num2 = pdfCell.yOffset;
			for (num = startRow; num <= endRow; num++)
			{
				// Fills WriteRow's caches so it does not measure again; WriteRow sets them back to
				// -1 when it finishes.
				rowHeightPointCache = (float)GetRowHeightPoint(num);
				rowHeightPixelCache = GetRowHeightPixel(num);
				float num3 = (float)scaling[1] * rowHeightPointCache;
				_currRowHeight = num3;
				// False means the interrupt monitor fired. The method returns before shapes are
				// drawn or any collected content is flushed.
				if (!WriteRow(num, startRow, startColumn, endRow, endColumn))
				{
					return;
				}
				num2 += (double)num3;

				pdfCell.yOffset = (float)num2;
			}
			if (!Worksheet.InnerPageSetup.PrintDraft)
			{
				DrawShapesToGarmenix(cellArea, false, PageContentType.Body, rectangleF);
			}
			// Borders get their own clip, while background, text and images share the
			// content-except-borders clip.
			pdfCell.DrawBackgroundToPdf(GetClipOfContentExceptBorders(rectangleF));
			pdfCell.DrawBoundToPDF(ImageOptions.IsOptimized, GetClipOfBorders(rectangleF));
			pdfCell.DrawTextToPdf(GetClipOfContentExceptBorders(rectangleF));
			pdfCell.DrawImagesToPDF(GetClipOfContentExceptBorders(rectangleF));
			RemoveRenderredLeftElements(PageContentType.Body, rectangleF);
			pdfCell.PageContentType = PageContentType.None;
		}


		/// <summary>
		/// Adds shapes and sparklines that fall in the cell area, positioning each from the section
		/// origin by summing row heights and column widths. Title drawing always renders shapes
		/// directly. Otherwise a shape already rendered on an earlier page reuses its stored
		/// canvas, and a new one is drawn if it overlaps the area.
		/// </summary>
		private CellAreas DrawShapesToGarmenix(CellAreas cellArea, bool isInTitle, PageContentType pageContentType, RectangleF bound)
		{
			double num = 0.0;
			double num2 = 0.0;
			if (shapesList != null)
			{
				Hashtable hashtable;
				if (isInTitle)
				{
					hashtable = new Hashtable();
				}
				else
				{
					hashtable = GatherLeftShapes(pageContentType);
				}
				foreach (ShapeInfo shapes in shapesList)
				{
					// Comment shapes are skipped unless comments print in place or with threaded
					// comments.
					if (shapes.Shape.MsoDrawingType == MsoDrawingType.Comment && this.Worksheet.InnerPageSetup.PrintComments != PrintCommentsType.PrintInPlace && this.Worksheet.InnerPageSetup.PrintComments != PrintCommentsType.PrintWithThreadedComments)
					{
						continue;
					}
					if (GarmenixDocumentVisitor is PdfRenderer)
					{
						shapes.Shape.IsCallByPdf = true;
					}
					if (!PdfHelper.IsShapeNeedToShow(shapes, cellArea, sheetIndex))
					{
						continue;
					}
					// boundLine is cleared before the printable check, so a non-printable shape
					// also clears it.
					pdfCell.boundLine = null;
					if (!shapes.Shape.IsPrintable)
					{
						continue;
					}
					num = xOffset;
					num2 = yOffset;
					// Adds scaled heights of rows from the area start up to the row before the
					// shape's top row. Example: area from row 10, shape at row 12, 15pt rows,
					// scale 1 adds 30. A shape starting above the area is pulled up by its rows
					// before the area.
					num2 += GetRowHeightPoint(cellArea.StartRow, shapes.TopRow - 1) * scaling[1];
					if (shapes.TopRow < cellArea.StartRow)
					{
						num2 -= GetRowHeightPoint(shapes.TopRow, cellArea.StartRow - 1) * scaling[1];
					}
					pdfCell.yOffset = (float)num2;
					num += GetColumnWidthPoint(cellArea.StartColumn, shapes.LeftColumn - 1) * scaling[0];
					if (shapes.LeftColumn < cellArea.StartColumn)
					{
						num -= GetColumnWidthPoint(shapes.LeftColumn, cellArea.StartColumn - 1) * scaling[0];
					}
					pdfCell.xOffset = (float)num;
					if (isInTitle)
					{
						WriteShape(shapes, isInTitle);
					}
					else if (shapes.Rendered)
					{
						// Reuses the canvas gathered for this shape, keyed by shape index, inside
						// a clipped wrapper. It is shifted by the difference between that canvas's
						// page origin and this page's BoundClip origin.
						GarmenixCanvas garmenixCanvas = (GarmenixCanvas)hashtable[shapes.Index];
						if (garmenixCanvas != null)
						{
							GarmenixCanvas garmenixCanvas2 = new GarmenixCanvas();
							garmenixCanvas2.Clip = GetClipOfContentExceptBorders(bound);
							GarmenixCanvas garmenixCanvas3 = new GarmenixCanvas();
							garmenixCanvas3.RenderTransform = new System.Drawing.Drawing2D.Matrix(1f, 0f, 0f, 1f, garmenixCanvas.ExcelClip.PageOrigin.X - PageArea.BoundClip.X, garmenixCanvas.ExcelClip.PageOrigin.Y - PageArea.BoundClip.Y);
							garmenixCanvas3.Add(garmenixCanvas);
							garmenixCanvas2.Add(garmenixCanvas3);
							pdfCell.imageCanvas.Add(garmenixCanvas2);
						}
					}
					else
					{
						// Both rectangles are in cell units (column, row, column count, row
						// count); only overlapping shapes are drawn.
						Rectangle rectangle = new Rectangle(shapes.LeftColumn, shapes.TopRow, shapes.RightColumn - shapes.LeftColumn + 1, shapes.BottomRow - shapes.TopRow + 1);
						Rectangle rectangle2 = new Rectangle(cellArea.StartColumn, cellArea.StartRow, cellArea.EndColumn - cellArea.StartColumn + 1, cellArea.EndRow - cellArea.StartRow + 1);
						if (rectangle2.IntersectsWith(rectangle))
						{
							WriteShape(shapes, isInTitle);
							// The shape is marked Rendered except when rendering to the Java
							// printer, so later pages take the reuse branch above.
							if (!visualRender.isRenderToJavaPrinter)
							{
								shapes.Rendered = true;
							}
						}
						// The Docx and PPTX pages receive the shape whether or not it overlaps the
						// area.
						if (_docxPage != null)
						{
							_docxPage.AddDocxImage(shapes, pdfCell);
						}
						if (_PPTXPage != null)
						{
							_PPTXPage.AddPPTXImage(shapes, pdfCell);
						}
					}
				}
			}
			// Only sparklines whose collection belongs to this sheet and whose cell lies in the
			// area are placed.
			if (Worksheet.HasSparklineGroup)
			{
				foreach (SparklineGroup sparklineGroup in Worksheet.m_SparklineGroups)
				{
					SparklineCollection sparklines = sparklineGroup.Sparklines;
					if (sparklines.Sheet.Index != Worksheet.Index)
					{
						continue;
					}
					foreach (Sparkline item in sparklines)
					{
						if (item.Row < cellArea.StartRow || item.Row > cellArea.EndRow || item.Column < cellArea.StartColumn || item.Column > cellArea.EndColumn)
						{
							continue;
						}
						num = xOffset;
						num2 = yOffset;
						num2 += GetRowHeightPoint(cellArea.StartRow, item.Row - 1) * scaling[1];
						num += GetColumnWidthPoint(cellArea.StartColumn, item.Column - 1) * scaling[0];
						if (item.IsVisible)
						{
							GarmenixCanvas garmenixCanvas4 = new GarmenixCanvas();
							GarmenixCanvas sparklineCanvas = item.ToCanvas();
							garmenixCanvas4.Add(sparklineCanvas);
							garmenixCanvas4.RenderTransform = new System.Drawing.Drawing2D.Matrix();
							// Matrix.Translate and Scale prepend by default, so the sparkline is
							// scaled first and then moved to its cell offset.
							garmenixCanvas4.RenderTransform.Translate((float)num, (float)num2);
							garmenixCanvas4.RenderTransform.Scale((float)scaling[0], (float)scaling[1]);
							pdfCell.AddSparklineCanvas(garmenixCanvas4);
						}
					}
				}
			}
			return cellArea;
		}

		private bool WriteRow(int rowIdx, int startRow, int startColumn, int endRow, int endColumn)
		{
			return WriteRow(rowIdx, startRow, startColumn, endRow, endColumn, CellPart.Whole);
		}

		/// <summary>
		/// Lays out every cell of one row: it computes each cell's X, width and right-to-left
		/// mirroring in pdfCell, then writes the cell. It returns false only when interrupted,
		/// leaving nothing written for the row.
		/// </summary>
		private bool WriteRow(int rowIdx, int startRow, int startColumn, int endRow, int endColumn, CellPart cellPart)
		{
			if (workbook.m_InterruptMonitor.CheckInterrupt(100))
			{
				return false;
			}
			DocxRow docxRow = null;
			if (_docxPage != null)
			{
				docxRow = new DocxRow(rowIdx, _currRowHeight);
				_docxPage.DocxRows.Add(docxRow);
			}
			PPTXRow pPTXRow = null;
			if (_PPTXPage != null)
			{
				pPTXRow = new PPTXRow(rowIdx, _currRowHeight);
				_PPTXPage.AddPPTXRow(pPTXRow);
			}
			// -1 marks an empty cache when the caller did not fill it beforehand.
			if (rowHeightPointCache == -1f)
			{
				rowHeightPointCache = (float)GetRowHeightPoint(rowIdx);
			}
			if (rowHeightPixelCache == -1)
			{
				rowHeightPixelCache = GetRowHeightPixel(rowIdx);
			}
			ArrayList arrayList = GatherCellInfos(rowIdx, startRow, startColumn, endRow, endColumn);
			foreach (CellInfo item in arrayList)
			{
				float num = xOffset;
				float num2 = 0f;
				// A negative start column is clamped to 0. X is the section origin plus scaled
				// widths of the columns from startColumn to the one before the cell.
				int num3 = item.StartColumnIndex;
				if (num3 < 0)
				{
					num3 = 0;
				}
				num2 += (float)GetColumnWidthPoint(startColumn, num3 - 1) * (float)scaling[0];
				// The end column is capped at WORKBOOK_COLUMN_COUNT_MAX. The pixel width is
				// multiplied by the same horizontal point scale as the point width.
				int num4 = Math.Min(item.EndColumnIndex, WORKBOOK_COLUMN_COUNT_MAX);
				pdfCell.cellWidth = (float)GetColumnWidthPoint(num3, num4) * (float)scaling[0];
				pdfCell.cellWidthPixel = GetColumnWidthPixel(num3, num4) * (float)scaling[0];
				num += num2;
				if (Worksheet.DisplayRightToLeft)
				{
					if ((pdfCell.PageContentType & PageContentType.ColumnTitle) == PageContentType.ColumnTitle || (pdfCell.PageContentType & PageContentType.CornerTitle) == PageContentType.CornerTitle)
					{
						// Column and corner title cells mirror within cornerTitleRect instead of
						// the body width.
						pdfCell.xOffset = cornerTitleRect.Right - (num - cornerTitleRect.Left) - pdfCell.cellWidth + 1;
					}
					else
					{
						// Mirrors within the body width: x' = W - x - width + 1. Example: W=500,
						// x=100, width=50 gives 351.
						pdfCell.xOffset = PageArea.BoundClip.Width - num - pdfCell.cellWidth + 1;
					}
				}
				else
				{
					pdfCell.xOffset = num;
				}
				// Docx and PPTX cells are added only after WriteCell has filled pdfCell for a
				// shown cell.
				if (IsCellNeedToShow(item))
				{
					WriteCell(item, cellPart);
					if (docxRow != null)
					{
						docxRow.AddDocxCell(pdfCell, _docxPage);
					}
					if (pPTXRow != null)
					{
						pPTXRow.AddPPTXCell(cells, pdfCell);
					}
				}
			}
			arrayList = null;
			// Reset so the next call measures again unless its caller refills the caches.
			rowHeightPointCache = -1f;
			rowHeightPixelCache = -1;
			return true;
		}

		/// <summary>
		/// A cell is skipped when it is null, when it is a merged cell already written, or when its
		/// columns total zero pixels (all hidden).
		/// </summary>
		private bool IsCellNeedToShow(CellInfo cellInfo)
		{
			if (cellInfo == null)
			{
				return false;
			}
			if (cellInfo.IsMergedAndWrited)
			{
				return false;
			}
			double columnWidthPixel = GetColumnWidthPixel(cellInfo.StartColumnIndex, cellInfo.EndColumnIndex);
			if (columnWidthPixel > 0.0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gives every run a font and replaces any font that cannot show its run's text with a copy
		/// renamed to a substitute. The first run with no substitute stops the loop and rebuilds
		/// all runs. The substitute lookup is based on the default style's font name.
		/// </summary>
		public static void CheckFontForTextInFormatRun(ArrayList dataFormatRuns, Workbook workbook)
		{
			bool flag = false;
			Font internalFont = workbook.DefaultStyle.GetInternalFont();
			TextHandler textHandler = new CellsTextHandler(internalFont.Name, null);
			foreach (DataFormatRun dataFormatRun in dataFormatRuns)
			{
				if (dataFormatRun.Font == null)
				{
					dataFormatRun.Font = new Font(workbook.Worksheets, null, false);
				}
				if (!FontConfigsHelper.GetFontCache().IsFontCanShowText(dataFormatRun.Font.Name, dataFormatRun.Font.GetFontStyle(), dataFormatRun.Text))
				{
					// The font is copied so that only this run's font changes name.
					Font font = new Font(workbook.Worksheets, null, false);
					font.Copy(dataFormatRun.Font, null);
					string substituteFontName = textHandler.GetSubstituteFontName(dataFormatRun.Font.Name, dataFormatRun.Font.GetFontStyle(), isVertFontSubstitution: false, dataFormatRun.Text);
					if (substituteFontName != null)
					{
						font.SetInternalName(substituteFontName, true, FontSchemeType.None);
						dataFormatRun.Font = font;
						continue;
					}
					flag = true;
					break;
				}
			}
			if (flag)
			{
				PdfHelper.ReconstructDataFormatRuns(dataFormatRuns, workbook, isVertText: false, textHandler);
			}
		}
		/// <summary>
		/// Does nothing unless font compatibility checking is on. Each failing run raises a
		/// warning. Character-level substitution rebuilds the runs at once; otherwise the run tries
		/// Arial for right-to-left text, then a substitute name, then for right-to-left text a font
		/// found by style and text. It rebuilds when all of these fail.
		/// </summary>
		private void CheckFontForTextInFormatRun(CellInfo cellInfo)
		{
			bool flag = false;
			bool isVertFontSubstitution = false;
			Font internalFont = workbook.DefaultStyle.GetInternalFont();
			if (!ImageOptions.CheckFontCompatibility)
			{
				return;
			}
			foreach (DataFormatRun dataFormatRun in cellInfo.DataFormatRuns)
			{
				if (dataFormatRun.Font == null)
				{
					dataFormatRun.Font = new Font(workbook.Worksheets, null, false);
				}
				if (PdfHelper.IsFontCanShowText(dataFormatRun, isVertFontSubstitution))
				{
					continue;
				}
				if (ImageOptions.WarningCallback != null)
				{
					string warningDescription = GetWarningDescription(cellInfo, dataFormatRun.Font);
					ImageOptions.WarningCallback.Warning(new WarningInfo(ExceptionType.FontSubstitution, warningDescription));
				}
				if (ImageOptions.IsFontSubstitutionCharGranularity)
				{
					flag = true;
					break;
				}
				// If Arial can show the text, every run's font is renamed to Arial and the whole
				// check restarts. The restart ends because Arial runs never re-enter this branch.
				if (cellInfo.IsRTL && !dataFormatRun.Font.Name.Equals("Arial"))
				{
					FontConfigs fontCache = FontConfigsHelper.GetFontCache();
					FontStyle fontStyle = dataFormatRun.Font.GetFontStyle();
					string text = dataFormatRun.Text;
					if (fontCache.IsFontCanShowText("Arial", fontStyle, text, isVertFontSubstitution))
					{
						foreach (DataFormatRun dataFormatRun2 in cellInfo.DataFormatRuns)
						{
							dataFormatRun2.Font.Name = "Arial";
						}
						CheckFontForTextInFormatRun(cellInfo);
						return;
					}
				}
				Font font = new Font(workbook.Worksheets, null, false);
				font.Copy(dataFormatRun.Font, null);
				string substituteFontName = GarmenixDocumentVisitor.TextHandler.GetSubstituteFontName(dataFormatRun.Font.Name, dataFormatRun.Font.GetFontStyle(), isVertFontSubstitution, dataFormatRun.Text);
				if (substituteFontName != null)
				{
					font.SetInternalName(substituteFontName, true, FontSchemeType.None);
					dataFormatRun.Font = font;
					continue;
				}
				if (cellInfo.IsRTL)
				{
					// Last fallback for right-to-left text: any installed font matching the style
					// that can show the text.
					TTFont tTFont = FontConfigsHelper.GetFontCache().FindFont(dataFormatRun.Font.GetFontStyle(), dataFormatRun.Text);
					if (tTFont != null)
					{
						font.SetInternalName(tTFont.FamilyName, true, FontSchemeType.None);
						dataFormatRun.Font = font;
						continue;
					}
				}
				flag = true;
				break;
			}
			if (flag)
			{
				// Rebuilds the runs with the visitor's text handler.
				PdfHelper.ReconstructDataFormatRuns(cellInfo.DataFormatRuns, workbook, isVertFontSubstitution, GarmenixDocumentVisitor.TextHandler);
			}
		}

	}
}
