using System;
using System.Collections.Generic;

namespace DraneZo.Text
{
    /// <summary>
    /// Absorbs text fragments while rendering and forms a structure representing source document markup.
    /// </summary>
    public class ParagraphAbsorber
    {
        /// <summary>
        /// Each unit of depth is one row pass and one column pass in DetectSections, so 3 gives six
        /// passes.
        /// </summary>
        private int sectionsSearchDepth = 3;

        private double rowFillRatio;
        private double columnFillRatio;

        /// <summary>
        /// Gap limits are fractions of the grid size. With the default 0.005, a 793-row grid allows
        /// round(3.965) = 4 empty rows inside a section.
        /// </summary>
        private double verticalUnbreakingRatio = 0.005;
        private double horizontalUnbreakingRatio = 0.005;

        private int rowFillThreshold;
        private int columnFillThreshold;

        private int verticalGapLimit;
        private int horizontalGapLimit;

        private List<PageMarkup> pageMarkups = new List<PageMarkup>();

        private bool isMulticolumnParagraphsAllowed;

        private ParagraphAbsorberOptions paragraphAbsorberOptions;

        private TextReplaceOptions textReplaceOptions;

        /// <summary>
        /// Initializes new instance of <see cref="ParagraphAbsorber"/> instance and setting <see cref="IsMulticolumnParagraphsAllowed"/> to false
        /// on the default value of Paragraphs search depth.
        /// </summary>
        public ParagraphAbsorber()
        {
            this.isMulticolumnParagraphsAllowed = false;
            textReplaceOptions = new TextReplaceOptions(DraneZo.Text.TextReplaceOptions.Scope.REPLACE_FIRST);
            textReplaceOptions.ReplaceAdjustmentAction = DraneZo.Text.TextReplaceOptions.ReplaceAdjustment.AdjustSpaceWidth;
        }

        /// <summary>
        /// Initializes new instance of <see cref="ParagraphAbsorber"/> instance and setting <see cref="IsMulticolumnParagraphsAllowed"/> to false.
        /// </summary>
        /// <param name="sectionsSearchDepth">
        /// Sets the depth of searching of paragraphs transfering to the previous and next pages.
        /// For proper multipage paragraphs recognition, sets the depth twice of expected page columns number, as the
        /// algorithm searches the end and the beginning of paragraph.
        /// </param>
        public ParagraphAbsorber(int sectionsSearchDepth)
            : this()
        {
            this.sectionsSearchDepth = sectionsSearchDepth;
        }

        /// <summary>
        /// Initializes new instance of <see cref="ParagraphAbsorber"/> instance and setting <see cref="IsMulticolumnParagraphsAllowed"/> to false.
        /// </summary>
        public ParagraphAbsorber(ParagraphAbsorberOptions paragraphAbsorberOptions)
            : this()
        {
            this.paragraphAbsorberOptions = paragraphAbsorberOptions;
        }

        /// <summary>
        /// Initializes new instance of <see cref="ParagraphAbsorber"/> instance and setting <see cref="IsMulticolumnParagraphsAllowed"/> to false.
        /// </summary>
        /// <param name="sectionsSearchDepth">
        /// Sets the depth of searching of paragraphs transfering to the previous and next pages.
        /// For proper multipage paragraphs recognition, sets the depth twice of expected page columns number, as the
        /// algorithm searches the end and the beginning of paragraph.
        /// </param>
        /// <param name="paragraphAbsorberOptions">Additional options.</param>
        public ParagraphAbsorber(int sectionsSearchDepth, ParagraphAbsorberOptions paragraphAbsorberOptions)
            : this()
        {
            this.sectionsSearchDepth = sectionsSearchDepth;
            this.paragraphAbsorberOptions = paragraphAbsorberOptions;
        }

        /// <summary>
        /// Collection of the marked-up pages.
        /// </summary>
        public List<PageMarkup> PageMarkups => pageMarkups;

        /// <summary>
        /// Sets the depth of searching of paragraphs transfering to the previous and next pages.
        /// For proper multipage paragraphs recognition, sets the depth twice of expected page columns number, as the
        /// algorithm searches the end and the beginning of paragraph.
        /// </summary>
        public int SectionsSearchDepth
        {
            get => sectionsSearchDepth;
            set => sectionsSearchDepth = value;
        }

        /// <summary>
        /// Gets or sets the value indicating whether the multipage paragraphs should be joined for whole document or not.
        /// </summary>
        public bool IsMulticolumnParagraphsAllowed
        {
            get => isMulticolumnParagraphsAllowed;
            set
            {
                if (isMulticolumnParagraphsAllowed == value)
                    return;

                if (value)
                    JoinMulticolumnParagraphs();
                else
                    SplitMulticolumnParagraphs();

                isMulticolumnParagraphsAllowed = value;
            }
        }

        /// <summary>
        /// Gets or sets paragraphs absorb options.
        /// </summary>
        public ParagraphAbsorberOptions ParagraphAbsorberOptions
        {
            get => paragraphAbsorberOptions;
            set => paragraphAbsorberOptions = value;
        }

        /// <summary>
        /// Additional text retrival options.
        /// </summary>
        public TextReplaceOptions TextReplaceOptions
        {
            get => textReplaceOptions;
            set => textReplaceOptions = value;
        }

        /// <summary>
        /// Creates a <see cref="PageMarkup"/> for each document page.
        /// If <see cref="IsMulticolumnParagraphsAllowed"/> property is true, the paragraphs
        /// continued on the following pages are joined.
        /// </summary>
        /// <param name="doc">The document to be analyzed.</param>
        public void Visit(Document doc)
        {
            foreach (Page page in doc.Pages)
            {
                this.Visit(page);
            }

            // Joining runs once, after all pages are read, because a page can only be joined to
            // one already in PageMarkups. Visit(Page) alone never joins.
            if (IsMulticolumnParagraphsAllowed)
                JoinMulticolumnParagraphs();
        }

        /// <summary>
        /// Creates the <see cref="PageMarkup"/> of the page and adds it to <see cref="PageMarkups"/>.
        /// </summary>
        public void Visit(Page page)
        {
            PageMarkup pageMarkup;

            if (paragraphAbsorberOptions != null)
            {
                // Once options are given, their overrides stay in these fields for later pages,
                // even after the options are replaced with null.
                verticalUnbreakingRatio = paragraphAbsorberOptions.SectionUnbreakingVerticalOverride;
                horizontalUnbreakingRatio = paragraphAbsorberOptions.SectionUnbreakingHorizontalOverride;

                pageMarkup = new PageMarkup(paragraphAbsorberOptions.SearchRectangle, textReplaceOptions);
            }
            else
            {
                pageMarkup = new PageMarkup(textReplaceOptions);
            }

            // Order matters: AbsorbPage builds the grid and fragments that DetectSections reads,
            // and the filters need the final sections.
            pageMarkup.AbsorbPage(page);

            DetectSections(pageMarkup);

            pageMarkup.ApplySectionFilters();

            // Set start of coordinates to lower-left corner
            Matrix factor = new Matrix();
            // Only a MediaBox off the origin needs the shift. LLX 20 and LLY 30 give a translation
            // of −20, −30.
            if (Math.Abs(pageMarkup.Rectangle.LLX) > 0.0001 || Math.Abs(pageMarkup.Rectangle.LLY) > 0.0001)
            {
                factor = new Matrix(1.0, 0.0, 0.0, 1.0, -1.0 * pageMarkup.Rectangle.LLX,
                                               -1.0 * pageMarkup.Rectangle.LLY);
            }

            foreach (MarkupSection section in pageMarkup.Sections)
            {
                section.hjsz();
                section.hjte(factor);

                foreach (MarkupParagraph p in section.Paragraphs)
                {
                    p.hjsj(page.RotationMatrix.Reverse().Multiply(factor));
                }
            }

            pageMarkups.Add(pageMarkup);
        }

        /// <summary>
        /// Detects well-filled rows and columns in the markup (removes outline).
        /// </summary>
        /// <param name="pageMarkup">The page markup.</param>
        private void DetectSections(PageMarkup pageMarkup)
        {
            // A row or column counts as filled only when its sum of occupied cells exceeds these
            // thresholds, which scale with the grid.
            rowFillThreshold = (int)Math.Round(pageMarkup.GetOccupancyGrid().GetUpperBound(0) * rowFillRatio);
            columnFillThreshold = (int)Math.Round(pageMarkup.GetOccupancyGrid().GetUpperBound(1) * columnFillRatio);

            verticalGapLimit = (int)Math.Round(pageMarkup.GetOccupancyGrid().GetUpperBound(1) * verticalUnbreakingRatio);
            horizontalGapLimit = (int)Math.Round(pageMarkup.GetOccupancyGrid().GetUpperBound(0) * horizontalUnbreakingRatio);

            int i;
            List<MarkupSection> sections;

            double textHeight = pageMarkup.AverageFontSize() * 0.8;
            int minWordBounding = (int)Math.Floor(textHeight);
            // A column gap must be wider than about 0.8 of the average font size so that spaces
            // between words do not split a column. An average of 12 gives floor(9.6) = 9, which
            // overrides round(612 × 0.005) = 3.
            horizontalGapLimit = Math.Max(horizontalGapLimit, minWordBounding);

            // Odd passes split into rows and even passes into columns. Each pass replaces all
            // sections with the pieces cut from the previous ones.
            for (i = 1; i <= sectionsSearchDepth * 2; i++)
            {
                sections = new List<MarkupSection>();

                foreach (MarkupSection source in pageMarkup.Sections)
                {
                    List<MarkupSection> generated = new List<MarkupSection>();
                    if (i % 2 == 1)
                        SplitIntoRows(source, pageMarkup.GetOccupancyGrid(), ref generated);
                    else
                        SplitIntoColumns(source, pageMarkup.GetOccupancyGrid(), ref generated);

                    sections.AddRange(generated);
                }

                pageMarkup.SetSections(sections);
            }

            pageMarkup.SetSections(SortSections(pageMarkup.Sections));
        }

        private void SplitIntoRows(MarkupSection markupSection, byte[,] source, ref List<MarkupSection> result)
        {
            // The section rectangle came from ToRectangle, so flooring and ceiling its
            // epsilon-shrunk bounds give back the same cell indexes.
            int[] bbox = ToCellBounds(markupSection.Rectangle, markupSection.hjsw());

            int x;
            int y;

            bool started;
            int startrow;
            int endrow;

            int noempty;

            int[] line;

            // sums[k] counts the occupied cells in cell row bbox[1] + k across the section's
            // width.
            int[] sums = new int[bbox[3] - bbox[1] + 1];
            for (int i = bbox[0]; i <= bbox[2]; i++)
            {
                for (y = bbox[1]; y <= bbox[3]; y++)
                    sums[y - bbox[1]] += source[i, y];
            }

            startrow = bbox[1];
            endrow = bbox[1];
            started = false;
            noempty = 0;
            for (x = bbox[1]; x <= bbox[3]; x++)
            {
                if (!started)
                {
                    startrow = x;
                    endrow = x;
                }

                // A run of filled rows closes only after more than verticalGapLimit consecutive
                // empty rows. With limit 4, filled rows 10–20 followed by empty rows 21–25 give a
                // section 10–20 once row 25 is reached.
                if (sums[x - bbox[1]] > rowFillThreshold)
                {
                    started = true;
                    endrow = x;
                    noempty = 0;
                    continue;
                }

                noempty++;
                // Empty rows before any filled row only move the start forward.
                if (!started || noempty <= verticalGapLimit)
                    continue;

                // output row
                line = new[] { bbox[0], startrow, bbox[2], endrow };
                result.Add(new MarkupSection(ToRectangle(line, markupSection.hjsw()), markupSection.hjsx(), textReplaceOptions));
                started = false;
            }

            if (!started)
                return;

            line = new[] { bbox[0], startrow, bbox[2], endrow };
            // A run still open at the top edge is kept only if it spans more than one cell.
            if (line[3] - line[1] > 0)
                result.Add(new MarkupSection(ToRectangle(line, markupSection.hjsw()), markupSection.hjsx(), textReplaceOptions));
        }

        private void SplitIntoColumns(MarkupSection markupSection, byte[,] source, ref List<MarkupSection> result)
        {
            int[] bbox = ToCellBounds(markupSection.Rectangle, markupSection.hjsw());

            int x;
            int y;

            bool started;
            int startcol;
            int endcol;

            int noempty;

            int[] line;

            int[] sums = new int[bbox[2] - bbox[0] + 1];
            for (int j = bbox[1]; j <= bbox[3]; j++)
            {
                for (x = bbox[0]; x <= bbox[2]; x++)
                    sums[x - bbox[0]] += source[x, j];
            }

            startcol = bbox[0];
            endcol = bbox[0];
            started = false;
            noempty = 0;
            // This is the same scan as SplitIntoRows, run across the width, with
            // horizontalGapLimit as the gap limit.
            for (y = bbox[0]; y <= bbox[2]; y++)
            {
                if (!started)
                {
                    startcol = y;
                    endcol = y;
                }

                if (sums[y - bbox[0]] > columnFillThreshold)
                {
                    started = true;
                    endcol = y;
                    noempty = 0;
                    continue;
                }

                noempty++;
                if (!started || noempty <= horizontalGapLimit)
                    continue;


                line = new[] { startcol, bbox[1], endcol, bbox[3] };
                result.Add(new MarkupSection(ToRectangle(line, markupSection.hjsw()), markupSection.hjsx(), textReplaceOptions));
                started = false;
            }

            if (!started)
                return;

            line = new[] { startcol, bbox[1], endcol, bbox[3] };
            if (line[2] - line[0] > 0)
                result.Add(new MarkupSection(ToRectangle(line, markupSection.hjsw()), markupSection.hjsx(), textReplaceOptions));
        }

        /// <summary>
        /// Removes sections with repeated positions and sorts the rest from top to bottom, left to right.
        /// </summary>
        /// <param name="sections">Collection of <see cref="MarkupSection"/> to be sorted.</param>
        /// <returns>Filtered and sorted collection of <see cref="MarkupSection"/></returns>
        private List<MarkupSection> SortSections(List<MarkupSection> sections)
        {
            // Null and single-section lists are returned unchanged.
            if (sections == null || sections.Count < 2)
                return sections;

            SortedDictionary<double, MarkupSection> sorted = new SortedDictionary<double, MarkupSection>();
            foreach (MarkupSection s in sections)
            {
                // The key is LLY × 10000 − LLX. Read in descending order, higher sections come
                // first and, at equal LLY, the left one comes first: LLY 500 with LLX 50 gives
                // 4,999,950 and with LLX 300 gives 4,999,700. Of sections sharing a key, only the
                // first one seen is kept.
                double key = s.Rectangle.LLY * 10000 - s.Rectangle.LLX;
                if (!sorted.ContainsKey(key))
                    sorted.Add(key, s);
            }

            List<MarkupSection> result = new List<MarkupSection>();
            MarkupSection[] arr = new MarkupSection[sorted.Count];
            sorted.Values.CopyTo(arr, 0);
            for (int i = arr.Length - 1; i >= 0; i--)
                result.Add(arr[i]);

            return result;
        }

        /// <summary>
        /// Joins marked up pages into multicolumn paragraphs.
        /// </summary>
        private void JoinMulticolumnParagraphs()
        {
            if (this.PageMarkups.Count == 0)
                return;

            // The first page has no previous page, so it only joins across its own columns, and
            // only if it is not already joined.
            this.PageMarkups[0].IsMulticolumnParagraphsAllowed = true;

            for (int i = 1; i < this.PageMarkups.Count; i++)
            {
                PageMarkup current = this.PageMarkups[i];
                PageMarkup prev = this.PageMarkups[i - 1];

                PageMarkup consistentPreviousPage;
                // A previous page is passed only for consecutive page numbers. After a gap, only
                // this page's columns are searched.
                if (current.Number - prev.Number == 1) // I.e. this pages are sequent
                    consistentPreviousPage = prev;
                else
                    consistentPreviousPage = null;

                // Called directly rather than through the page's property, so it runs even on a
                // page that is already joined.
                current.JoinParagraphsFromPrevious(consistentPreviousPage);
            }
        }

        /// <summary>
        /// Reverts multicolumn paragraphs to paragraphs.
        /// </summary>
        private void SplitMulticolumnParagraphs()
        {
            if (this.PageMarkups.Count == 0)
                return;

            this.PageMarkups[0].IsMulticolumnParagraphsAllowed = false;

            for (int i = 1; i < this.PageMarkups.Count; i++)
                this.PageMarkups[i].SplitParagraphsToPrevious(this.PageMarkups[i - 1]);
        }

        /// <summary>
        /// Returns the minimum rectangle in pixels containing specified rectangle in points.
        /// Leftmost and lowest points are processed as floor values, and rightmost and highest points are processed as ceil values.
        /// </summary>
        /// <param name="r">Rectangle specified in user units (1 unit = 1 PT).</param>
        /// <param name="unit">Number of user units in 1 PT.</param>
        /// <returns>The minimum containing rectangle of array of integers is {LowerLeftX, LowerLeftY, UpperRightX, UpperRightY}.</returns>
        internal static int[] ToCellBounds(Rectangle r, double unit)
        {
            // Only unit 1 is supported, and any other value throws NotSupportedException.
            if (Math.Abs(unit - 1) > 0.001)
                throw new NotSupportedException();

            // Lower bounds are floored and clamped at 0, while upper bounds are ceiled and not
            // clamped: 10.3, −2, 100.1, 50 gives {10, 0, 101, 50}.
            int left = Math.Max((int)Math.Floor(r.LLX), 0);
            int bottom = Math.Max((int)Math.Floor(r.LLY), 0);
            int right = (int)Math.Ceiling(r.URX);
            int top = (int)Math.Ceiling(r.URY);

            return new[] { left, bottom, right, top };
        }

        /// <summary>
        /// Converts unit rectangle indexes to bounding box retaining original values.
        /// </summary>
        /// <param name="bbox">Integer coordinates of leftmost pixel center (indexes by x) and lowermost pixel center (y);
        /// integer coordinates of rightmost pixel center (indexes by x) and topmost pixel center (y)</param>
        /// <param name="unit">Pixel size.</param>
        /// <returns>Rectangle slightly inside the given cell bounds.</returns>
        internal static Rectangle ToRectangle(int[] bbox, double unit)
        {
            if (Math.Abs(unit - 1) > 0.001)
                throw new NotSupportedException();

            // The epsilon keeps the rectangle inside its cells, so ToCellBounds maps it back to
            // the same indexes: 10 + 1e-6 floors to 10, and 20 − 1e-6 ceils to 20.
            double epsilon = 0.000001;
            double x = bbox[0] + epsilon;
            double y = bbox[1] + epsilon;
            double u = bbox[2] - epsilon;
            double v = bbox[3] - epsilon;

            return new Rectangle(x, y, u, v, true);
        }

        /// <summary>
        /// Converts one-point vertical offset to estimated array index.
        /// </summary>
        /// <param name="offset">The vertical offset in points.</param>
        /// <param name="unit">Size of the unit markup parts in points.</param>
        /// <returns>The count of <paramref name="unit"/> rows that is quant to an point offset.</returns>
        internal static int ToColumnIndex(double offset, double unit)
        {
            if (Math.Abs(unit - 1) > 0.001)
                throw new NotSupportedException();

            // Floors and clamps at 0: 72.9 gives 72, and −3.5 gives 0.
            int integer = Math.Max((int)Math.Floor(offset), 0);
            return integer;
        }

        /// <summary>
        /// Returns true if the character is not a ligature and is not a lowercase letter.
        /// </summary>
        /// <param name="c">Checked character.</param>
        /// <returns>True if the character is neither a ligature nor a lowercase letter.</returns>
        internal static bool IsRegularLetterForm(char c)
        {
            // ToUpperInvariant(c) == c holds for uppercase letters and for characters without
            // case, so only lowercase letters and the excluded range return false.
            return !(c >= 64256 && c <= 64279) && char.ToUpperInvariant(c) == c;
        }
    }
}
