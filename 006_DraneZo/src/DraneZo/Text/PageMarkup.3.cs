using System;
using System.Collections.Generic;

namespace DraneZo.Text
{
    /// <summary>
    /// Markup for the single page. It includes separation of the text of the page into paragraphs.
    /// </summary>
    public sealed class PageMarkup
    {
        private int number;
        private Rectangle rectangle;
        private readonly Rectangle searchRectangle;
        private bool isMulticolumnParagraphsAllowed;
        private TextReplaceOptions textReplaceOptions;
        /// <summary>
        /// One byte per 1 × 1 cell, set to 1 where a fragment lies. AbsorbPage sizes it from the
        /// MediaBox, so it is null before that call.
        /// </summary>
        private byte[,] occupancyGrid;
        /// <summary>
        /// Cell size in points. ToCellBounds, ToRectangle and ToColumnIndex throw
        /// NotSupportedException for any value other than 1.
        /// </summary>
        private int unit = 1;
        private List<MarkupSection> sections = new List<MarkupSection>();
        private readonly List<MarkupParagraph> paragraphs = new List<MarkupParagraph>();
        private readonly List<TextFragment> textFragments = new List<TextFragment>();
        /// <summary>
        /// Holds paragraphs that JoinParagraphsFromPrevious removed from this page's sections.
        /// SplitParagraphsToPrevious puts them back and empties the list.
        /// </summary>
        private List<MarkupParagraph> absorbedParagraphs = new List<MarkupParagraph>();

        internal PageMarkup(TextReplaceOptions textReplaceOptions)
        {
            this.textReplaceOptions = textReplaceOptions;
        }

        internal PageMarkup(Rectangle searchRectangle, TextReplaceOptions textReplaceOptions)
            : this(textReplaceOptions)
        {
            this.searchRectangle = searchRectangle;
        }

        /// <summary>
        /// Page number of this <see cref="PageMarkup"/>.
        /// </summary>
        public int Number => number;

        /// <summary>
        /// Rectangle of page containing this <see cref="PageMarkup"/>.
        /// </summary>
        public Rectangle Rectangle => rectangle;

        /// <summary>
        /// Collection of the sections containing on this <see cref="PageMarkup"/>.
        /// </summary>
        public List<MarkupSection> Sections => sections;

        internal void SetSections(List<MarkupSection> sections)
        {
            this.sections = sections;
        }

        /// <summary>
        /// Collection of the <see cref="MarkupParagraph">paragraphs</see> of this <see cref="PageMarkup"/>.
        /// </summary>
        public List<MarkupParagraph> Paragraphs => paragraphs;

        /// <summary>
        /// Gets the paragraphs moved from this page to the paragraphs of the previous ones.
        /// </summary>
        internal List<MarkupParagraph> GetAbsorbedParagraphs() => absorbedParagraphs;

        /// <summary>
        /// Collection of all <see cref="TextFragment">TextFragments</see> of this <see cref="PageMarkup"/>.
        /// </summary>
        public List<TextFragment> TextFragments => textFragments;

        /// <summary>
        /// Gets or sets a value indicating whether the paragraphs can be transferred from this page markup
        /// (and the paragraphs can be joined into multi-colum paragraphs).
        /// </summary>
        public bool IsMulticolumnParagraphsAllowed
        {
            get => isMulticolumnParagraphsAllowed;
            set
            {
                // The early return keeps a repeated true from moving the page's first paragraphs a
                // second time.
                if (isMulticolumnParagraphsAllowed == value)
                    return;

                // No previous page is given through the property, so a join here only looks at
                // columns of this page.
                if (value)
                    JoinParagraphsFromPrevious(null);
                else
                    SplitParagraphsToPrevious(null);

                isMulticolumnParagraphsAllowed = value;
            }
        }

        /// <summary>
        /// Gets the grid of the page cells occupied by <see cref="TextFragment">TextFragments</see>.
        /// </summary>
        internal byte[,] GetOccupancyGrid() => occupancyGrid;

        /// <summary>
        /// Calculates value of sections property from textfragments information.
        /// </summary>
        internal void AbsorbPage(Page page)
        {
            this.number = page.Number;
            this.rectangle = page.MediaBox;

            int[] bbox = ParagraphAbsorber.ToCellBounds(rectangle, unit);
            // Indexes run up to the ceiling of URX and URY inclusive, hence the +1. A 612 × 792
            // MediaBox at the origin gives a 613 × 793 grid.
            occupancyGrid = new byte[bbox[2] + 1, bbox[3] + 1];

            TextFragmentAbsorber abs = new TextFragmentAbsorber();

            // Without a search rectangle the absorber reads the whole page.
            if (this.searchRectangle != null)
            {
                var options = new TextSearchOptions(searchRectangle);
                abs.TextSearchOptions = options;
            }

            page.Accept(abs);

            // Fragment positions go through the reversed page rotation so that rows and columns
            // are found in upright page coordinates.
            Matrix rotationMatrix = page.RotationMatrix.Reverse();

            // page.Rotatation is accounted in the following functions.
            FillTextFragments(abs.TextFragments, rotationMatrix);
            // Must follow FillTextFragments, since it marks cells only for the fragments kept
            // there.
            MarkOccupiedCells(rotationMatrix);

            // The page starts as one section covering the whole MediaBox, which DetectSections
            // splits later.
            sections.Add(new MarkupSection(rectangle, rotationMatrix, textReplaceOptions));
        }

        /// <summary>
        /// Fills <see cref="TextFragments"/> collection coordinate-sorted with <see cref="TextFragmentAbsorber"/>.
        /// </summary>
        private void FillTextFragments(TextFragmentCollection fragmentCollection, Matrix rotationMatrix)
        {
            SortedDictionary<double, List<TextFragment>> sorted = new SortedDictionary<double, List<TextFragment>>();

            // Fragments are grouped into rows by their vertical position.
            foreach (TextFragment fragment in fragmentCollection)
            {
                double y = rotationMatrix.Transform(new Point(fragment.Position.XIndent, fragment.Position.YIndent)).Y;

                // A fragment joins the first existing row whose key is within 1 point of its Y,
                // and the key stays the Y of that row's first fragment. With a row at 100.0, a
                // fragment at 100.8 joins it, but one at 101.5 starts a new row because it is
                // compared with 100.0, not 100.8.
                double actualKey = y;
                foreach (double d in sorted.Keys)
                {
                    if (Math.Abs(d - actualKey) <= 1)
                    {
                        actualKey = d;
                        break;
                    }
                }

                if (!sorted.TryGetValue(actualKey, out List<TextFragment> list))
                {
                    list = new List<TextFragment>();
                    sorted[actualKey] = list;
                }

                list.Add(fragment);
            }

            // SortedDictionary yields rows in ascending Y, so textFragments ends up ordered by
            // row, then by transformed X.
            foreach (var row in sorted)
            {
                List<TextFragment> fragmentRow = row.Value;
                // If there is only one fragment in the row - it is considered as whitespace.
                // We do not process whitespaces at the start or at the end
                if (fragmentRow.Count == 1 && String.IsNullOrWhiteSpace(fragmentRow[0].Text))
                    continue;

                fragmentRow.Sort(new TransformedXComparer(rotationMatrix));

                int first = 0;
                // When a row holds only whitespace, first passes last and nothing from that row is
                // kept.
                while (first < fragmentRow.Count && String.IsNullOrWhiteSpace(fragmentRow[first].Text))
                    first++;
                int last = fragmentRow.Count - 1;
                while (last >= first && String.IsNullOrWhiteSpace(fragmentRow[last].Text))
                    last--;

                // We process only actual fragments from whitespaces between them
                for (int i = first; i <= last; i++)
                {
                    TextFragment fragment = fragmentRow[i];

                    if (String.IsNullOrWhiteSpace(fragment.Text))
                    {
                        // We do not process whitespace fragments on the sides.
                        if (i > first && i < last)
                        {
                            // Because i < last, a next element always exists. An inner space is
                            // kept only if the next fragment is not "-" and starts within three
                            // times the size taken from the segment, e.g. 30 points for 10.
                            TextFragment next = fragmentRow[i + 1];
                            double fontSize = fragment.Segments[1].hkqc();
                            if (next.Text != "-" &&
                                rotationMatrix.Transform(new Point(next.Position.XIndent, next.Position.YIndent)).X -
                                rotationMatrix.Transform(new Point(fragment.Position.XIndent, fragment.Position.YIndent)).X <= fontSize * 3)
                            {
                                textFragments.Add(fragment);
                            }
                        }
                    }
                    else
                    {
                        textFragments.Add(fragment);
                    }
                }
            }
        }

        /// <summary>
        /// Passes the <see cref="PageMarkup.TextFragments"/> collection through the filters
        /// of the sections of the page.
        /// </summary>
        internal void ApplySectionFilters()
        {
            // Each section filters the list returned by the section before it, so section order
            // changes the result.
            List<TextFragment> lines = textFragments;

            foreach (MarkupSection s in sections)
                lines = s.hjsy(lines);
        }

        /// <summary>
        /// Calculates the average height of a letter on the page.
        /// </summary>
        /// <returns>the average height of a letter on the page.</returns>
        internal double AverageFontSize()
        {
            double total = 0;
            int ignored = 0;

            // An empty or missing list gives 0. DetectSections then applies no font-based floor to
            // the column gap.
            if (textFragments == null || textFragments.Count == 0)
                return 0;

            foreach (TextFragment fragment in textFragments)
            {
                // Fragments with no text state, and those matched by the angle test against 90,
                // are left out of the average.
                if (fragment.TextState == null || AngleHelper.covq(fragment.TextState.Rotation % 180, 90, 0.1))
                    ignored++;
                else
                    total += fragment.TextState.FontSize;
            }

            // This is integer division. With 5 fragments, 3 ignored already exceeds 5 / 2 = 2 and
            // the result is 0, so mostly rotated text gives no average.
            if (ignored > (textFragments.Count / 2))
                return 0;

            // At least one fragment is counted here, so the divisor is never zero.
            return total / (textFragments.Count - ignored);
        }

        /// <summary>
        /// Connects marked-up pages in one multicolumn paragraph.
        /// </summary>
        internal void JoinParagraphsFromPrevious(PageMarkup previous)
        {
            MarkupParagraph firstParagraph = null;
            foreach (var section in Sections)
            {
                if (section.Paragraphs.Count == 0)
                    continue;

                firstParagraph = section.Paragraphs[0];
                // Text[0] assumes the paragraph text is not empty. Only a paragraph that starts
                // with a letter can continue another one.
                if (!Char.IsLetter(firstParagraph.Text[0]))
                    continue;

                MarkupSection firstSection = section;
                // A lowercase first letter, or one in the excluded ligature range, marks a
                // continuation. An uppercase one keeps the paragraph on its own.
                if (!ParagraphAbsorber.IsRegularLetterForm(firstParagraph.Text[0]))
                {
                    // A host is looked for first in earlier columns of this page, left of this
                    // section with a 10-point margin. Only if none is found is the whole previous
                    // page searched.
                    var prevParagraphs = GetParagraphsLeftOf(this, firstSection.Rectangle.LLX - 10);

                    if (prevParagraphs.Count == 0)
                    {
                        if (previous != null)
                            prevParagraphs = GetParagraphsLeftOf(previous, previous.Rectangle.URX);
                    }

                    foreach (var prev in prevParagraphs)
                    {
                        // Candidates rejected by the check on their last line are skipped. The
                        // first accepted one, in GetParagraphsLeftOf order, takes the paragraph,
                        // and the search stops.
                        if (MarkupSection.hjtt(MarkupSection.hjub(prev.Lines[prev.Lines.Count - 1], true)))
                            continue;

                        prev.Fragments.AddRange(firstParagraph.Fragments);
                        prev.Lines.AddRange(firstParagraph.Lines);

                        if (prev.SecondaryPoints == null) prev.hjsf(new List<Point[]>());
                        prev.SecondaryPoints.Add(firstParagraph.Points);

                        if (prev.ContinuationPageNumbers == null) prev.hjsg(new List<int>());
                        prev.ContinuationPageNumbers.Add(Number);

                        prev.hjsh(String.Empty);

                        // The moved paragraph is kept in absorbedParagraphs so
                        // SplitParagraphsToPrevious can put it back at the front of a section.
                        firstSection.Paragraphs.Remove(firstParagraph);
                        absorbedParagraphs.Add(firstParagraph);
                        break;
                    }
                }
            }

            // This sets the field, not the property, so the setter does not call this method
            // again.
            isMulticolumnParagraphsAllowed = true;
        }

        /// <summary>
        /// Separates marked-up pages.
        /// </summary>
        internal void SplitParagraphsToPrevious(PageMarkup previous)
        {
            MarkupParagraph previousParentParagraph = null;
            foreach (var del in absorbedParagraphs)
            {
                // An absorbed paragraph without fragments is not restored, and the Clear below
                // drops it.
                if (del.Fragments.Count == 0)
                    continue;

                previousParentParagraph = del;

                List<TextFragment> previousParagraph = del.Lines[0];
                if (previous != null)
                {
                    foreach (MarkupSection prevSection in previous.Sections)
                    {
                        foreach (MarkupParagraph paragraph in prevSection.Paragraphs)
                        {
                            if (paragraph.Lines.Contains(previousParagraph))
                            {
                                foreach (var line in previousParentParagraph.Lines)
                                {
                                    paragraph.Lines.Remove(line);
                                    foreach (var fragment in line)
                                    {
                                        paragraph.Fragments.Remove(fragment);
                                    }
                                    paragraph.hjsl();
                                    paragraph.hjsh(String.Empty);
                                }

                                paragraph.hjsf(null);
                                paragraph.hjsg(null);
                            }
                        }
                    }
                }
                foreach (MarkupSection section in Sections)
                {
                    foreach (MarkupParagraph paragraph in section.Paragraphs)
                    {
                        // Lines are lists, so Contains matches only the same line object added by
                        // the join, not a line with equal content.
                        if (paragraph.Lines.Contains(previousParagraph))
                        {
                            foreach (var line in previousParentParagraph.Lines)
                            {
                                paragraph.Lines.Remove(line);
                                foreach (var fragment in line)
                                {
                                    paragraph.Fragments.Remove(fragment);
                                }
                                paragraph.hjsl();
                                paragraph.hjsh(String.Empty);
                            }

                            paragraph.hjsf(null);
                            paragraph.hjsg(null);
                        }
                    }

                    var pr = new Rectangle(previousParentParagraph.Points[0].X, previousParentParagraph.Points[0].Y,
                        previousParentParagraph.Points[0].X, previousParentParagraph.Points[0].Y, true);

                    if (section.Rectangle.ContainsRotated(pr, 0))
                    {
                        // The paragraph goes back at index 0, where the join took it from, in the
                        // section that contains its first point.
                        section.Paragraphs.Insert(0, previousParentParagraph);
                    }
                }
            }

            // Cleared so that a repeated split finds nothing to restore.
            absorbedParagraphs.Clear();
            isMulticolumnParagraphsAllowed = false;
        }
        /// <summary>
        /// Marks the grid cells covered by the text fragments of the page.
        /// </summary>
        /// <param name="rotationMatrix">Initial document rotation matrix.</param>
        private void MarkOccupiedCells(Matrix rotationMatrix)
        {
            foreach (TextFragment fragment in textFragments)
            {
                // ToCellBounds clamps the low bounds to 0 and the lines below clamp the high ones
                // to the grid edge, so text beyond the page marks border cells instead of
                // throwing. An X span of 100.2 to 150.7 marks columns 100 to 151 inclusive.
                int[] fragbbox = ParagraphAbsorber.ToCellBounds(rotationMatrix.Transform(fragment.Rectangle), unit);

                for (int i = fragbbox[0]; i <= fragbbox[2]; i++)
                {
                    for (int j = fragbbox[1]; j <= fragbbox[3]; j++)
                    {
                        int x = Math.Min(i, GetOccupancyGrid().GetUpperBound(0));
                        int y = Math.Min(j, GetOccupancyGrid().GetUpperBound(1));

                        GetOccupancyGrid()[x, y] = 1;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the paragraphs of the page that start left of the given X coordinate, sorted by their position.
        /// </summary>
        /// <param name="markup">Page for search</param>
        /// <param name="xMax">X coordinate of the right border that paragraphs must to cross</param>
        private List<MarkupParagraph> GetParagraphsLeftOf(PageMarkup markup, double xMax)
        {
            List<MarkupParagraph> result = new List<MarkupParagraph>();

            SortedDictionary<double, MarkupParagraph> sorted = new SortedDictionary<double, MarkupParagraph>();

            foreach (MarkupSection prevSect in markup.Sections)
            {
                if (prevSect.Rectangle.LLX > xMax)
                    continue;

                foreach (MarkupParagraph prevPar in prevSect.Paragraphs)
                {
                    double xOnTop = prevPar.Points[0].X;

                    if (xOnTop > xMax)
                        continue;

                    int left = ParagraphAbsorber.ToColumnIndex(xOnTop, unit);
                    int xDelta = (GetOccupancyGrid().GetUpperBound(0) - left) / 20;

                    // The key orders by 20-point bands counted from the right edge of this page's
                    // grid, then by floored Y, then by floored X. With grid bound 612, X 72.4 and
                    // Y 700.9: left = 72, xDelta = 540 / 20 = 27, key = 2,707,000,072. Bands
                    // nearer the right edge come first.
                    double key = 100000000.0 * xDelta + 10000 * Math.Floor(prevPar.Points[0].Y) +
                                 Math.Floor(xOnTop);

                    // Two paragraphs with the same key make Add throw ArgumentException.
                    sorted.Add(key, prevPar);
                }
            }

            result.AddRange(sorted.Values);
            return result;
        }

        private sealed class TransformedXComparer : IComparer<TextFragment>
        {
            private readonly Matrix rotationMatrix;

            /// <summary>
            /// Creates TextFragment comparer which takes into account document rotation.
            /// </summary>
            /// <param name="rotationMatrix">Document.RotationMatrix of the page with
            /// compared <see cref="TextFragment"/>-s.</param>
            internal TransformedXComparer(Matrix rotationMatrix)
            {
                this.rotationMatrix = rotationMatrix;
            }

            public int Compare(TextFragment left, TextFragment right)
            {
                // Null fragments sort before all others.
                if (left == null && right == null)
                    return 0;
                if (left == null)
                    return -1;
                if (right == null)
                    return 1;

                double lx = rotationMatrix.Transform(new Point(left.Position.XIndent, left.Position.YIndent)).X;
                double rx = rotationMatrix.Transform(new Point(right.Position.XIndent, right.Position.YIndent)).X;

                return lx.CompareTo(rx);
            }
        }
    }
}
