/*
 * Builds the rendered rows that print a cell comment as text: a title row with the cell address,
 * then either the note or, for threaded comments, an author row, a text row and a time row for
 * each entry. Elements runs GenerateElements once, and each row comes from GetSubCanvas, which
 * wraps the text in a CommentTextParagraph and positions it through CalTextRect. These methods
 * talk through shared fields: callers set xOffset, yOffset and hAlignment before each GetSubCanvas
 * call. GetSubCanvas then sets cellWidthPt and cellHeightPt, and CalTextRect and the next offset
 * step read them.
 */
using System;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using Aspose.Cells.OpenXML;
using System.Collections.Generic;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.PdfFD
{
    internal class CommentLayout
    {
        /// <summary>
        /// Localized titles with ":" appended, filled in by Init.
        /// </summary>
        private string commentTitleCell;

        private string commentTitleComment;

        private string commentTitleNote;

        private string commentTitleReply;

        /// <summary>
        /// Origin of every row; the constructor sets both coordinates to 0 and each row resets its
        /// offsets to them.
        /// </summary>
        private float x;

        private float y;

        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private Comment comment;

        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private Aspose.Cells.Worksheet sheet;

        /// <summary>
        /// Horizontal and vertical scale factors; entries 0 and 1 are read, so at least two are
        /// needed.
        /// </summary>
        private double[] scale;

        private float pageWidthPt;

        private float pageHeightPt;

        /// <summary>
        /// Origin of the block being laid out, read by CalTextRect.
        /// </summary>
        private float xOffset;

        private float yOffset;

        private TextAlignmentType hAlignment;

        /// <summary>
        /// Size of the block most recently built by GetSubCanvas; the title width is also used to
        /// shift xOffset to the value column.
        /// </summary>
        private float cellWidthPt;

        private float cellHeightPt;

        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private Font font;

        private float dpi;

        /// <summary>
        /// Standard cell size derived from the sheet defaults in Init; the point values already
        /// include the scale factors.
        /// </summary>
        private float cellStandardHeightPixel;

        private float cellStandardWidthPixel;

        private float cellStandardHeightPoint;

        private float cellStandardWidthPoint;

        private float pageWidthPixel;

        private float pageHeightPixel;

        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private Aspose.Cells.Internal.Rendering.GarmenixDocumentVisitor vistor;

        private float fontScale;

        private List<CommentLayoutElementInfo> mElements;

        /// <summary>
        /// Guards Elements so GenerateElements, which appends to mElements, runs only once.
        /// </summary>
        private bool mElementsGenerated;

        /// <summary>
        /// Init runs here, so sheet and scale must already be usable when the object is built.
        /// </summary>
        internal CommentLayout(Comment comment, Worksheet sheet, double[] scale, float pageWidthPt, float pageHeightPt, GarmenixDocumentVisitor vistor, float fontScale)
        {
            x = 0;
            y = 0;
            this.comment = comment;
            this.sheet = sheet;
            this.scale = scale;
            this.pageWidthPt = pageWidthPt;
            this.pageHeightPt = pageHeightPt;
            this.vistor = vistor;
            this.fontScale = fontScale;
            mElements = new List<CommentLayoutElementInfo>();
            mElementsGenerated = false;
            Init();
        }

        private void Init()
        {
            GlobalizationSettings gs = sheet.InnerWorkbook.Settings.GlobalizationSettings;
            commentTitleCell = gs.GetCommentTitleName(CommentTitleType.Cell) + ":";
            commentTitleComment = gs.GetCommentTitleName(CommentTitleType.Comment) + ":";
            commentTitleNote = gs.GetCommentTitleName(CommentTitleType.Note) + ":";
            commentTitleReply = gs.GetCommentTitleName(CommentTitleType.Reply) + ":";

            font = sheet.InnerWorkbook.DefaultStyle.Font;
            dpi = UnitHelper.DPI;
            // The character width is rounded up to the next multiple of 8 pixels, always adding at
            // least one step: 61 becomes 64, and 64 becomes 72.
            int CharWidthPixel = sheet.Sheets.CharWidth * 8 + sheet.Sheets.WidthForOne;
            int temp = CharWidthPixel / 8; temp++;
            int tmpCharWidthPixel = temp * 8;
            // The default row height is read as twentieths of a point and turned into pixels; 300
            // gives 15 points, which is 20 pixels at 96 dpi.
            this.cellStandardHeightPixel = (int)sheet.Sheets.DefRowHeight / 20f * this.dpi / 72;
            this.cellStandardWidthPixel = tmpCharWidthPixel;
            this.cellStandardHeightPoint = this.cellStandardHeightPixel / this.dpi * 72 * (float)this.scale[1];
            this.cellStandardWidthPoint = this.cellStandardWidthPixel / this.dpi * 72 * (float)this.scale[0];
            this.pageWidthPixel = this.pageWidthPt / 72 * this.dpi;
            this.pageHeightPixel = this.pageHeightPt / 72 * this.dpi;
        }

        /// <summary>
        /// Each call appends to mElements, so it should be reached only through Elements.
        /// </summary>
        internal void GenerateElements()
        {
            cellWidthPt = 0;
            cellHeightPt = 0;
            GarmenixCanvas tc = new GarmenixCanvas();
            this.xOffset = this.x;
            this.yOffset = this.y;
            hAlignment = TextAlignmentType.Right;
            int subLines;
            // The title is right-aligned in one standard column width of points, while its
            // paragraph gets 100 pixels beyond the scaled column width to wrap in.
            GarmenixCanvas tmpCanvas = GetSubCanvas(commentTitleCell, cellStandardWidthPoint, cellStandardWidthPixel * (float)scale[0] + 100, out subLines);
            tc.Add(tmpCanvas);
            // Moves to the value column; cellWidthPt still holds the title width set by the call
            // above.
            this.xOffset += this.cellWidthPt;
            String strCellIndex = CellsHelper.CellIndexToName(comment.Row, comment.Column);
            hAlignment = TextAlignmentType.Left;
            // The value column takes the rest of the page width.
            tmpCanvas = GetSubCanvas(strCellIndex, pageWidthPt - cellStandardWidthPoint, pageWidthPixel - cellStandardWidthPixel * (float)scale[0], out subLines);
            tc.Add(tmpCanvas);
            // subLines now holds the address's line count, because the second GetSubCanvas call
            // overwrote the title's count.
            CommentLayoutElementInfo info = new CommentLayoutElementInfo(tc, subLines);
            mElements.Add(info);

            if (!comment.IsThreadedComment)
            {
                tc = new GarmenixCanvas();
                this.xOffset = this.x;
                this.yOffset = this.y;
                hAlignment = TextAlignmentType.Right;
                tmpCanvas = GetSubCanvas(commentTitleNote, cellStandardWidthPoint, cellStandardWidthPixel * (float)scale[0] + 100, out subLines);
                tc.Add(tmpCanvas);
                this.xOffset += this.cellWidthPt;
                hAlignment = TextAlignmentType.Left;
                tmpCanvas = GetSubCanvas(comment.Note, pageWidthPt - cellStandardWidthPoint, pageWidthPixel - cellStandardWidthPixel * (float)scale[0], out subLines);
                tc.Add(tmpCanvas);
                info = new CommentLayoutElementInfo(tc, subLines);
                mElements.Add(info);
            }
            else
            {
                // The first entry is titled as a comment and the later ones as replies; each entry
                // adds three elements.
                for(int i =0; i < comment.ThreadedComments.Count; i++)
                {
                    ThreadedComment threadedComment = comment.ThreadedComments[i];
                    tc = new GarmenixCanvas();
                    this.xOffset = this.x;
                    this.yOffset = this.y;
                    hAlignment = TextAlignmentType.Right;
                    tmpCanvas = GetSubCanvas(i == 0 ? commentTitleComment : commentTitleReply, cellStandardWidthPoint, cellStandardWidthPixel * (float)scale[0] + 100, out subLines);
                    tc.Add(tmpCanvas);
                    this.xOffset += this.cellWidthPt;
                    hAlignment = TextAlignmentType.Left;
                    tmpCanvas = GetSubCanvas(threadedComment.Author.Name, pageWidthPt - cellStandardWidthPoint, pageWidthPixel - cellStandardWidthPixel * (float)scale[0], out subLines);
                    tc.Add(tmpCanvas);
                    info = new CommentLayoutElementInfo(tc, subLines);
                    mElements.Add(info);

                    // The text and time rows get no title, and xOffset is not reset, so they start
                    // at x plus the title width and line up under the author.
                    tc = new GarmenixCanvas();
                    hAlignment = TextAlignmentType.Left;
                    tmpCanvas = GetSubCanvas(threadedComment.Notes, pageWidthPt - cellStandardWidthPoint, pageWidthPixel - cellStandardWidthPixel * (float)scale[0], out subLines);
                    tc.Add(tmpCanvas);
                    info = new CommentLayoutElementInfo(tc, subLines);
                    mElements.Add(info);

                    tc = new GarmenixCanvas();
                    hAlignment = TextAlignmentType.Left;
                    // The creation time is shown in local time, formatted with the workbook's
                    // short date pattern, a space and the short time pattern in its culture.
                    DateTime dt = threadedComment.CreatedTime.ToLocalTime();
                    WorkbookSettings settings = comment.CommentShape.Sheets.Workbook.Settings;
                    Aspose.Cells.Format.LocaleNumberFormatConstants fnfc = settings.FormatRelInfo.LocaleNumberFormatConstants;
                    string text = Aspose.Cells.Internal.Porting.PalFormatter.FormatWithCache(dt, fnfc.ShortDatePattern + " " + fnfc.ShortTimePattern, fnfc.CultureInfo);
                    tmpCanvas = GetSubCanvas(text, pageWidthPt - cellStandardWidthPoint, pageWidthPixel - cellStandardWidthPixel * (float)scale[0], out subLines);
                    tc.Add(tmpCanvas);
                    info = new CommentLayoutElementInfo(tc, subLines);
                    mElements.Add(info);
                }
            }
        }

        /// <summary>
        /// Puts the text into one run using the workbook default font and substitutes a font if
        /// needed. It wraps the run at WidthPixel with a standard row height and records the line
        /// count. The block height is the standard row height times the line count, so 15 points
        /// times 3 lines gives 45.
        /// </summary>
        private GarmenixCanvas GetSubCanvas(String text, float WidthPt, float WidthPixel, out int subLines)
        {
            DataFormatRun dataFormatRun = new DataFormatRun();
            dataFormatRun.Text = text;
            dataFormatRun.Font = font;
            ArrayList dataFormatRuns = new ArrayList();
            dataFormatRuns.Add(dataFormatRun);
            // Font substitution must happen before the paragraph is built, since the paragraph
            // measures with the run's font.
            this.CheckFont(dataFormatRuns);
            CommentTextParagraph ctp = new CommentTextParagraph(dataFormatRuns, WidthPixel, cellStandardHeightPixel * (float)scale[1], fontScale, scale, hAlignment, vistor);
            subLines = ctp.LineCount;
            cellWidthPt = WidthPt;
            cellHeightPt = cellStandardHeightPoint * ctp.LineCount;
            GarmenixCanvas tc = new GarmenixCanvas();
            ctp.GetCanvas(tc);
            // CalTextRect reads the cellWidthPt and cellHeightPt just set, so those assignments
            // must come first.
            RectangleF rect = CalTextRect(ctp.ContentWidthPt, ctp.ContentHeightPt);
            GarmenixCanvas tmpC = new GarmenixCanvas();
            // Translates the drawn paragraph to the rectangle's left edge and bottom (top plus
            // height).
            tmpC.RenderTransform = new Matrix(1, 0, 0, 1, rect.Left, rect.Bottom);
            tmpC.Add(tc);
            return tmpC;
        }

        /// <summary>
        /// Places content of the given size inside the current block. It bottom-aligns the content
        /// one scaled point above the block's bottom. Right alignment leaves 1 unscaled point on
        /// the right, so a 30-wide text in a 48-wide block starts 17 in; left and every other
        /// alignment start one scaled point in.
        /// </summary>
        private RectangleF CalTextRect(float width, float height)
        {
            float x;
            float y = this.yOffset + this.cellHeightPt - height - (float)(1 * this.scale[1]);
            switch (hAlignment)
            {
                case TextAlignmentType.Left:
                    x = this.xOffset + (float)(1 * this.scale[0]);
                    break;
                case TextAlignmentType.Right:
                    x = this.xOffset + (this.cellWidthPt - width - 1);
                    break;
                default:
                    x = this.xOffset + (float)(1 * this.scale[0]);
                    break;
            }
            RectangleF clipRect = new RectangleF(x, y, width, height);
            return clipRect;
        }

        /// <summary>
        /// Builds the rows on first access and returns the same list afterwards.
        /// </summary>
        internal List<CommentLayoutElementInfo> Elements
        {
            get
            {
                if (!mElementsGenerated)
                {
                    GenerateElements();
                    mElementsGenerated = true;
                }
                return mElements;
            }
        }

        /// <summary>
        /// Gives each run that its font can't display a copied font with a substitute name, so the
        /// shared default font object is not renamed. If no substitute is found, it stops scanning
        /// and lets PdfHelper rebuild the whole run list.
        /// </summary>
        private void CheckFont(ArrayList dataFormatRuns)
        {
            bool needReconstruct = false;
            Font defaultFont = sheet.InnerWorkbook.DefaultStyle.GetInternalFont();
            for (int i = 0; i < dataFormatRuns.Count; i++)
            {
                DataFormatRun runs = (dataFormatRuns[i] as DataFormatRun);
                    if (!FontConfigsHelper.GetFontCache().IsFontCanShowText(runs.Font.Name, runs.Font.GetFontStyle(), runs.Text))
                    {
                        Font tempFont = new Font(sheet.InnerWorkbook.Worksheets, null, false);
                        tempFont.Copy(runs.Font, null);

                        String fontName = vistor.TextHandler.GetSubstituteFontName(runs.Font.Name, runs.Font.GetFontStyle(), false, runs.Text);
                        if (fontName != null)
                        {
                            tempFont.SetInternalName(fontName, true, FontSchemeType.None);
                            runs.Font = tempFont;
                        }

                        else
                        {
                            needReconstruct = true;
                            break;
                        }
                    }

            }
            if (needReconstruct)
            {
                PdfHelper.ReconstructDataFormatRuns(dataFormatRuns, sheet.InnerWorkbook, false, vistor.TextHandler);
            }
        }
    }
}
