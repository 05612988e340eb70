/*
 * Builds one rendered page of a worksheet as a composite node of canvases. The main constructor
 * copies the page's geometry, borders, merge areas and shapes from the PageArea and from the
 * per-sheet SheetLayoutData held by the VisualRender; CreateBlankPage makes a page that has only a
 * size. Helper methods add an evaluation notice and a watermark, and draw the row and column
 * headings from the collected output rows and columns. The watermark node is built once, cached in
 * visualRender.Watermarks and then reused on each page. Content left over from earlier pages is
 * read from GarmenixDocumentVisitor's ExcelClips and RenderingLeft tables, so that visitor must be
 * assigned before those helpers run.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using Aspose.Cells.Collections;
using Aspose.Cells.OpenXML;
using Aspose.Cells.PdfFD;
using Aspose.Cells.Rendering;
using SdFont = System.Drawing.Font;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Internal.Rendering.TrueType;
using Aspose.Cells.Slides.Pptx;
using Aspose.Cells.Words.Docx;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Format;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.Rendering
{
    internal partial class GarmenixExcelPage : GarmenixCompositeNode
    {
        internal const int WORKBOOK_COLUMN_COUNT_MAX = 16383;
        internal const int COLUMN_WIDTH_EXPAND_SIZE = 8;
        [CXXRawPointerMember]
        internal Worksheet Worksheet;
        [CXXRawPointerMember]
        internal Workbook workbook;
        [CXXRawPointerMember]
        internal Aspose.Cells.PdfFD.PageArea PageArea;
        internal int CurrentPageNo;
        internal int TotalPage;
        /// <summary>
        /// Holds the layer canvases for this page; its PageOrigin is set in the constructor, and
        /// carried-over text is appended to its TextLayer.
        /// </summary>
        private PdfCell pdfCell;
        private float yOffset;
        private float xOffset;
        internal double pageWidthBase;
        internal double pageHeightBase;
        internal double contentWidth;
        internal double contentHeight;
        [CXXRawPointerMember]
        private Style defaultStyle;
        /// <summary>
        /// Scale factors read from the sheet layout data: index 0 scales column widths and index 1
        /// scales row heights in DrawHeadings.
        /// </summary>
        private double[] scaling;
        private HeaderFooterWriter hfWriter;
        private ArrayList mergeAreas;
        internal int printTitleRowsEnd;
        internal int printTitleColumnEnd;
        [CXXRawPointerMember]
        private WorksheetCollection sheets;
        private Hashtable picHs;
        private float dpiX;
        [CXXRawPointerMember]
        private Cells cells;
        internal Hashtable hyperlinkedCells;
        internal Hashtable localHyperLink;
        internal Hashtable mLocalHyperLinkDest;
        internal Hashtable mLocalHyperLinkConnect;
        internal Hashtable mOutlineCell_Dest;
        private int sheetIndex;
        /// <summary>
        /// The row and column border indices below are copied from the PageArea when the page is
        /// constructed.
        /// </summary>
        internal int rowBorderStart;
        internal int rowBorderEnd;
        internal int columnBorderMin;
        internal int columnBorderMax;
        private int rowBorderMin;
        private int rowBorderMax;
        private ArrayList printAreas;
        [CXXRawPointerMember]
        internal Aspose.Cells.Converter.CellAreas CellAreas;
        private FormatOptions fo;
        [CXXRawPointerMember]
        private CellsDigitCalculatorCachedStyle digitsCalculator;
        [CXXRawPointerMember]
        private VisualRender visualRender;
        private CellDisplayStyleParams mDsp;
        private SheetLayoutData sheetLayoutData;
        private RectangleF cornerTitleRect;
        private IntArrayList mOutputRows;
        /// <summary>
        /// Row and column indices that DrawHeadings labels; it sorts both lists in place first, so
        /// indices may be added in any order.
        /// </summary>
        private IntArrayList mOutputColumns;
        /// <summary>
        /// Style parts checked against adjacent cells; it is None when performance is preferred, a
        /// blank page uses only the four border flags, and a sheet page uses every flag except
        /// FormatConditions.
        /// </summary>
        private StyleModifyFlag mAdjacentFlags;
        [CXXRawPointerMember]
        internal GarmenixDocumentVisitor GarmenixDocumentVisitor = null;
        /// <summary>
        /// Defaults to int.MaxValue, which is also what the shorter constructor passes when no
        /// index is given.
        /// </summary>
        private int pageIndex = int.MaxValue;

        /// <summary>
        /// Creates a page with no worksheet bound; only its size, options, adjacency flags and
        /// renderer are set. For example, a base of 8.5 by 11 gives a pageSize of 612 by 792.
        /// </summary>
        internal static GarmenixExcelPage CreateBlankPage(double pageWidthBase, double pageHeightBase, ImageOrPrintOptions imgOpt, VisualRender visualRender)
        {
            GarmenixExcelPage page = new GarmenixExcelPage();
            page.IsBlankPage = true;
            page.pageWidthBase = pageWidthBase;
            page.pageHeightBase = pageHeightBase;
            // Multiplies by 72 points per inch, so pageSize holds the page width then height in
            // points.
            page.pageSize[0] = pageWidthBase * 72d;
            page.pageSize[1] = pageHeightBase * 72d;
            page.ImageOptions = imgOpt;
            page.mAdjacentFlags = imgOpt.mPerformancePreferred ? StyleModifyFlag.None : (StyleModifyFlag.LeftBorder | StyleModifyFlag.RightBorder | StyleModifyFlag.TopBorder | StyleModifyFlag.BottomBorder);
            page.visualRender = visualRender;
            return page;
        }

        [CXXRawPointerMember]
        internal DocxPage _docxPage = null;

        private float _currRowHeight = 0f;

        [CXXRawPointerMember]
        internal PPTXPage _PPTXPage = null;
        internal int printTitleRowsFirst = -1;
        internal int printTitleColumnFirst = -1;

        private ArrayList shapesList = new ArrayList();
        /// <summary>
        /// Two entries: the page width at index 0 and the height at index 1, both derived from the
        /// base size times 72.
        /// </summary>
        internal double[] pageSize = new double[2];
        [CXXRawPointerMember]
        internal ImageOrPrintOptions ImageOptions = null;
        private float rowHeightPointCache = -1f;
        private int rowHeightPixelCache = -1;
        internal bool IsBlankPage = false;

        /// <summary>
        /// Used by CreateBlankPage, which fills in only the fields a blank page needs.
        /// </summary>
        private GarmenixExcelPage()
        {
        }

        /// <summary>
        /// Delegates to the full constructor with pageIndex set to int.MaxValue.
        /// </summary>
        internal GarmenixExcelPage(Worksheet ws, Aspose.Cells.PdfFD.PageArea pageArea, int currentPageNo, int totalPage, ArrayList pageAreaList, ImageOrPrintOptions iop, VisualRender vs, FormatOptions fo) : this(ws, pageArea, currentPageNo, totalPage, pageAreaList, iop, vs, int.MaxValue, fo)
        {
        }

        /// <summary>
        /// Binds the page to a worksheet and one PageArea. vs.SheetLayoutDatas must hold an entry
        /// at the sheet's index, and fo.DigitsCalculator must be a CellsDigitCalculatorCachedStyle,
        /// or the cast throws.
        /// </summary>
        internal GarmenixExcelPage(Worksheet ws, Aspose.Cells.PdfFD.PageArea pageArea, int currentPageNo, int totalPage, ArrayList pageAreaList, ImageOrPrintOptions iop, VisualRender vs, int pageIndex, FormatOptions fo)
        {
            this.mDsp = new CellDisplayStyleParams(ws.Cells);
            this.pageIndex = pageIndex;
            this.Worksheet = ws;
            this.sheetIndex = ws.Index;
            // A missing entry casts to null, and the read of Scaling below would then throw.
            this.sheetLayoutData = (SheetLayoutData)vs.SheetLayoutDatas[this.sheetIndex];
            this.PageArea = pageArea;
            this.CellAreas = this.PageArea.Area;
            this.CurrentPageNo = currentPageNo;
            this.TotalPage = totalPage;
            this.workbook = ws.InnerWorkbook;
            this.sheets = this.workbook.Worksheets;
            this.cells = this.Worksheet.Cells;
            this.fo = fo;
            this.digitsCalculator = (CellsDigitCalculatorCachedStyle)fo.DigitsCalculator;

            this.scaling = this.sheetLayoutData.Scaling;
            this.dpiX = UnitHelper.DPI;
            this.defaultStyle = this.workbook.Worksheets.DefaultStyle;
            this.picHs = new Hashtable();

            this.rowBorderMin = PageArea.RowBorderMin;
            this.rowBorderMax = PageArea.RowBorderMax;
            this.columnBorderMin = PageArea.ColumnBorderMin;
            this.columnBorderMax = PageArea.ColumnBorderMax;
            this.pdfCell = new PdfCell(vs, iop);

            // Without a comment canvas, the origin is moved to the top-left of the page's
            // BoundClip; comment pages draw from (0,0).
            if (pageArea.CommentPageCanvas == null)
            {
                pdfCell.PageOrigin = new PointF(pageArea.BoundClip.X, pageArea.BoundClip.Y);
            }
            else
            {
                pdfCell.PageOrigin = new PointF(0, 0);
            }
            this.visualRender = vs;
            // 范围列表
            this.printAreas = pageAreaList;
            // Replaces the empty list created by the field initializer with the shapes of the
            // sheet layout.
            this.shapesList = this.sheetLayoutData.ShapesList;

            this.ImageOptions = iop;
            // Sheet pages compare every style part except conditional formats with adjacent cells,
            // unless performance is preferred.
            this.mAdjacentFlags = this.ImageOptions.mPerformancePreferred ? StyleModifyFlag.None : StyleModifyFlag.All & ~StyleModifyFlag.FormatConditions;
            this.pageWidthBase = this.PageArea.PageWidthBase;
            this.pageHeightBase = this.PageArea.PageHeightBase;
            this.pageSize[0] = this.pageWidthBase * 72d;
            this.pageSize[1] = this.pageHeightBase * 72d;
            this.contentWidth = pageArea.PageContentWidth;
            this.contentHeight = pageArea.PageContentHeight;
            this.mergeAreas = this.PageArea.MergeAreas;
            // New lists for each page, so headings list only the rows and columns added for this
            // page.
            this.mOutputRows = new IntArrayList();
            this.mOutputColumns = new IntArrayList();
        }

        internal int PageIndex
        {
            get
            {
                return this.pageIndex;
            }
        }

        /// <summary>
        /// Adds a red 10-point Arial notice at (10,10) when the workbook cache returns watermark
        /// text; a null text adds nothing.
        /// </summary>
        private void AddEval(GarmenixPage page, Workbook workbook)
        {
            // PDF output asks the cache with the Pdf format type, and every other save format uses
            // the Png form.
            string text = ImageOptions.mSaveFormat == SaveFormat.Pdf ? workbook.AccessCache.GetWatermark(1, FileFormatType.Pdf) : workbook.AccessCache.GetWatermark(2, FileFormatType.Png);
            if (text == null)
            {
                return;
            }
            GarmenixCanvas evalCanvas = new GarmenixCanvas();
            // With structure export on, the notice is tagged as a header/footer element of this
            // sheet.
            if (this.ImageOptions.ExportDocumentStructure)
            {
                evalCanvas.ElementInfo = new Aspose.Cells.Internal.Rendering.PageElementInfo(PageElementRoleType.HeaderFooter, this.sheetIndex);
            }
            GarmenixGlyphs hintGlyphs = new GarmenixGlyphs(
                    GlyphsFont.FetchFont("Arial", 10, System.Drawing.FontStyle.Regular),
                    System.Drawing.Color.Red,
                    new PointF(10, 10),
                    text);
            evalCanvas.Add(hintGlyphs);
            page.Add(evalCanvas);
        }

        /// <summary>
        /// Aspose.Cells新建Watermark方式的拓展
        /// </summary>
        private void AddWatermark(GarmenixPage page, bool isBackground)
        {
            var tmpWatermark = ImageOptions.Watermark;
            // Each call handles one layer: for example, isBackground true with a foreground
            // watermark gives true XOR false, so the method returns.
            if (tmpWatermark == null || (isBackground ^ tmpWatermark.IsBackground))
                return;

            const int watermarkId = 1;
            // The node is shared across all pages under id 1; only the first call builds it and
            // measures its box.
            GarmenixWatermark garmenixWatermark = (GarmenixWatermark)this.visualRender.Watermarks[watermarkId];
            float width, height;
            //First time rendering.
            if (garmenixWatermark == null)
            {
                //According to the watermark property Text and Image, initialzing the watermark's Node.
                garmenixWatermark = new GarmenixWatermark(watermarkId);
                var garmenixCanvas = new GarmenixCanvas();
                var contentCanvas = new GarmenixCanvas();
                // contentCanvas receives any rotation, while the outer canvas becomes the node
                // that each page places.
                garmenixCanvas.Add(contentCanvas);
                garmenixWatermark.Node = garmenixCanvas;
                if (tmpWatermark.Image == null)//The watermark is consisted of texts.
                {
                    // The text box is the measured size of the laid-out paragraph.
                    var watermarkTextParagraph = this.PrepareWatermarkTextparagraph(tmpWatermark);
                    width = watermarkTextParagraph.ContentWidthPt;
                    height = watermarkTextParagraph.ContentHeightPt;
                    var textCanvas = new GarmenixCanvas();
                    watermarkTextParagraph.Draw(textCanvas);
                    //Aspose.Cells draw text from bottom to up. We have to translate it downward
                    //to let it inside the clipRect. And translating downward equals to translating upward for canvas.
                    textCanvas.RenderTransform = new Matrix(1, 0, 0, 1, 0, height);
                    // The glyphs are stored on the watermark with its font, color and text; only
                    // the paragraph canvas is added to contentCanvas.
                    var font = new GlyphsFont(tmpWatermark.Font.Name, tmpWatermark.Font.Size, tmpWatermark.Font.Style);
                    GarmenixGlyphs glyphs = new GarmenixGlyphs(font, tmpWatermark.Font.Color, new PointF(0, 0), tmpWatermark.Text);
                    garmenixWatermark.Glyphs = glyphs;
                    contentCanvas.Add(textCanvas);
                }
                else//The watermark is consisted of image.
                {
                    // Image watermarks keep their size in points at their drawn size.
                    var imageBound = Aspose.Cells.Drawing.ImageHelper.GetImageSize(tmpWatermark.Image);
                    width = (float)imageBound.WidthPoints;
                    height = (float)imageBound.HeightPoints;
                    var garmenixImage = new GarmenixImage(new PointF(0, 0), new SizeF(width, height), tmpWatermark.Image);
                    garmenixWatermark.Image = garmenixImage;
                    contentCanvas.Add(garmenixImage);
                }

                //Initialzing the rotation angle.
                //According to the half-plane the angle lies in,
                //transform the x-dim and y-dim of the watermark box.
                if (tmpWatermark.Rotation != 0)
                {
                    // The normalized angle is turned into radians for the trigonometry below.
                    var rotation = tmpWatermark.NormalizedRotation;
                    var arc = rotation * (float)Math.PI / 180f;
                    //Rotate the intended watermark's canvas around its left-down corner.
                    var width1 = width * (float)Math.Abs(Math.Cos(arc)) + height * (float)Math.Abs(Math.Sin(arc));
                    var height1 = width * (float)Math.Abs(Math.Sin(arc)) + height * (float)Math.Abs(Math.Cos(arc));
                    Matrix rotateMatrix = new Matrix();
                    // The translation is chosen per quadrant so that the rotated content lands
                    // inside the box from (0,0) to (width1,height1).
                    if (rotation > 0)
                    {
                        //Angle in (0,90].
                        if (rotation <= 90)
                        {
                            // At 90 degrees, Rotate(-90) maps (width,0) to (0,-width), and this
                            // translation by width·sin lifts it back to (0,0).
                            rotateMatrix.Translate(0, width * (float)Math.Sin(arc));
                        }
                        else//Angle in (90,180].
                        {
                            // At 180 degrees the rotation maps (width,height) to (-width,-height),
                            // and the translation of (width,height) brings it to the origin.
                            rotateMatrix.Translate(-width * (float)Math.Cos(arc), height1);
                        }
                    }
                    else
                    {
                        //Angle in (-90,0].
                        if (rotation >= -90)
                        {
                            rotateMatrix.Translate(-height * (float)Math.Sin(arc), 0);
                        }
                        else//Angle in (-180,-90).
                        {
                            rotateMatrix.Translate(width1, -height * (float)Math.Cos(arc));
                        }
                    }
                    // Matrix.Rotate prepends by default, so points are rotated first and then
                    // translated.
                    rotateMatrix.Rotate(-rotation);
                    contentCanvas.RenderTransform = rotateMatrix;
                    //Change the watermark box.
                    width = width1;
                    height = height1;
                }
                var garmenixBound = new RectangleF(0, 0, width, height);
                garmenixWatermark.Bound = garmenixBound;
                garmenixWatermark.Opacity = tmpWatermark.Opacity;
                // The cached bound includes the rotation, so later pages skip the layout and the
                // trigonometry.
                this.visualRender.Watermarks[watermarkId] = garmenixWatermark;
            }
            else
            {
                // Later pages take the box size from the cached bound.
                width = garmenixWatermark.Bound.Width;
                height = garmenixWatermark.Bound.Height;
            }

            var scaleFactor = (float)1.0;
            //Initialzing the watermark's scale factor.
            if (tmpWatermark.ScaleToPagePercent > 0)
            {
                // The box is fitted to the given percent of the page in both directions, and the
                // smaller factor keeps its aspect. For example, on a 600 by 800 page at 50% a 200
                // by 100 box gives factors 1.5 and 4, so the scale is 1.5 and the box becomes 300
                // by 150.
                var factorX = (float)page.Width * tmpWatermark.ScaleToPagePercent / 100.0f / width;
                var factorY = (float)page.Height * tmpWatermark.ScaleToPagePercent / 100.0f / height;
                scaleFactor = (float)Math.Min(factorX, factorY);
                var width2 = width * scaleFactor;
                var height2 = height * scaleFactor;
                width = width2;
                height = height2;
            }
            float offsetX;
            // Center adds OffsetX to the centered position, Right measures OffsetX inward from the
            // right edge, and any other value measures from the left. For example, a width of 300
            // on a 600 page, centered with OffsetX 10, gives 160.
            switch (tmpWatermark.HAlignment)
            {
                case TextAlignmentType.Center:
                    offsetX = tmpWatermark.OffsetX + (page.Width - width) / 2f;
                    break;
                case TextAlignmentType.Right:
                    offsetX = page.Width - width - tmpWatermark.OffsetX;
                    break;
                default:
                    offsetX = tmpWatermark.OffsetX;
                    break;
            }
            float offsetY;
            // Vertical placement follows the same rule, with Bottom measuring OffsetY upward from
            // the bottom edge.
            switch (tmpWatermark.VAlignment)
            {
                case TextAlignmentType.Center:
                    offsetY = tmpWatermark.OffsetY + (page.Height - height) / 2f;
                    break;
                case TextAlignmentType.Bottom:
                    offsetY = page.Height - height - tmpWatermark.OffsetY;
                    break;
                default:
                    offsetY = tmpWatermark.OffsetY;
                    break;
            }
            var garmenixCurrWatermarkCanvas = new GarmenixCanvas();
            garmenixCurrWatermarkCanvas.ElementInfo = new Aspose.Cells.Internal.Rendering.PageElementInfo(PageElementRoleType.Watermark, this.sheetIndex);
            garmenixCurrWatermarkCanvas.Add(garmenixWatermark);
            // The matrix maps a local point (x,y) to (s·x + offsetX, s·y + offsetY), so the scaled
            // box's top-left corner lands at the computed offset.
            garmenixCurrWatermarkCanvas.RenderTransform = new Matrix(
                scaleFactor, 0,
                0, scaleFactor,
                offsetX, offsetY);

            page.Add(garmenixCurrWatermarkCanvas);
        }

        /// <summary>
        /// 准备好即将渲染在背景Canvas上水印对象
        /// </summary>
        private CellTextParagraph PrepareWatermarkTextparagraph(RenderingWatermark watermark)
        {
            var formatRuns = new ArrayList();
            var formatRun = new DataFormatRun();
            formatRuns.Add(formatRun);
            // 替换掉WPS的换行符
            var watermarkTxt = watermark.Text.Replace("\r\n", "\n").Replace("\r", "\n");
            formatRun.Text = RenderingHelper.ConvertText(watermarkTxt);

            var rf = watermark.Font;
            // The run font is built from the watermark font's name and size, and its color is
            // copied through ARGB.
            var sf = new Aspose.Cells.Font(null, null, true);
            sf.SetInternalName(rf.Name, true,FontSchemeType.None);
            sf.SetOriginSize(rf.Size);
            sf.Color = System.Drawing.Color.FromArgb(rf.Color.ToArgb());
            // Bold and italic are only switched on here; otherwise the new font's defaults remain.
            if (rf.Bold)
                sf.IsBold = true;
            if (rf.Italic)
                sf.IsItalic = true;
            formatRun.Font = sf;
            //There is no circle symbol '\n'.
            bool existedCircleSymbol = false;
            CellTextParagraph.SeperateFormatRunsBySpace(formatRuns, existedCircleSymbol);
            //Initialze CellInfo.
            var cellInfo = new CellInfo();
            // The paragraph is laid out as a wrapped, left- and top-aligned, left-to-right cell
            // using a fresh workbook style.
            cellInfo.CellStyle = this.workbook.CreateStyle();
            cellInfo.CellStyle.IsTextWrapped = true;
            cellInfo.HAlignment = TextAlignmentType.Left;
            cellInfo.VAlignment = TextAlignmentType.Top;
            cellInfo.DataFormatRuns = formatRuns;
            cellInfo.IsRTL = false;

            double[] scaling = new double[] { 1, 1 };
            // Unbounded width and height at scale 1 let AddWatermark read the paragraph's own
            // measured size through ContentWidthPt and ContentHeightPt.
            var garmenixCellValue = CellTextParagraphFactory.CreatePrintView(cellInfo, float.PositiveInfinity, float.PositiveInfinity, 1, scaling, GarmenixDocumentVisitor, false);
            return garmenixCellValue;
        }

        /// <summary>
        /// 去掉当前page绘制过Clip剪切的区域
        /// </summary>
        private void RemoveRenderredLeftElements(PageContentType pageContentType, RectangleF bound)
        {
            // Both tables are keyed by content type; if there is no clip, no list or an empty
            // list, nothing is removed.
            var clip = (ExcelClip)this.GarmenixDocumentVisitor.ExcelClips[pageContentType];
            var pageContents = (ArrayList)this.GarmenixDocumentVisitor.RenderingLeft[pageContentType];
            if (clip == null || pageContents == null || pageContents.Count == 0)
            {
                return;
            }
            for (int i = 0; i < pageContents.Count; i++)
            {
                if (pageContents[i] == null)
                {
                    continue;
                }
                var pageCanvas = (GarmenixCanvas)pageContents[i];
                ExcelClip renderredClip;
                // For right-to-left layouts the region starts at clip.Bound.Left with width
                // |Left|, so a negative Left spans from Left to 0; otherwise it spans from 0 to
                // the clip's right edge.
                if (clip.isRTL)
                {
                    renderredClip = new ExcelClip(clip.Bound.Left, 0,
                        Math.Abs(clip.Bound.Left), clip.Bound.Bottom, clip.isRTL, new PointF());
                }
                else
                {
                    renderredClip = new ExcelClip(0, 0, clip.Bound.Right, clip.Bound.Bottom,
                        clip.isRTL, new PointF());
                }
                //去掉完全和已渲染区域相交的Canvas
                if (pageCanvas.ExcelClip.IsContainedIn(renderredClip))
                {
                    //去掉剩余的PageCanvas
                    pageContents.RemoveAt(i--);
                }
            }
        }

        /// <summary>
        /// 收集所有Page上溢出部分遗留下来Canvas,剔除可能已经Merge的Canvas和正交溢出的Canvas
        /// </summary>
        /// <param name="pageContentType">已渲染的页面层上下文类型</param>
        /// <returns>遗留Canvas的映射表</returns>
        private Hashtable GatherLeftShapes(PageContentType pageContentType)
        {
            // Returns an empty table when there is no clip or leftover list for the content type.
            var mapResult = new Hashtable();
            var clip = (ExcelClip)this.GarmenixDocumentVisitor.ExcelClips[pageContentType];
            var pageContents = (ArrayList)this.GarmenixDocumentVisitor.RenderingLeft[pageContentType];
            if (clip == null || pageContents == null || pageContents.Count == 0)
            {
                return mapResult;
            }
            for (int i = 0; i < pageContents.Count; i++)
            {
                if (pageContents[i] == null)
                {
                    continue;
                }
                var pageCanvas = (GarmenixCanvas)pageContents[i];
                // Only shape canvases that overlap the clip are kept, keyed by z-order; a later
                // canvas with the same z-order overwrites an earlier one.
                if (pageCanvas.ExcelClip.OwnerType == PageElementRoleType.Shape &&
                    pageCanvas.ExcelClip.IsIntersectWith(clip))
                {
                    mapResult[pageCanvas.ExcelClip.OwnerZOrder] = pageCanvas;
                }
            }
            return mapResult;
        }

        /// <summary>
        /// 解决跨页文本溢出问题
        /// </summary>
        private void AddLeftCellsTextToPageContent(PageContentType pageContentType, RectangleF bound)
        {
            // Leftover text canvases that overlap this content type's clip are re-drawn on this
            // page's text layer.
            var clip = (ExcelClip)this.GarmenixDocumentVisitor.ExcelClips[pageContentType];
            var pageContents = (ArrayList)this.GarmenixDocumentVisitor.RenderingLeft[pageContentType];
            if (clip == null || pageContents == null || pageContents.Count == 0)
            {
                return;
            }
            for (int i = 0; i < pageContents.Count; i++)
            {
                if (pageContents[i] == null)
                {
                    continue;
                }
                var pageCanvas = (GarmenixCanvas)pageContents[i];
                if (pageCanvas.ExcelClip.OwnerType == PageElementRoleType.Text &&
                    pageCanvas.ExcelClip.IsIntersectWith(clip))
                {
                    var tmpCanvas = new GarmenixCanvas();
                    // The outer canvas clips the overflow to the content area without the borders,
                    // so it cannot paint over the margins.
                    tmpCanvas.Clip = this.GetClipOfContentExceptBorders(bound);
                    var reCanvas = new GarmenixCanvas();
                    // Shifts from the coordinates of the canvas's own page to this page's. For
                    // example, an origin x of 500 on a page whose BoundClip x is 800 gives -300,
                    // which moves the text left by 300.
                    float mapedX = pageCanvas.ExcelClip.PageOrigin.X - this.PageArea.BoundClip.X;
                    float mapedY = pageCanvas.ExcelClip.PageOrigin.Y - this.PageArea.BoundClip.Y;
                    reCanvas.RenderTransform = new Matrix(1, 0, 0, 1, mapedX, mapedY);
                    reCanvas.Add(pageCanvas);
                    tmpCanvas.Add(reCanvas);
                    this.pdfCell.TextLayer.Add(tmpCanvas);
                }
            }
        }

        /// <summary>
        /// 绘制行标题和列标题
        /// </summary>
        private GarmenixCanvas DrawHeadings(double offsetX, double offsetY, float[] sizeOfHeadings)
        {
            // Sorting puts headings in sheet order, since positions below are accumulated from
            // left to right and from top to bottom.
            mOutputRows.Sort();
            mOutputColumns.Sort();

            var headingCanvas = new GarmenixCanvas();

            double w;
            double wTmp, hTmp;

            double headerW = sizeOfHeadings[0];
            double headerH = sizeOfHeadings[1];
            var font = this.workbook.DefaultStyle.Font;
            var ttf = FontConfigsHelper.GetFontCache().FetchFont(font.Name, font.GetFontStyle(), false);
            // The default style font is scaled by the sheet's FontScale so headings match the
            // scaled cells.
            var fontSize = CellTextParagraph.CalculatePrintViewFontSize(font.DoubleSize, this.sheetLayoutData.FontScale);
            // The line width follows FontScale but is capped at 1; for example, a FontScale of 0.5
            // gives half-width lines.
            float lineWidth = Math.Min(1, 1 * this.sheetLayoutData.FontScale);

            // drawing headers
            {
                // The corner box at (0,0) spans the heading width and height; column headings
                // start to its right.
                var thePath = GarmenixPath.CreateRectanglePath(new System.Drawing.RectangleF(0, 0, (float)headerW, (float)headerH));
                thePath.Pen = new AsposePen(System.Drawing.Color.Black, lineWidth);
                headingCanvas.Add(thePath);
                wTmp = headerW;
            }

            var glyphFont = GlyphsFont.FetchFont(font.Name, fontSize, font.GetFontStyle());
            for (int i = 0; i < mOutputColumns.Count; i++)
            {
                var c = this.mOutputColumns[i];
                string headerText = CellsHelper.ColumnIndexToName(c);
                double columnWidth = GetColumnWidthPoint(c) * this.scaling[0];
                // Hidden or zero-width columns are skipped, so they get neither a box nor a label
                // and do not advance wTmp.
                if (columnWidth <= 0.001f)
                {
                    continue;
                }
                var thePath = GarmenixPath.CreateRectanglePath(new System.Drawing.RectangleF((float)wTmp, 0, (float)columnWidth, (float)headerH));
                thePath.Pen = new AsposePen(System.Drawing.Color.Black, lineWidth);
                headingCanvas.Add(thePath);
                float textWidth = ttf.GetTextWidthPoint(headerText, fontSize);
                // The label is centered across the column, with its baseline lifted by the font's
                // descent above the bottom of the heading band.
                GarmenixGlyphs hintGlyphs = new GarmenixGlyphs(
                    glyphFont,
                    System.Drawing.Color.Black,
                    new PointF((float)(wTmp + ((columnWidth - textWidth) / 2d)), (float)((headerH) - glyphFont.Descent)),
                    headerText);
                headingCanvas.Add(hintGlyphs);
                wTmp += columnWidth;
            }

            w = sizeOfHeadings[0];
            hTmp = headerH;
            for (int i = 0; i < mOutputRows.Count; i++)
            {
                var r = mOutputRows[i];
                // Row indices are zero-based, so row 0 is labelled "1".
                string headerText = Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(r + 1);
                double rowHeight = GetRowHeightPoint(r) * this.scaling[1];
                // Rows at or below 0.001 high are skipped, just as columns are.
                if (rowHeight <= 0.001f)
                {
                    continue;
                }
                var thePath = GarmenixPath.CreateRectanglePath(new System.Drawing.RectangleF((float)0, (float)hTmp, (float)w, (float)rowHeight));
                thePath.Pen = new AsposePen(System.Drawing.Color.Black, lineWidth);
                headingCanvas.Add(thePath);
                float textWidth = ttf.GetTextWidthPoint(headerText, fontSize);

                GarmenixGlyphs hintGlyphs = new GarmenixGlyphs(
                    glyphFont,
                    System.Drawing.Color.Black,
                    new PointF((float)((w - textWidth) / 2d), (float)(hTmp + rowHeight - glyphFont.Descent)),
                    headerText);
                headingCanvas.Add(hintGlyphs);
                hTmp += rowHeight;
            }
            // The whole heading block is built at the origin and moved into place by the given
            // offsets.
            headingCanvas.RenderTransform = new Matrix(1, 0, 0, 1, (float)offsetX, (float)offsetY);
            return headingCanvas;
        }
    }
}
