using System;
using System.Collections.Generic;


using DraneZo.Text;

namespace DraneZo.Text
{
    /// <summary>
    /// <para>Represents a visitor that creates a list of all of the paragraphs in the document</para>
    /// <para>Please note, that a set of recommendations is available at the end of this text.</para>
    /// </summary>
    /// <example>
    /// The following is the example of using this class for text extraction from a document.
    /// <code>
    /// public class CsFindParagraphsApp
    /// {
    ///     public static void SearchParagraphsWithMarkup()
    ///     {
    ///         string referenceFile = @"C:\Samples\SingleParagraph.pdf";
    ///         
    ///         String dataDir = Path.GetDirectoryName(referenceFile);
    ///         String referenceFolder = dataDir + "\\References\\";
    ///         if (!Directory.Exists(referenceFolder))
    ///             Directory.CreateDirectory(referenceFolder);
    ///         
    ///         String targetFile = referenceFolder + "SingleParagraphWithMarkup.txt";
    ///         StreamWriter output = new StreamWriter(targetFile);
    ///
    ///         Document pdfDocument = new Document(referenceFile);
    ///         
    ///         ParagraphAbsorber pAbsorber = new ParagraphAbsorber();
    ///         pAbsorber.IsMulticolumnParagraphsAllowed = false;
    ///         pAbsorber.Visit(pdfDocument);
    ///         
    ///         //Dump the content information for each page into the file
    ///         foreach (PageMarkup pageMarkup in pAbsorber.PageMarkups)
    ///         {
    ///             output.WriteLine("Page " + pageMarkup.Number);
    ///             foreach (MarkupParagraph paragraph in pageMarkup.Paragraphs)
    ///             {
    ///                 output.WriteLine("-------------------------------------------------");
    ///                 for (int l = 0; l < paragraph.Lines.Count; l++)
    ///                 {
    ///                     string line = "";
    ///                     for (int f = 0; f < paragraph.Lines[l].Count; f++)
    ///                     {
    ///                         line += paragraph.Lines[l][f].Text;
    ///                     }
    ///                     output.WriteLine(line);
    ///                 }
    ///             }
    ///             output.WriteLine("-------------------------------------------------");
    ///         }
    ///
    ///         output.Close();
    ///     }
    /// }
    /// </code>
    /// </example>
    public class ParagraphAbsorber
    {
        #region private fields
        /// <summary>
        /// <para>
        /// The parameter of the algorithm that defines how many &quot;sections&quot; of &quot;main bursts&quot;
        /// in the bitmap of a given page will be searched for the paragraphs. See algorithm description above for
        /// more information.
        /// </para>
        /// <para>Recommended values: 2 - 5</para>
        /// <para>This constant determines whether it is possible to encounter and correctly process at the same time 
        /// vertical and horizontal hyphens or broken words.
        /// The bigger the constant - the more, vertical and horizontal at once, hyphens and broken words can be dealt with</para>
        /// </summary>
        private int sectionsSearchDepth = 3;

        /// <summary>
        /// Share of the page bitmap width that defines the threshold for the vertical search of bitmap bursts.
        /// </summary>
        private double bitmapStartingPointForMulticolumnSearchVertical;

        /// <summary>
        /// Share of the page bitmap height that defines the threshold for the horizontal search of bitmap bursts.
        /// </summary>
        private double bitmapStartingPointForMulticolumnSearchHorizontal;

        /// <summary>
        /// Array of PageMarkup instances
        /// </summary>
        private List<PageMarkup> pageMarkups = new List<PageMarkup>();

        private string sectionsOutOfBoundaryWarning = string.Empty;

        /// <summary>
        /// A variable of the <see cref="TextReplaceOptions">TextReplaceOptions</see> type,
        /// which defines the action to perform on the replaced text to adjust for the new string.
        /// </summary>
        private TextReplaceOptions textReplaceOptions;

        /// <summary>
        /// Sets isMulticolumnParagraphsAllowed property.
        /// </summary>
        private bool isMulticolumnParagraphsAllowed;

        /// <summary>
        /// A variable of type <see cref="ParagraphAbsorberOptions">ParagraphAbsorberOptions</see>
        /// </summary>
        private ParagraphAbsorberOptions paragraphAbsorberOptions;

        /// <summary>
        /// Parameters of the search between bitmap bursts along the Y and X axes.
        /// </summary>
        private int verticalSearchThreshold;
        private int horizontalSearchThreshold;

        /// <summary>
        /// Parameters that define the minimum size of the bitmap space between bursts that is to be 
        /// considered as a reason to separate sections along the Y and X axes.
        /// </summary>
        private int verticalUngluingThreshold;
        private int horizontalUngluingThreshold;
        #endregion

        /// <summary>
        /// A parameter defining a vertical tolerance for grouping text fragments that are considered
        /// as lying on the same line into one section. Default value is 0.005 that is 1/200 of the 
        /// page height. 
        /// </summary>
        private double sectionUnbreakingVerticalOverride = 0.005;

        /// <summary>
        /// A parameter defining a horisontal tolerance for grouping text fragments that are considered
        /// as lying on the same vertical line into one section.  Default value is 0.005 that is 1/200 of the 
        /// page width. 
        /// </summary>        
        private double sectionUnbreakingHorizontalOverride = 0.005;

        #region public constructors
        /// <summary>
        /// The default constructor of the <see cref="ParagraphAbsorber">ParagraphAbsorber</see> class.
        /// </summary>
        public ParagraphAbsorber()
        {
            isMulticolumnParagraphsAllowed = false;
            textReplaceOptions = new TextReplaceOptions(TextReplaceOptions.Scope.REPLACE_FIRST);
            textReplaceOptions.ReplaceAdjustmentAction = TextReplaceOptions.ReplaceAdjustment.AdjustSpaceWidth;

        }

        /// <summary>
        ///  The constructor of the <see cref="ParagraphAbsorber">ParagraphAbsorber</see> class.
        /// </summary>
        /// <param name="sectionsSearchDepth">See <see cref="ParagraphAbsorber.SectionsSearchDepth">SectionsSearchDepth
        /// </see> for more details</param>
        public ParagraphAbsorber(int sectionsSearchDepth) : this()
        {
            this.sectionsSearchDepth = sectionsSearchDepth;
        }

        /// <summary>
        /// The constructor of the <see cref="ParagraphAbsorber">ParagraphAbsorber</see> class
        /// </summary>
        /// <param name="paragraphAbsorberOptions">See <see cref="ParagraphAbsorber.ParagraphAbsorberOptions">ParagraphAbsorberOptions
        /// </see> for more details</param>
        public ParagraphAbsorber(ParagraphAbsorberOptions paragraphAbsorberOptions) : this()
        {
            this.paragraphAbsorberOptions = paragraphAbsorberOptions;
        }

        /// <summary>
        /// The constructor of the <see cref="ParagraphAbsorber">ParagraphAbsorber</see> class
        /// </summary>
        /// <param name="sectionsSearchDepth">See <see cref="ParagraphAbsorber.SectionsSearchDepth">SectionsSearchDepth
        /// </see> for more details</param>
        /// <param name="paragraphAbsorberOptions">See <see cref="ParagraphAbsorber.ParagraphAbsorberOptions">ParagraphAbsorberOptions
        /// </see> for more details</param>
        public ParagraphAbsorber(int sectionsSearchDepth, ParagraphAbsorberOptions paragraphAbsorberOptions) : this()
        {
            this.sectionsSearchDepth = sectionsSearchDepth;
            this.paragraphAbsorberOptions = paragraphAbsorberOptions;
        }
        #endregion

        #region public properties
        /// <summary>Gets a list of the <see cref="PageMarkup">PageMarkups</see> found by
        /// the <see cref="ParagraphAbsorber.Visit(Page page)">Visit</see> method</summary>
        public List<PageMarkup> PageMarkups { get { return this.pageMarkups; } }

        /// <summary>
        /// <para>Gets or sets a value containing a number of bitmap sections for the split operation on each page.</para>
        /// <para>When the bitmap is built for a given page, the sections are derived based on 
        /// the following algorithm:</para>
        /// <para>1. The overall size of the bitmap is divided by the sectionsSearchDepth.</para>
        /// <para>2. The bitmap is scanned in parallel lines along the y axis in order to locate
        /// the lines that are likely to contain the maximum amount of the 1-bits. These maximal
        /// bursts of 1-bits would correspond to either the lines along the forementioned y axis or 
        /// the columns along the x axis. Valid groupings by paragraphs will be found in the 
        /// subsequently determined &quot;sections&quot; that are bounded by the identified bursts 
        /// and in which the search is performed along the direction perpendicular to the 
        /// orientation of the burst.</para>
        /// </summary>
        public int SectionsSearchDepth
        {
            get
            {
                return sectionsSearchDepth;
            }
            set
            {
                sectionsSearchDepth = value;
            }
        }

        /// <summary>
        /// <para>Gets or sets a value determining whether the <see cref="ParagraphAbsorber">ParagraphAbsorber</see>
        /// will search for multicolumn paragraphs.</para>
        /// <para>Switching this flag to <span class="keyword">true</span> implies that the performance of the 
        /// <see cref="ParagraphAbsorber.Visit(Document doc)">Visit(Document doc)</see> decreases 
        /// and the amount of the memory required for collecting and storing the paragraph information will increase. 
        /// It is recommended to use per page processing of the document wherever possible, e.g.
        /// the case when the investigated paragraphs may not be larger than one page. In the latter case, we recomend to
        /// switch off the search for multicolumn paragraphs and use tha <see cref="ParagraphAbsorber.Visit(Page page)">
        /// Visit(Page page)</see> method for better performence.
        /// </para>
        /// </summary>
        public bool IsMulticolumnParagraphsAllowed
        {
            get { return isMulticolumnParagraphsAllowed; }
            set
            {
                if (isMulticolumnParagraphsAllowed != value)
                {
                    if (value)
                        SearchMulticolumnParagraphs();
                    else
                        UnSearchMulticolumnParagraphs();
                    isMulticolumnParagraphsAllowed = value;
                }
            }
        }

        /// <summary>
        /// Get/set the <see cref="ParagraphAbsorberOptions">ParagraphAbsorberOptions</see> object
        /// </summary>
        public ParagraphAbsorberOptions ParagraphAbsorberOptions
        {
            get
            {
                return paragraphAbsorberOptions;
            }
            set
            {
                paragraphAbsorberOptions = value;
            }
        }

        /// <summary>
        /// Get/set the <see cref="TextReplaceOptions"> TextReplaceOptions</see> property.
        /// </summary>
        public TextReplaceOptions TextReplaceOptions { get { return textReplaceOptions; }
            set { textReplaceOptions = value; } }
        #endregion

        #region public methods
        /// <summary>
        /// <para>The visitor method which performs the paragraph absorption on a multipage document. 
        /// The method goes through the pages of the document and collects the information on all paragraphs
        /// found in the document.</para>
        /// <para>If the IsMulticolumnParagraphsAllowed is set to true, the search for multicolumn paragraphs
        /// is performed after all pages have been processed.</para>
        /// </summary>
        /// <param name="doc"> A multipage PDF document to be processed</param>
        public void Visit(Document doc)
        {
            foreach (Page page in doc.Pages)
            {
                Visit(page);
            }

            if (IsMulticolumnParagraphsAllowed)
                   this.SearchMulticolumnParagraphs();

        }

        /// <summary>
        /// The visitor method which performs the paragraph absorption on a single page of a document. 
        /// The key processing parts of this method are:
        /// <para>Step1 - analyzing the positions of TextSegments of the page, creation of a PageMarkup, 
        /// and the page bitmap which details the positions of the text fragments on the page</para>
        /// <para>Step 2 - breaking the page down into the sections</para>
        /// <para>Step 3 - Accumulating the valid TextSegments into the paragraphs found in each section</para>
        /// </summary>
        /// <param name="page"> A page to be processed</param>
        public void Visit(Page page)
        {
            PageMarkup localPageMarkup;
            if (paragraphAbsorberOptions != null)
            {
                sectionUnbreakingVerticalOverride = paragraphAbsorberOptions.SectionUnbreakingVerticalOverride;
                sectionUnbreakingHorizontalOverride = paragraphAbsorberOptions.SectionUnbreakingHorizontalOverride;
                localPageMarkup = new PageMarkup(paragraphAbsorberOptions.SearchRectangle, this.textReplaceOptions);
            }
            else
            {
                localPageMarkup = new PageMarkup(this.textReplaceOptions);
            }

            localPageMarkup.ProcessPage(page);

            //Construct sections, based on analysis of "black  spaces" on the page bitmap
            FindPageSections(localPageMarkup);

            localPageMarkup.FilterSectionFragments();

            //Build the text matrix that will be used to align the text in the correct sequence during its extraction from bitmap
            Matrix transMat = new Matrix();
            if (System.Math.Abs(localPageMarkup.Rectangle.LLX) > 0.0001 || System.Math.Abs(localPageMarkup.Rectangle.LLY) > 0.0001)
                transMat = new Matrix(1, 0, 0, 1, -1 * localPageMarkup.Rectangle.LLX, -1 * localPageMarkup.Rectangle.LLY);

            //accept the page sections visitors
            foreach (MarkupSection thisSection in localPageMarkup.Sections)
            {
                thisSection.Organize();
                thisSection.ApplyTransform(transMat);
                foreach(MarkupParagraph paragraph in thisSection.Paragraphs)
                {
                    paragraph.TransformPoints(page.RotationMatrix.Reverse().Multiply(transMat));
                }
            }

            //Add the page's markup information to the array
            pageMarkups.Add(localPageMarkup);
        }
        #endregion

        #region private methods
        #region Use searched bitmap to determine the sections
        /// <summary>
        /// Private method to determine boundaries of the bitmap sections on that page under consideration.
        /// The sections are used for the further paragraph extraction from the text found.
        /// </summary>
        /// <param name="pageMarkup">The PageMarkup instance</param>
        private void FindPageSections(PageMarkup pageMarkup)
        {
            verticalSearchThreshold = (int)Math.Round(pageMarkup.GetOccupancyGrid().GetUpperBound(0) * bitmapStartingPointForMulticolumnSearchVertical);
            horizontalSearchThreshold = (int)Math.Round(pageMarkup.GetOccupancyGrid().GetUpperBound(1) * bitmapStartingPointForMulticolumnSearchHorizontal);
            
            verticalUngluingThreshold = (int)Math.Round(pageMarkup.GetOccupancyGrid().GetUpperBound(1) * sectionUnbreakingVerticalOverride);
            horizontalUngluingThreshold = (int)Math.Round(pageMarkup.GetOccupancyGrid().GetUpperBound(0) * sectionUnbreakingHorizontalOverride);

            //The main search for the bitmap bursts happens here:
            int k;
            List<MarkupSection> sectionsOnPage;
            //Set the horizontalUngluingThreshold at least to 80% of the average font size
            int minimumHorizontalUngluingThreshold = (int)Math.Floor(pageMarkup.GetAverageFontSize() *0.8);
            horizontalUngluingThreshold = Math.Max(horizontalUngluingThreshold, minimumHorizontalUngluingThreshold);

            for (k = 1; k <= sectionsSearchDepth*2; k++)
            {
                sectionsOnPage = new List<MarkupSection>();
                //search vertical gaps
                foreach (MarkupSection section in pageMarkup.Sections)
                {
                    List<MarkupSection> subsections = new List<MarkupSection>();
                    if ((k % 2) == 1)
                        FindSubsections(section, pageMarkup.GetOccupancyGrid(), ref subsections);
                    else
                        FindSubsectionsHorisontalSearch(section, pageMarkup.GetOccupancyGrid(), ref subsections);

                    sectionsOnPage.AddRange(subsections);
                }

                pageMarkup.SetSections(sectionsOnPage);
            }
            //Finally remove the duplicate sections and order the rest from top to bottom
            pageMarkup.SetSections(FindSectionsSurroundedByArea(pageMarkup.Sections));
        }

        /// <summary>
        /// Private method of this class to identify once more the bitmap bursts leading to more
        /// fine grained search of the paragraphs along the middle axes of shorter sides of the section.
        /// </summary>
        /// <param name="section">The <see cref="MarkupSection">MarkupSection</see> in which the 
        /// search for the subsections should be performed</param>
        /// <param name="sectionBitmap">Rectangular array representing the bitmap of the page. 
        /// The 1-bit value in the array means that there is a text information in the corresponding 
        /// area of the page.</param>
        /// <param name="subsections">The list of the subsections found for this section of the page which will be 
        /// added to this list by this method</param>
        private void FindSubsections(MarkupSection section, byte[,] sectionBitmap, ref List<MarkupSection> subsections)
        {
            int[] sectionRectangleAsIntArray = ToGridBounds(section.Rectangle, section.GetColumnCount());

            //Fill in the  segmentation array for the bitmap burst search
            int R;
            int i;
            int searchBurstUpperBound;
            int searchBurstLowerBound;
            int searchBurstLength;
            bool startFound;
            int[] columnSum = new int[sectionRectangleAsIntArray[3] - sectionRectangleAsIntArray[1] + 1];

            for (i = sectionRectangleAsIntArray[0]; i <= sectionRectangleAsIntArray[2]; i++)
            {
                for (R=sectionRectangleAsIntArray[1];R<=sectionRectangleAsIntArray[3];R++)
                {
                    columnSum[R-sectionRectangleAsIntArray[1]] = columnSum[R - sectionRectangleAsIntArray[1]] + sectionBitmap[i, R];
                }
            }

            searchBurstUpperBound = sectionRectangleAsIntArray[1];
            searchBurstLowerBound = sectionRectangleAsIntArray[1];
            startFound = false;
            searchBurstLength = 0;

            for (R = sectionRectangleAsIntArray[1]; R <= sectionRectangleAsIntArray[3]; R++)
            {
                if (startFound == false)
                {
                    searchBurstUpperBound = R;
                    searchBurstLowerBound = R;
                }
                if (columnSum[R - sectionRectangleAsIntArray[1]] > verticalSearchThreshold)
                { //still within some line
                    startFound = true;
                    searchBurstLowerBound = R;
                    searchBurstLength = 0;
                }
                else
                { //empty space above the line
                    searchBurstLength++;
                    if ((startFound == true) && (searchBurstLength > verticalUngluingThreshold))
                    { //new burst detected - store the last one
                        int[] newSubsectionRectangleAsIntArray = new int[4] {sectionRectangleAsIntArray[0],
                                                        searchBurstUpperBound, sectionRectangleAsIntArray[2], searchBurstLowerBound};
                        subsections.Add(new MarkupSection(FromGridBounds(newSubsectionRectangleAsIntArray,
                                                          section.GetColumnCount()), section.GetPageTransform(),
                                                            textReplaceOptions));
                        startFound = false;
                    }
                }
            }//for (R=sectionRectangleAsIntArray[1];R<=sectionRectangleAsIntArray[3];R++)

            if (startFound == false)
                return;

            //start found but not stored - store the last one
            int[] lastSubsectionRectangleAsIntArray = new int[4] {sectionRectangleAsIntArray[0],
                                                searchBurstUpperBound, sectionRectangleAsIntArray[2], searchBurstLowerBound};
            if (lastSubsectionRectangleAsIntArray[3] - lastSubsectionRectangleAsIntArray[1] > 0)
                subsections.Add(new MarkupSection(FromGridBounds(lastSubsectionRectangleAsIntArray,
                                                  section.GetColumnCount()), section.GetPageTransform(),
                                                    textReplaceOptions));
        }

        /// <summary>
        /// Private method of this class to identify once more the bitmap bursts leading to more
        /// fine grained search of the paragraphs along the middle axes of longer sides of the section.
        /// </summary>
        /// <param name="section">The <see cref="MarkupSection">MarkupSection</see> in which the 
        /// search for the subsections should be performed</param>
        /// <param name="sectionBitmap">Rectangular array representing the bitmap of the page. 
        /// The 1-bit value in the array means that there is a text information in the corresponding 
        /// area of the page.</param>
        /// <param name="subsections">The list of the subsections found for this section of the page which will be 
        /// added to this list by this method</param>
        private void FindSubsectionsHorisontalSearch(MarkupSection section, byte[,] sectionBitmap,
                                         ref List<MarkupSection> subsections)
        {
            int[] sectionRectangleAsIntArray = ToGridBounds(section.Rectangle, section.GetColumnCount());

            //Fill in the  segmentation array for the bitmap burst search
            int k;
            int i;
            int searchBurstLeftBound;
            int searchBurstRightBound;
            int searchBurstLength;
            bool startFound;
            int[] rowSum = new int[sectionRectangleAsIntArray[2] - sectionRectangleAsIntArray[0] + 1];

            for (i = sectionRectangleAsIntArray[1]; i <= sectionRectangleAsIntArray[3]; i++)
            {
                for (k = sectionRectangleAsIntArray[0]; k <= sectionRectangleAsIntArray[2]; k++)
                {
                    rowSum[k - sectionRectangleAsIntArray[0]] = rowSum[k - sectionRectangleAsIntArray[0]] + sectionBitmap[k, i];
                }
            }

            searchBurstLeftBound = sectionRectangleAsIntArray[0];
            searchBurstRightBound = sectionRectangleAsIntArray[0];
            startFound = false;
            searchBurstLength = 0;

            for (k = sectionRectangleAsIntArray[0]; k <= sectionRectangleAsIntArray[2]; k++)
            {
                if (startFound == false)
                {
                    searchBurstLeftBound = k;
                    searchBurstRightBound = k;
                }

                if (rowSum[k - sectionRectangleAsIntArray[0]] > horizontalSearchThreshold)
                { //still within some column
                    startFound = true;
                    searchBurstRightBound = k;
                    searchBurstLength = 0;
                }
                else
                { //empty space to the right of the column
                    searchBurstLength++;
                    if ((startFound == true) && (searchBurstLength > horizontalUngluingThreshold))
                    { //new burst detected - store the last one
                        int[] newSubsectionRectangleAsIntArray = new int[4] {searchBurstLeftBound,
                                                        sectionRectangleAsIntArray[1], searchBurstRightBound,
                                                        sectionRectangleAsIntArray[3]};
                        subsections.Add(new MarkupSection(FromGridBounds(newSubsectionRectangleAsIntArray,
                                                          section.GetColumnCount()), section.GetPageTransform(), textReplaceOptions));
                        startFound = false;
                    }
                }
            }//for (k=sectionRectangleAsIntArray[0];k<=sectionRectangleAsIntArray[2];k++)

            if (startFound == false)
                return;

            //start found but not stored - store the last one
            int[] lastSubsectionRectangleAsIntArray = new int[4] {searchBurstLeftBound,
                                                sectionRectangleAsIntArray[1], searchBurstRightBound,
                                                sectionRectangleAsIntArray[3]};
            if (lastSubsectionRectangleAsIntArray[2] - lastSubsectionRectangleAsIntArray[0] > 0)
                subsections.Add(new MarkupSection(FromGridBounds(lastSubsectionRectangleAsIntArray,
                                                  section.GetColumnCount()), section.GetPageTransform(),
                                                    textReplaceOptions));
        }

        /// <summary>
        /// Private method to remove the sections with duplicate positions and to order
        /// the remaining sections from top to bottom and from left to right
        /// </summary>
        /// <param name="sectionsOnPage">List of sections obtained after the search iterations</param>
        /// <returns></returns>
        private List<MarkupSection> FindSectionsSurroundedByArea(List<MarkupSection> sectionsOnPage)
        {
            if ((sectionsOnPage == null)||(sectionsOnPage.Count <2))
                return sectionsOnPage;
            MarkupSection section;

            SortedDictionary<double, MarkupSection> surroundedSections = new SortedDictionary<double, MarkupSection>();
            foreach (MarkupSection sec in sectionsOnPage)
            {
                section = sec;
                double key = section.Rectangle.LLY * 10000.0 - section.Rectangle.LLX;
                if (surroundedSections.ContainsKey(key))
                {
                    sectionsOutOfBoundaryWarning += string.Format(StringDecoder2.GetString(1580903400), section.Rectangle.ToString());
                    continue;
                }
                surroundedSections.Add(key, section);
            }
            List<MarkupSection> localCollection = new List<MarkupSection>();
            MarkupSection[] sectionArray = new MarkupSection[surroundedSections.Count];
            surroundedSections.Values.CopyTo(sectionArray, 0);
            for (int i = sectionArray.Length - 1; i >= 0; i--)
            {
                localCollection.Add(sectionArray[i]);
            }
            return localCollection;
        }
        #endregion

        #region Methods for working with multicolumn paragraphs
        /// <summary>
        /// The method performs the search for multicolumn paragraphs
        /// The new variant carries on the iterations one page upward to find the entire paragraph
        /// </summary>
        private void SearchMulticolumnParagraphs()
        {
            if (PageMarkups.Count == 0)
                return;
            PageMarkups[0].IsMulticolumnParagraphsAllowed = true;

            for (int currentPage = 1; currentPage < PageMarkups.Count; currentPage++)
            {
                PageMarkup pageMarkup1 = PageMarkups[currentPage];
                PageMarkup previousPageMarkup = PageMarkups[currentPage-1];
                PageMarkup pageMarkup0 ;

                //Make sure the next element on the PageMarkups list is really the previous page
                if (pageMarkup1.Number - previousPageMarkup.Number == 1)
                    pageMarkup0 = previousPageMarkup;
                else
                    pageMarkup0 =null;
                pageMarkup1.MergeWithPrevious(pageMarkup0);
            }
        }

        /// <summary>
        /// The method reverses the action of the <see cref=" SearchMulticolumnParagraphs()">SearchMulticolumnParagraphs()</see> method.
        /// </summary>
        private void UnSearchMulticolumnParagraphs()
        {
            if (PageMarkups.Count == 0)
                return;
            PageMarkups[0].IsMulticolumnParagraphsAllowed = false;

            for (int currentPage = 1; currentPage < PageMarkups.Count; currentPage++)
            {
                PageMarkup pageMarkup1 = PageMarkups[currentPage];
                PageMarkup previousPageMarkup = PageMarkups[currentPage-1];

                pageMarkup1.UnmergeParagraphs(previousPageMarkup);
            }
        }
        #endregion

        /// <summary>
        /// Method to convert the <see cref="Rectangle">Rectangle</see> 
        /// bounds from float to integer bounds
        /// </summary>
        /// <param name="rectangle">Input rectangle</param>
        /// <param name="bitmapResolution">Bitmap resolution</param>
        /// <returns>A four-element integer array containing the bounds of the 
        /// <see cref="Rectangle">Rectangle</see> converted to integer bounds</returns>
        internal static int[] ToGridBounds(Rectangle rectangle, double bitmapResolution)
        {
            if (Math.Abs(bitmapResolution - 1.0) > 0.001)
                throw new NotSupportedException();
            int xLeft = Math.Max((int)Math.Floor(rectangle.LLX), 0);
            int yLower = Math.Max((int)Math.Floor(rectangle.LLY), 0);
            int xRight = (int)Math.Ceiling(rectangle.URX);
            int yUpper = (int)Math.Ceiling(rectangle.URY);
            return new int[4] { xLeft, yLower, xRight, yUpper };
        }

        /// <summary>
        /// Method to convert rectangle bounds from integer coordinates to float coordinates
        /// </summary>
        /// <param name="intRectangle">Input four-element integer array</param>
        /// <param name="bitmapResolution">The resolution of the bitmap on which the 
        /// output <see cref="Rectangle">Rectangle</see> is based. In the current version it must always be 1</param>
        /// <returns></returns>
        internal static Rectangle FromGridBounds(int[] intRectangle, double bitmapResolution)
        {
            if (Math.Abs(bitmapResolution - 1.0) > 0.001)
                throw new NotSupportedException();
            double xLeft=intRectangle[0]+0.000001; double xRight = intRectangle[2]-0.000001;
            double yLower = intRectangle[1]+0.000001; double yUpper = intRectangle[3]-0.000001;
            return new Rectangle(xLeft, yLower, xRight, yUpper, true);
        }

        /// <summary>
        /// The method to convert float values of bounds and  distances into their integer equivalents 
        /// based on the bitmap resolution
        /// </summary>
        /// <param name="fromFloat">float value</param>
        /// <param name="bitmapResolution">The resolution of the bitmap on which the 
        /// output index is based. In the current version it must always be 1</param>
        /// <returns></returns>
        internal static int ToGridIndex(double fromFloat, double bitmapResolution)
        {
            if (Math.Abs(bitmapResolution - 1.0) > 0.001)
                throw new NotSupportedException();
            return Math.Max((int)Math.Floor(fromFloat), 0);
        }

        /// <summary>
        /// Method returns true if the char object is an upper case character 
        /// </summary>
        /// <param name="letter">letter to be tested</param>
        /// <returns>returns true if the letter object is a capital letter and false otherwise; ligatures are never
        /// considered capital letters</returns>
        internal static bool IsUpperCase(char letter)
        {
            if (letter >= 0xfb00 && letter <= 0xfb17)
                return false;
            return char.ToUpperInvariant(letter) == letter;
        }
        #endregion

        #region public class methods


        #region Recommendations on the best ways to use this API:

        /*
          The extended version of the ParagraphAbsorber enables search for multicolumn paragraphs  - those paragraphs that
          span across more than one page at a time. This enhanced search increases the running time and  memory usage.
          The IsMulticolumnParagraphsAllowed boolean property provides a way to switch the multipage search off to deal with that
          problem. We recommend the following settings for different occasions related to this search feature.
           1) Emulation of the old ParagraphAbsorber API functionality:

             - Switch the value of IsMulticolumnParagraphsAllowed property to false 

           This will enable emulation of the old ParagraphAbsorber behavior in both cases of visiting a single page and visiting 
           multiple pages of a document. 

           2) Optimum overall mode:

             - Switch the value of the IsMulticolumnParagraphsAllowed property to true 
                  - cope with multicolumn paragraph search
             - User per page visits via the Visit(Page page) method  
 
           The per page visits are usually quicker and more memory efficient. Should a process rely on a Visit(Document doc) 
           only, it might be better to  
 
              1) Set the value of the IsMulticolumnParagraphsAllowed flag to false 

              2) You can only use the SearchRectangle option in the ParagraphAbsorberOptions in that case since this will enable search
             within selected rectanglular areas  per page!!!
        */

        #endregion
        #endregion
    }
}
