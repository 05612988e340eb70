using System;
using System.Collections.Generic;

namespace DraneZo.Text
{
    /// <summary>
    /// The main purpose of this class is to carry out the markup of a page into
    /// paragraphs and fragments.
    /// </summary>
    public sealed  class PageMarkup
    {
        /// <summary>
        /// Variable contains the page number
        /// </summary>
        private int pageNumber;

        /// <summary>
        /// Variable contains the page's MediaBox
        /// </summary>
        private Rectangle pageRect;

        /// <summary>
        /// Variable contains the Rectangle that defines the page area in which the text on the page should be located
        /// </summary>
        private readonly Rectangle rectangleFilter;

        /// <summary>
        /// isMulticolumnParagraphsAllowed - boolean flag that denotes whether it is allowed to search
        /// for the multicolumn paragraphs spanning across more than one page.
        /// </summary>
        private bool isMulticolumnParagraphsAllowed;

        /// <summary>
        /// A variable of the <see cref="TextReplaceOptions">TextReplaceOptions</see> type, which defines 
        /// the action to perform on the replaced text to adjust for the new string.
        /// </summary>
        private TextReplaceOptions textReplaceOptions;

        /// <summary>
        /// The array of unsigned byte values denoting the page's bitmap. Each element represents one
        /// unit square of the page's area.
        /// If the element is equal to 0 - it means that the corresponding area of the page is empty 
        /// of any text. If it is equal to 1 - there is some text in the area.
        /// </summary>
        private byte[,] pageBitmap;

        /// <summary>
        /// The resolution for bitmap used in splitting the page into sections.
        /// </summary>
        private int bitmapResolution = 1;

        /// <summary>
        /// Variable contains the collection of the SectionMarkups found on the page. 
        /// </summary>
        private List<MarkupSection> sections = new List<MarkupSection>();

        /// <summary>
        /// Variable contains the collection of the already identified paragraphs.
        /// </summary>
        private readonly List<MarkupParagraph> paragraphs = new List<MarkupParagraph>();

        /// <summary>
        /// Variable contains collection of the TextFragments that belong to the page under consideration.
        /// </summary>
        /// <remarks>
        /// The collection includes TextFrgments from all sections.
        /// </remarks>
        private readonly List<TextFragment> textFragments = new List<TextFragment>();

        /// <summary>
        /// Variable contains the final collection of the TextFragments that belong to the page under consideration.
        /// </summary>
        private readonly List<TextFragment> finalTextFragments = new List<TextFragment>();

        /// <summary>
        /// List of MarkupParagraphs that span across more than one page.
        /// </summary>
        private List<MarkupParagraph> multicolumnParagraphs = new List<MarkupParagraph>();

        /// <summary>
        /// The constructor of the <see cref="PageMarkup">PageMarkup</see> class
        /// </summary>
        /// <param name="textReplaceOptions">Instance of the <see cref="TextReplaceOptions">TextReplaceOptions</see> class </param>
        internal PageMarkup(TextReplaceOptions textReplaceOptions)
        {
            this.textReplaceOptions = textReplaceOptions;
        }

        /// <summary>
        /// The constructor of the <see cref="PageMarkup">PageMarkup</see> class
        /// </summary>
        /// <param name="rectangle">
        /// See <see cref="ParagraphAbsorberOptions.SearchRectangle">SearchRectangle</see> for the details.
        /// </param>
        /// <param name="textReplaceOptions">Instance of the <see cref="TextReplaceOptions">TextReplaceOptions</see> class </param>
        internal PageMarkup(Rectangle rectangle, TextReplaceOptions textReplaceOptions) : this(textReplaceOptions)
        {
            this.rectangleFilter = rectangle;
        }

        /// <summary>
        /// The property returns the <see cref="PageMarkup">page's</see>index.
        /// </summary>
        public int Number { get { return this.pageNumber; } }

        /// <summary>
        /// The property returns the <see cref="PageMarkup">page's</see> <see cref="Rectangle">MediaBox.</see>
        /// </summary>
        public Rectangle Rectangle { get { return this.pageRect; } }

        /// <summary>
        /// Get the list of the <see cref="MarkupSection">MarkupSection</see> found by
        /// the <see cref="PageMarkup">PageMarkup</see> class for this page
        /// </summary>
        public List<MarkupSection> Sections { get { return this.sections; } }

        /// <summary>
        /// Set the list of the <see cref="MarkupSection">MarkupSection</see> found by
        /// the <see cref="PageMarkup">PageMarkup</see> class for this page
        /// </summary>
        internal void SetSections(List<MarkupSection> value) { sections = value; }

        /// <summary>
        /// Get the list of the already identified <see cref="MarkupParagraph">MarkupParagraphs</see>
        /// </summary>
        public List<MarkupParagraph> Paragraphs { get { return this.paragraphs; } }

        /// <summary>
        /// Get the list of the <see cref="MarkupParagraph">MarkupParagraphs</see> of this page that were merged
        /// into paragraphs of the previous pages
        /// </summary>
        internal List<MarkupParagraph> GetMergedParagraphs() { return this.multicolumnParagraphs;}

        /// <summary>
        /// Get the collection of the <see cref="TextFragment">TextFragments</see> found by <see cref="TextFragmentAbsorber">TextFragmentAbsorber</see>
        /// for this page
        /// </summary>
        public List<TextFragment> TextFragments { get { return this.textFragments; } }

        /// <summary>
        /// Get/set the boolean flag isMulticolumnParagraphsAllowed.
        /// </summary>
        public bool IsMulticolumnParagraphsAllowed
        {
            get { return isMulticolumnParagraphsAllowed; }
            set
            {
                if (isMulticolumnParagraphsAllowed != value)
                {
                    if (value)
                    MergeWithPrevious(null);
                    else
                    UnmergeParagraphs(null);
                    
                    isMulticolumnParagraphsAllowed = value;
                }
            }
        }

        internal byte[,] GetOccupancyGrid() { return this.pageBitmap; }

        /// <summary>
        /// This method performs the page's markup.
        /// </summary>
        /// <param name="page">
        /// The <see cref="Page">Page</see> instance
        /// </param>
        internal void ProcessPage(Page page)
        {
            //Fill in the page's variables
            pageNumber = page.Number;
            pageRect = page.MediaBox;

            //Create a bitmap for storing the layout information of the page
            int[] pageBitMapIntRectangle = ParagraphAbsorber.ToGridBounds(pageRect, bitmapResolution);
            pageBitmap = new byte[pageBitMapIntRectangle[2] + 1, pageBitMapIntRectangle[3] + 1];

            TextFragmentAbsorber textFragmentAbsorber = new TextFragmentAbsorber();
            if (rectangleFilter != null)
                    textFragmentAbsorber.TextSearchOptions = new TextSearchOptions(rectangleFilter);

            //Accept a TextAbsorber  visitor into the page to get all fragments
            page.Accept(textFragmentAbsorber);

            Matrix rotationMatrix = page.RotationMatrix.Reverse();

            //Get the list of the TextFragment objects on the page
            GetListOfTextFragmentsFromPage(textFragmentAbsorber.TextFragments, rotationMatrix);

            FillBitmapWithTextFragments(rotationMatrix);

            sections.Add(new MarkupSection(pageRect, rotationMatrix, this.textReplaceOptions));
        }

        private void GetListOfTextFragmentsFromPage(TextFragmentCollection textFragCollection, Matrix rotationMatrix)
        {
            double tolerance = 1;
            double yKey;
            TextFragment fragment;

            SortedDictionary<double, List<TextFragment>> buckets = new SortedDictionary<double, List<TextFragment>>();

            foreach (TextFragment ctf in textFragCollection)
            {
                fragment = ctf;
                double y = rotationMatrix.Transform(new Point(fragment.Position.XIndent, fragment.Position.YIndent)).Y;

                yKey = y;
                foreach (double key in buckets.Keys)
                {
                    if (Math.Abs(key - yKey) <= tolerance)
                    {
                        yKey = key;
                        break;
                    }
                }

                if (!buckets.TryGetValue(yKey, out List<TextFragment> list))
                {
                    list = new List<TextFragment>();
                    buckets[yKey] = list;
                }
                list.Add(fragment);
            }

            foreach (KeyValuePair<double, List<TextFragment>> bucket in buckets)
            {
                List<TextFragment> list = bucket.Value;

                // Пропускаем строки, состоящие только из пробелов (одного или нескольких)
                if (list.Count == 1 && string.IsNullOrWhiteSpace(list[0].Text))
                    continue;

                list.Sort(new XOrderComparer(rotationMatrix));

                // Отбрасываем пробелы в начале и конце
                int start = 0;
                while (start < list.Count && string.IsNullOrWhiteSpace(list[start].Text))
                    start++;
                int end = list.Count - 1;
                while (end >= start && string.IsNullOrWhiteSpace(list[end].Text))
                    end--;

                for (int i = start; i <= end; i++)
                {
                    TextFragment currentFragment = list[i];

                    if (string.IsNullOrWhiteSpace(currentFragment.Text))
                    {
                        // Оставляем внутренний пробел только если он не слишком широкий
                        if (i > start && i < end)
                        {
                            TextFragment next = list[i + 1];
                            double avgCharWidth = currentFragment.Segments[1].GetSymbolKerning();
                            if (next.Text != " " && (rotationMatrix.Transform(new Point(next.Position.XIndent, next.Position.YIndent)).X -
                                rotationMatrix.Transform(new Point(currentFragment.Position.XIndent, currentFragment.Position.YIndent)).X) <= avgCharWidth * 3)
                                textFragments.Add(currentFragment);
                        }
                        // Внешние пробелы отбрасываем
                    }
                    else
                    {
                        textFragments.Add(currentFragment);
                    }
                }
            }
        }


        /// <summary>
        /// The method filters the collection of the text fragments valid for each section
        /// </summary>
        internal void FilterSectionFragments()
        {
            List<TextFragment> list = textFragments;
            foreach (MarkupSection section in sections)
            {
                List<TextFragment> list2 = section.FilterFragments(list);
                list = list2;
            }
        }

        //Get average text fragment size in points
        internal double GetAverageFontSize()
        {
            double size = 0;
            int count = 0; // The number of text fragments without text state or rotated by 90 or -90 degrees
            if (textFragments == null || textFragments.Count == 0)
                return 0;

            foreach (TextFragment fragment in textFragments)
            {
                if (fragment.TextState == null || PdfUtility.AreEqualWithinTolerance((fragment.TextState.Rotation % 180), 90, 0.1))
                    count++;
                else
                    size += fragment.TextState.FontSize;
            }
            if (count > textFragments.Count / 2)
                return 0;

            return size / (textFragments.Count - count);
        }

        #region Methods for working with multicolumn paragraphs
        /// <summary>
        /// The method finds the multicolumn paragraphs that overlap between this page and the 
        /// previous page. For each section it finds the matching paragraph, removes it from its list of paragraphs 
        /// and places it in the multicolumnParagraphs list maintained on the <see cref="PageMarkup">PageMarkup</see> 
        /// class level.
        /// </summary>
        /// <param name="previousPageMarkup">A PageMarkup instance associated with the previous page.</param>
        internal void MergeWithPrevious(PageMarkup previousPageMarkup)
        {
            MarkupSection thisSection;

            foreach (MarkupSection ms in Sections)
            {
                thisSection = ms;

                if (thisSection.Paragraphs.Count == 0)
                    continue;

                MarkupParagraph firstParagraph = thisSection.Paragraphs[0];
                if (!char.IsLetter(firstParagraph.Text[0]))
                    continue;
            
                //If the first letter in the paragraph is not obviously the beginning of the paragraph
                //switch to the previous paragraph
                if (!ParagraphAbsorber.IsUpperCase(firstParagraph.Text[0]))
                {
                    List<MarkupParagraph> previousPageParagraphs = GetParagraphsOnPreviousPage(this, thisSection.Rectangle.LLX - (10));

                    //If there are no paragraphs on this page, switch to the previous page
                    if (previousPageParagraphs.Count == 0)
                    {
                        if (previousPageMarkup!=null)
                            previousPageParagraphs = GetParagraphsOnPreviousPage(previousPageMarkup, previousPageMarkup.Rectangle.URX);
                    }
                    
                    foreach (MarkupParagraph paragraphOnPreviousPage in previousPageParagraphs)
                    {
                        if (!MarkupSection.IsTerminalChar(MarkupSection.GetEdgeNonWhitespaceChar(
                                paragraphOnPreviousPage.Lines[paragraphOnPreviousPage.Lines.Count - 1], true)))
                        {
                            paragraphOnPreviousPage.Fragments.AddRange(firstParagraph.Fragments);
                            paragraphOnPreviousPage.Lines.AddRange(firstParagraph.Lines);

                            if (paragraphOnPreviousPage.SecondaryPoints == null)
                                paragraphOnPreviousPage.SetSecondaryPoints(new List<Point[]>());
                            paragraphOnPreviousPage.SecondaryPoints.Add(firstParagraph.Points);
                            if (paragraphOnPreviousPage.ContinuationPageNumbers == null)
                                paragraphOnPreviousPage.SetContinuationPageNumbers(new List<int>());
                            paragraphOnPreviousPage.ContinuationPageNumbers.Add(Number);
                            paragraphOnPreviousPage.SetText(string.Empty);
                            thisSection.Paragraphs.Remove(firstParagraph);
                            multicolumnParagraphs.Add(firstParagraph);

                            break;
                        }
                    }
                }
            }
            isMulticolumnParagraphsAllowed = true;
        }

        /// <summary>
        /// Revert the action of the method MergeWithPrevious
        /// </summary>
        /// <param name="previousPageMarkup">A PageMarkup instance associated with the previous page. If the 
        /// method MergeWithPrevious for the current page was invoked with a null
        /// previousPageMarkup parameter, the previousPageMarkup parameter here should be also null.</param>
        internal void UnmergeParagraphs(PageMarkup previousPageMarkup)
        {
            MarkupParagraph firstParagraph;
            foreach (MarkupParagraph mp in multicolumnParagraphs)
            {
                firstParagraph = mp;
                if (firstParagraph.Fragments.Count == 0)
                    continue;

                List<TextFragment> firstLine = firstParagraph.Lines[0];

                if (previousPageMarkup != null)
                {
                    foreach (MarkupSection previousSection in previousPageMarkup.Sections)
                    {
                        foreach (MarkupParagraph previousParagraph in previousSection.Paragraphs)
                        {
                            if (previousParagraph.Lines.IndexOf(firstLine) < 0)
                                continue;

                            foreach (List<TextFragment> lst in firstParagraph.Lines)
                            {
                                previousParagraph.Lines.Remove(lst);
                                foreach (TextFragment fr in lst)
                                    previousParagraph.Fragments.Remove(fr);
                            }
                            previousParagraph.ComputePoints();
                            previousParagraph.SetText(string.Empty);
                            previousParagraph.SetSecondaryPoints(null);
                            previousParagraph.SetContinuationPageNumbers(null);
                        }
                    }
                }

                foreach (MarkupSection thisSection in Sections)
                {
                    foreach (MarkupParagraph thisParagraph in thisSection.Paragraphs)
                    {
                        int index = thisParagraph.Lines.IndexOf(firstLine);
                        if (index < 0)
                            continue;

                        foreach (List<TextFragment> lst in firstParagraph.Lines)
                        {
                            thisParagraph.Lines.Remove(lst);
                            foreach (TextFragment fr in lst)
                                thisParagraph.Fragments.Remove(fr);

                            thisParagraph.ComputePoints();

                            thisParagraph.SetText(string.Empty);
                        }
                        thisParagraph.SetSecondaryPoints(null);
                        thisParagraph.SetContinuationPageNumbers(null);
                    }

                    Rectangle rectangle = new Rectangle(firstParagraph.Points[0].X, firstParagraph.Points[0].Y,
                                      firstParagraph.Points[0].X, firstParagraph.Points[0].Y, true);

                    if (thisSection.Rectangle.IsRotatedInside(rectangle, 0))
                    {
                        thisSection.Paragraphs.Insert(0, firstParagraph);
                    }
                }
            }
            multicolumnParagraphs.Clear();
            isMulticolumnParagraphsAllowed = false;
        }

        private void FillBitmapWithTextFragments(Matrix rotationMatrix)
        {
            int[] intFragRectangle;
            TextFragment frag;
            for (int i = 0; i < textFragments.Count; i++)
            {
                frag = textFragments[i];
                intFragRectangle = ParagraphAbsorber.ToGridBounds(rotationMatrix.Transform(
                                                                        frag.Rectangle), bitmapResolution);
                for (int k = intFragRectangle[0]; k <= intFragRectangle[2]; k++)
                {
                    for (int n = intFragRectangle[1]; n <= intFragRectangle[3]; n++)
                    {
                        int n1 = Math.Min(k, this.GetOccupancyGrid().GetUpperBound(0));
                        int n2 = Math.Min(n, this.GetOccupancyGrid().GetUpperBound(1));
                        this.pageBitmap[n1, n2] = 1;
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// The method returns the paragraphs from a given page starting from the left corner of the page
        /// and ending with the given x coordinate
        /// </summary>
        /// <param name="pageMarkup">PageMarkup instance of the page being considered</param>
        /// <param name="xCoordinate">x coordinate - see the summary above for more details</param>
        /// <returns>List of MarkupParagraphs</returns>
        List<MarkupParagraph> GetParagraphsOnPreviousPage(PageMarkup pageMarkup, double xCoordinate)
        {
            List<MarkupParagraph> pageParagraphs = new List<MarkupParagraph>();
            SortedDictionary<double, MarkupParagraph> sortedPageParagraphs = new SortedDictionary<double, MarkupParagraph>();

            foreach (MarkupSection section in pageMarkup.Sections)
            {
                //If the section is not anywhere to the left of the paragraph's first x coordinate continue
                if (section.Rectangle.LLX > xCoordinate)
                    continue;

                foreach (MarkupParagraph paragraph in section.Paragraphs)
                {
                    double paragraphX = paragraph.Points[0].X;
                    if (paragraphX > xCoordinate)
                        continue;
                    int bitmapX = ParagraphAbsorber.ToGridIndex(paragraphX, bitmapResolution);
                    int Shift = (GetOccupancyGrid().GetUpperBound(0) - bitmapX) / 20;
                    double key = 100000000.0 * Shift + 10000.0 * Math.Floor(paragraph.Points[0].Y) + Math.Floor(paragraphX);
                    sortedPageParagraphs.Add(key, paragraph);
                }
            }
            //SortedPageParagraphs contains the found paragraphs sorted and provided with keys, that guarantee
            //that the ordering on moving from bottom to top along the y axis and from left to right along the
            //x axis preference to the shifts linked to the bitmap defined for the  paragraph spanning mecanism
            pageParagraphs.AddRange(sortedPageParagraphs.Values);

            return pageParagraphs;
        }

        /// <summary>
        /// Comparer used to compare <see cref=" TextFragment"/> instances in ascending order
        /// </summary>
        private sealed class XOrderComparer : IComparer<TextFragment>
        {
            readonly Matrix rotationMatrix;
            internal XOrderComparer(Matrix rotationMatrix)
            {
                this.rotationMatrix = rotationMatrix;
            }
            public int Compare(TextFragment a, TextFragment b)
            {
                if (a == null && b == null)
                    return 0;
                if (a == null)
                    return -1;
                if (b == null)
                    return 1;

                double x = rotationMatrix.Transform(new Point(a.Position.XIndent, a.Position.YIndent)).X;
                double y = rotationMatrix.Transform(new Point(b.Position.XIndent, b.Position.YIndent)).X;

                return x.CompareTo(y);
            }
        }
    }
}
