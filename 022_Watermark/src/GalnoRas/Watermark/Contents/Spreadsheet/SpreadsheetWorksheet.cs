/*
 * Wraps one Aspose.Cells worksheet for watermarking, giving lazily created wrappers for its page
 * setup, shapes, OLE objects, charts, header/footers and background image. It also measures the
 * sheet in pixels and in converted units. The content area runs from the first row and column to
 * the last used one, widened to the end of a merged range that covers it, and these results are
 * cached in fields that use negative sentinels. The Apply methods package a watermark with its
 * placement items and pass it, with this worksheet, to the context given at construction.
 */
using Aspose.Cells.Drawing;

using GalnoRas.Watermark.Common;
using GalnoRas.Watermark.Exceptions;
using GalnoRas.Watermark.Options.Spreadsheet;
using GalnoRas.Watermark.Watermarks;

using Cells = Aspose.Cells;

namespace GalnoRas.Watermark.Contents.Spreadsheet
{
    using Watermark = GalnoRas.Watermark.Watermarks.Watermark;

    /// <summary>
    /// Represents Spreadsheet worksheet.
    /// </summary>
    public class SpreadsheetWorksheet : ContentPart
    {
        /// <summary>
        /// Kept so the Apply methods can hand this worksheet, the watermark and its items to the
        /// shared context.
        /// </summary>
        private readonly ContentContext<WatermarkKind> triangulation;

        private SpreadsheetAttachmentCollection attachments;
        private SpreadsheetWatermarkableImage backgroundImage;
        private SpreadsheetChartCollection charts;
        private SpreadsheetHeaderFooterCollection headerFooterCollection;
        private SpreadsheetPageSetup pageSetup;
        private SpreadsheetShapeCollection shapes;

        private Cells.Worksheet worksheet;
        private SpreadsheetContent content;

        // Specific variables
        private int pxContentAreaHeight = -1;
        /// <summary>
        /// A value of -1 marks a content-area size not yet measured; the getters replace it with a
        /// pixel sum and cache it.
        /// </summary>
        private int pxContentAreaWidth = -1;
        /// <summary>
        /// A value of -2 means not yet computed, which leaves -1 free to be a real result that
        /// GetLastRow and GetLastColumn cache like any other.
        /// </summary>
        private int rawLastDataColumn = -2;
        private int rawLastDataRow = -2;

        internal SpreadsheetWorksheet(SpreadsheetContent content, ContentContext<WatermarkKind> triangulation, Cells.Worksheet worksheet) : base(content, triangulation)
        {
            SetWorksheetInternal(worksheet);
            SetContentInternal(content);

            this.triangulation = triangulation;
        }

        /// <summary>
        /// Gets the page settings.
        /// </summary>
        public SpreadsheetPageSetup PageSetup
        {
            get
            {
                // Created on first access and reused, so later reads return the same wrapper and
                // its state; Shapes, Attachments, Charts and HeadersFooters follow the same
                // pattern.
                if (pageSetup == null)
                {
                    pageSetup = new SpreadsheetPageSetup(GetWorksheet().PageSetup);
                }

                return pageSetup;
            }
        }

        /// <summary>
        /// Gets the content area width.
        /// </summary>
        public double ContentAreaWidth
        {
            get
            {
                // Converts the cached pixel width through FromPixels along the width dimension.
                return ((double)ContentAreaWidthPx).FromPixels(Dimension.Width);
            }
        }

        /// <summary>
        /// Gets the content area width in pixels.
        /// </summary>
        public int ContentAreaWidthPx
        {
            get
            {
                // Computed on first read by summing the pixel widths of columns 0 through the last
                // used column, inclusive. With a last column of -1 the loop runs zero times and 0
                // is cached. Example: last column 2 with widths 64, 64 and 100 gives 228.
                if (pxContentAreaWidth < 0)
                {
                    pxContentAreaWidth = GetColumnWidthRangePixels(0, GetLastColumn());
                }

                return pxContentAreaWidth;
            }
        }

        /// <summary>
        /// Gets the content area height.
        /// </summary>
        public double ContentAreaHeight
        {
            get
            {
                return ((double)ContentAreaHeightPx).FromPixels(Dimension.Height);
            }
        }

        /// <summary>
        /// Gets the content area height in pixels.
        /// </summary>
        public int ContentAreaHeightPx
        {
            get
            {
                if (pxContentAreaHeight < 0)
                {
                    // Same scheme for rows, covering rows 0 through GetLastRow() inclusive.
                    pxContentAreaHeight = GetRowHeightRangePixels(0, GetLastRow());
                }

                return pxContentAreaHeight;
            }
        }

        /// <summary>
        /// Provides access to editable shapes collection from worksheet.
        /// </summary>
        public SpreadsheetShapeCollection Shapes
        {
            get
            {
                if (shapes == null)
                {
                    // This wrapper receives this worksheet as well as the shape collection, as
                    // Charts does, while Attachments gets only the OLE objects.
                    shapes = new SpreadsheetShapeCollection(GetWorksheet().Shapes, this);
                }

                return shapes;
            }
        }

        /// <summary>
        /// Provides access to editable OLE objects collection from worksheet.
        /// </summary>
        public SpreadsheetAttachmentCollection Attachments
        {
            get
            {
                if (attachments == null)
                {
                    attachments = new SpreadsheetAttachmentCollection(GetWorksheet().OleObjects);
                }

                return attachments;
            }
        }

        /// <summary>
        /// Provides access to charts collection from worksheet.
        /// </summary>
        public SpreadsheetChartCollection Charts
        {
            get
            {
                if (charts == null)
                {
                    charts = new SpreadsheetChartCollection(GetWorksheet().Charts, this);
                }

                return charts;
            }
        }

        /// <summary>
        /// Gets or sets the worksheet background image.
        /// </summary>
        public SpreadsheetWatermarkableImage BackgroundImage
        {
            get
            {
                // Wraps the worksheet's existing background on first read. With no background the
                // property returns null, and a later read creates the wrapper once a background
                // exists.
                if (backgroundImage == null && GetWorksheet().BackgroundImage != null)
                {
                    backgroundImage = new SpreadsheetWatermarkableImage(GetWorksheet(), GetContent3());
                }

                return backgroundImage;
            }

            set
            {
                ContentWatermarkRegistry.EnsureInitialized();
                // The previous image is detached before the new one is attached. Reassigning the
                // same object therefore detaches it first and then attaches it again, writing its
                // bytes back to the worksheet.
                ReleaseBackgroundImage();

                if (value == null)
                {
                    // Clearing removes the background from the worksheet itself, not only the
                    // wrapper reference.
                    GetWorksheet().BackgroundImage = null;
                }
                else
                {
                    value.BindContent(GetContent3());
                    // AttachWorksheet copies the image's current bytes into the worksheet
                    // background; BindContent runs first, with this worksheet's content.
                    value.AttachWorksheet(GetWorksheet());
                }

                backgroundImage = value;
            }
        }

        /// <summary>
        /// Worksheet header footers collection.
        /// </summary>
        public SpreadsheetHeaderFooterCollection HeadersFooters
        {
            get
            {
                if (headerFooterCollection == null)
                {
                    headerFooterCollection = new SpreadsheetHeaderFooterCollection(this);
                }

                return headerFooterCollection;
            }
        }

        internal Cells.Worksheet GetWorksheet()
        {
            return worksheet;
        }

        private void SetWorksheetInternal(Cells.Worksheet worksheet)
        {
            this.worksheet = worksheet;
        }

        internal int GetLastRow()
        {
            // Runs only on the first call; after that any cached value, including -1, is returned
            // directly.
            if (rawLastDataRow < -1)
            {
                rawLastDataRow = GetWorksheet().Cells.MaxDataRow;

                // The Cells.MaxDataRow does not return merged cells, so we need to get the last row of merged cells
                foreach (var cells in GetWorksheet().Cells.MergedCells)
                {
                    // Extends the last row to the end of the first merged range that spans it.
                    // Example: MaxDataRow 10 and a merged range over rows 8 to 12 give 12. Only
                    // the first matching range is used, and a range lying wholly below the last
                    // row does not count.
                    if (cells.StartRow <= rawLastDataRow && cells.EndRow >= rawLastDataRow)
                    {
                        rawLastDataRow = cells.EndRow;
                        break;
                    }
                }
            }

            return rawLastDataRow;
        }

        internal int GetLastColumn()
        {
            if (rawLastDataColumn < -1)
            {
                rawLastDataColumn = GetWorksheet().Cells.MaxDataColumn;

                // The Cells.MaxDataColumn does not return merged cells, so we need to get the last column of merged cells
                foreach (var cells in GetWorksheet().Cells.MergedCells)
                {
                    // Columns follow the same rule as rows: the first merged range spanning the
                    // last column supplies its end column.
                    if (cells.StartColumn <= rawLastDataColumn && cells.EndColumn >= rawLastDataColumn)
                    {
                        rawLastDataColumn = cells.EndColumn;
                        break;
                    }
                }
            }

            return rawLastDataColumn;
        }

        internal SpreadsheetContent GetContent3()
        {
            return content;
        }

        private void SetContentInternal(SpreadsheetContent content)
        {
            this.content = content;
        }

        #region Rows Methods
        /// <summary>
        /// Gets the width of the specified column.
        /// </summary>
        /// <param name="column">The column index.</param>
        /// <returns>Column width.</returns>
        public double GetColumnWidth(int column)
        {
            // The column's pixel width, converted by FromPixels along the width dimension.
            return ((double)GetColumnWidthPx(column)).FromPixels(Dimension.Width);
        }

        /// <summary>
        /// Gets the width of the specified column.
        /// </summary>
        /// <param name="column">The column index.</param>
        /// <returns>Column width.</returns>
        public int GetColumnWidthPx(int column)
        {
            return GetWorksheet().Cells.GetColumnWidthPixel(column);
        }

        /// <summary>
        /// Gets the height of the specified row.
        /// </summary>
        /// <param name="row">The row index.</param>
        /// <returns>Row height.</returns>
        public double GetRowHeight(int row)
        {
            return ((double)GetRowHeightPx(row)).FromPixels(Dimension.Height);
        }

        /// <summary>
        /// Gets the height of the specified row.
        /// </summary>
        /// <param name="row">The row index.</param>
        /// <returns>Row height.</returns>
        public int GetRowHeightPx(int row)
        {
            return GetWorksheet().Cells.GetRowHeightPixel(row);
        }
        #endregion

        #region Watermark Apply Methods

        internal void ApplyWatermarkWithEffects(Watermark watermark, SpreadsheetShapeSettings settings, ISpreadsheetWatermarkEffects effects)
        {
            // The item list is built from the watermark, settings, effects and content, and is
            // applied through ApplyTriangle rather than ApplyNode.
            WatermarkItemList items = HyperlinkAccessor.CreateSpreadsheetTriangle(watermark, settings, effects, GetContent());
            this.triangulation.ApplyTriangle(this, watermark, items);
        }

        internal void ApplyWatermarkAt(Watermark watermark, int xStep, int yStep)
        {
            // A single pair made from the two steps is the only item passed with the Stepped kind.
            var items = new WatermarkItemList(new DimensionValidatorBase[] { new DimensionPair(xStep, yStep) });
            this.triangulation.ApplyNode(this, watermark, items, WatermarkKind.Stepped);
        }

        internal void ApplyWatermark(Watermark watermark)
        {
            // No item list is passed here, only the Repeated kind.
            this.triangulation.ApplyNode(this, watermark, null, WatermarkKind.Repeated);
        }

        internal void ApplyTextWatermark(TextWatermark watermark, SpreadsheetShapeSettings settings)
        {
            // The shape settings themselves are the only item for the Text kind.
            var items = new WatermarkItemList(new DimensionValidatorBase[] { settings });
            this.triangulation.ApplyNode(this, watermark, items, WatermarkKind.Text);
        }

        /// <summary>
        /// Gets the total height of the specified number of rows starting from the first row.
        /// </summary>
        /// <param name="rowCount">Number of rows.</param>
        /// <returns>Rows height.</returns>
        internal double GetRowsHeight(int rowCount)
        {
            // Sums the converted heights of rows 0 to rowCount - 1, so a count of zero or less
            // returns 0. Each row is converted before adding, unlike GetRowRangeHeight, which
            // converts the pixel total once.
            double height = 0;

            for (int index = 0; index < rowCount; index++)
            {
                height += GetRowHeight(index);
            }

            return height;
        }

        /// <summary>
        /// Gets the total width of the specified number of columns starting from the first column.
        /// </summary>
        /// <param name="columnCount">Number of columns.</param>
        /// <returns>Columns width.</returns>
        internal double GetColumnsWidth(int columnCount)
        {
            // Column counterpart of GetRowsHeight, covering columns 0 to columnCount - 1.
            double width = 0;

            for (int index = 0; index < columnCount; index++)
            {
                width += GetColumnWidth(index);
            }

            return width;
        }

        internal int GetRowHeightRangePixels(int minRow, int maxRow)
        {
            // Both bounds are inclusive, and a maxRow below minRow gives 0. Example: rows 0 to 2
            // at 20 px each give 60.
            int height = 0;

            for (int index = minRow; index <= maxRow; index++)
            {
                height += GetWorksheet().Cells.GetRowHeightPixel(index);
            }

            return height;
        }

        internal double GetRowRangeHeight(int minRow, int maxRow)
        {
            return ((double)GetRowHeightRangePixels(minRow, maxRow)).FromPixels(Dimension.Height);
        }

        internal int GetColumnWidthRangePixels(int minColumn, int maxColumn)
        {
            // Inclusive on both ends, like the row version.
            int width = 0;

            for (int index = minColumn; index <= maxColumn; index++)
            {
                width += GetWorksheet().Cells.GetColumnWidthPixel(index);
            }

            return width;
        }

        internal double GetColumnRangeWidth(int minColumn, int maxColumn)
        {
            return ((double)GetColumnWidthRangePixels(minColumn, maxColumn)).FromPixels(Dimension.Width);
        }

        internal void ReleaseBackgroundImage()
        {
            // Only this worksheet is detached from the image. Its background bytes stay in place,
            // and the image keeps any other holders.
            if (backgroundImage != null)
            {
                backgroundImage.DetachWorksheet(GetWorksheet());
            }

            backgroundImage = null;
        }

        internal Dimensions GetPixelSize()
        {
            int width = 0;
            int height = 0;

            // Unlike ContentAreaWidthPx, this starts at Cells.MinColumn and stops at
            // MaxDataColumn, with no merged-cell extension and no caching.
            for (int column = GetWorksheet().Cells.MinColumn; column <= GetWorksheet().Cells.MaxDataColumn; column++)
            {
                width += GetWorksheet().Cells.GetColumnWidthPixel(column);
            }

            for (int row = GetWorksheet().Cells.MinRow; row <= GetWorksheet().Cells.MaxDataRow; row++)
            {
                height += GetWorksheet().Cells.GetRowHeightPixel(row);
            }

            // Both totals are scaled by 0.75 and truncated toward zero: 401 px becomes 300.
            width = (int)(0.75 * width);
            height = (int)(0.75 * height);

            // A side that sums, or truncates, to 0 is given 200 instead.
            if (width == 0)
            {
                width = 200;
            }

            if (height == 0)
            {
                height = 200;
            }

            return new Dimensions(width, height);
        }
        #endregion
    }
}
