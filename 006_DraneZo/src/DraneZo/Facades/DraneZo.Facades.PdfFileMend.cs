using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using DraneZo;
using DraneZo.Advanced;
using DraneZo.Fonts;
using DraneZo.Text;
using DraneZo.Facades;
using DraneZo.Operators;

namespace DraneZo.Facades
{
    /// <summary>
    /// Contains functionality for mending pdf documents.
    /// </summary>
    public sealed class PdfFileMend : SaveableFacade
    {
        /// <summary>
        /// The source and destination set through the obsolete constructors or properties are used
        /// by Close. When both an output stream and an output file name are set, the stream is
        /// used.
        /// </summary>
        private string inputFile;
        private string outputFile;
        private Stream inputStream;
        private Stream outputStream;
        /// <summary>
        /// This can only be set through IsWordWrap. While it is false, text is laid out with NoWrap
        /// and WrapMode is ignored.
        /// </summary>
        private bool bIsWordWrap;
        private WordWrapMode wrapMode;
        private PositioningMode textPositioningMode = PositioningMode.LegacyLineSpacing;

        // TextBuilder's cache. Due to PDF specification, we can not use different 
        // TextBuilders for image and text markup on one page.
        private Dictionary<int, TextBuilder> textBuilders = new Dictionary<int, TextBuilder>();

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public PdfFileMend()
        {
        }

        /// <summary>
        /// Constructor with input and output pdf filenames specified. Source document is not localy saved.
        /// </summary>
        /// <param name="inputFileName">Name of file to process.</param>
        /// <param name="outputFileName">Name of file to save into.</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileMend(string inputFileName, string outputFileName)
        {
            this.inputFile = inputFileName;
            this.outputFile = outputFileName;
            BindPdf(inputFile, null);
        }

        /// <summary>
        /// Constructor with input and output pdf streams specified. Source document is not localy saved.
        /// </summary>
        /// <param name="inputStream">Stream to read file to process.</param>
        /// <param name="outputStream">Stream to save into.</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileMend(Stream inputStream, Stream outputStream)
        {
            this.inputStream = inputStream;
            this.outputStream = outputStream;
            BindPdf(inputStream, null);
        }

        /// <summary>
        /// Constructor with source document passed.
        /// </summary>
        /// <param name="document">Document to process.</param>
        public PdfFileMend(Document document)
            : base(document)
        {
        }

        /// <summary>
        /// Constructor with source document passed and output pdf filename specified.
        /// </summary>
        /// <param name="document">Document to process.</param>
        /// <param name="outputFileName">Name of file to save into.</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileMend(Document document, string outputFileName)
            : base(document)
        {
            // The file name is only recorded here. Nothing is written until Close.
            this.outputFile = outputFileName;
        }

        /// <summary>
        /// Constructor with source document passed and output pdf stream specified.
        /// </summary>
        /// <param name="document">Document to process.</param>
        /// <param name="destStream">Stream to save into.</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileMend(Document document, Stream destStream)
            : base(document)
        {
            this.outputStream = destStream;
        }
        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets pdf file to process stream.
        /// </summary>
        [Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
        public Stream InputStream
        {
            get { return this.inputStream; }
            set
            {
                this.inputStream = value; 
                // Assigning this property binds the facade to the given stream immediately.
                BindPdf(value, null);
            }
        }

        /// <summary>
        /// Gets or sets pdf destination stream.
        /// </summary>
        [Obsolete("Use Save(outputStream) method for getting facade results.")]
        public Stream OutputStream
        {
            get { return this.outputStream; }
            set { this.outputStream = value; }
        }

        /// <summary>
        /// Gets or sets pdf file to process name.
        /// </summary>
        [Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
        public string InputFile
        {
            get { return this.inputFile; }
            set
            {
                this.inputFile = value; 
                BindPdf(value, null);
            }
        }

        /// <summary>
        /// Gets or sets pdf destination file name.
        /// </summary>
        [Obsolete("Use Save(outputFile) method for getting facade results.")]
        public string OutputFile
        {
            get { return this.outputFile; }
            set { this.outputFile = value; }
        }

        /// <summary>
        /// Sets a value indicating whether [is word wrap]. Default - false;
        /// </summary>
        /// <value><c>true</c> if [is word wrap]; otherwise, <c>false</c>.</value>
        public bool IsWordWrap
        {
            set
            {
                this.bIsWordWrap = value;
            }
        }

        /// <summary>
        /// Gets or sets the word wrap mode.
        /// </summary>
        /// <value>The word wrap mode.</value>
        public WordWrapMode WrapMode
        {
            get { return this.wrapMode; }
            set { this.wrapMode = value; }
        }

        /// <summary>
        /// Gets or sets the text positioning mode. Default - PositioningMode.LegacyLineSpacing;
        /// </summary>
        /// <value>The text positioning mode.</value>
        public PositioningMode TextPositioningMode
        {
            get { return this.textPositioningMode; }
            set { this.textPositioningMode = value; }
        }
        #endregion
        #region Image

        /// <summary>
        /// Adds stamp to specified page of PDF file. filename of image file. filename of PDF file.
        /// </summary>
        /// <param name="imageStream">Stream of image file.</param>
        /// <param name="pageNum">Specified page number.</param>
        /// <param name="lowerLeftX">Specified rectangle in which to add add image. Lower Left X.</param>
        /// <param name="lowerLeftY">Specified rectangle in which to add add image. Lower Left Y.</param>
        /// <param name="upperRightX">Specified rectangle in which to add add image. Upper Right X.</param>
        /// <param name="upperRightY">Specified rectangle in which to add add image. Upper Right Y.</param>
        public bool AddImage(Stream imageStream, int pageNum, float lowerLeftX, float lowerLeftY, float upperRightX, float upperRightY)
        {
            return AddImage(imageStream, new int[] { pageNum }, lowerLeftX, lowerLeftY, upperRightX, upperRightY);
        }

        /// <summary>
        /// Adds stamp to specified page of PDF file. filename of image file. filename of PDF file.
        /// </summary>
        /// <param name="imageStream">Stream of image file.</param>
        /// <param name="pageNum">Specified page number.</param>
        /// <param name="lowerLeftX">Specified rectangle in which to add add image. Lower Left X.</param>
        /// <param name="lowerLeftY">Specified rectangle in which to add add image. Lower Left Y.</param>
        /// <param name="upperRightX">Specified rectangle in which to add add image. Upper Right X.</param>
        /// <param name="upperRightY">Specified rectangle in which to add add image. Upper Right Y.</param>
        public bool AddImage(Stream imageStream, int pageNum, float lowerLeftX, float lowerLeftY, float upperRightX, float upperRightY, CompositingParameters compositingParameters)
        {
            return AddImage(imageStream, new int[] { pageNum }, lowerLeftX, lowerLeftY, upperRightX, upperRightY, compositingParameters);
        }

        /// <summary>
        /// Adds stamp to specified pages of PDF file. filename of image file. filename of PDF file.
        /// </summary>
        /// <param name="imageStream">Stream of image file.</param>
        /// <param name="pageNums">Specified page numbers.</param>
        /// <param name="lowerLeftX">Specified rectangle in which to add add image. Lower Left X.</param>
        /// <param name="lowerLeftY">Specified rectangle in which to add add image. Lower Left Y.</param>
        /// <param name="upperRightX">Specified rectangle in which to add add image. Upper Right X.</param>
        /// <param name="upperRightY">Specified rectangle in which to add add image. Upper Right Y.</param>
        public bool AddImage(Stream imageStream, int[] pageNums, float lowerLeftX, float lowerLeftY, float upperRightX, float upperRightY)
        {
            return AddImage(imageStream, pageNums, lowerLeftX, lowerLeftY, upperRightX, upperRightY, null);
        }

        /// <summary>
        /// Adds stamp to specified pages of PDF file. filename of image file. filename of PDF file.
        /// </summary>
        /// <param name="imageStream">Stream of image file.</param>
        /// <param name="pageNums">Specified page numbers.</param>
        /// <param name="lowerLeftX">Specified rectangle in which to add add image. Lower Left X.</param>
        /// <param name="lowerLeftY">Specified rectangle in which to add add image. Lower Left Y.</param>
        /// <param name="upperRightX">Specified rectangle in which to add add image. Upper Right X.</param>
        /// <param name="upperRightY">Specified rectangle in which to add add image. Upper Right Y.</param>
        public bool AddImage(Stream imageStream, int[] pageNums, float lowerLeftX, float lowerLeftY, float upperRightX, float upperRightY, CompositingParameters compositingParameters)
        {
            AssertDocument();
            try
            {
                // Each page gets its own image source loaded from the same stream. A page number
                // listed twice is stamped twice.
                foreach (int pageNum in pageNums)
                {
                    Page page = Document.Pages[pageNum];

                    ImageSource3 imageSource = new ImageSource3();
                    imageSource.Load(imageStream);
                    page.AddImageInternal(imageSource, new Rectangle(lowerLeftX, lowerLeftY, upperRightX, upperRightY, true), null, compositingParameters, true);

                    // Hack fix for 7782: replace 'isolated' to 'nonisolated' for backdrop image's transparency group.
                    if (page.Group != null && page.Group.GetIsolated() == ExtendedBoolean.True)
                        page.Group.SetIsolated(ExtendedBoolean.False);
                }
                return true;
            }
            catch (Exception e)
            {
                // Any exception on any page is reported as false. Pages stamped before the failure
                // keep their image.
                return false;
            }
        }

        /// <summary>
        /// Adds stamp to specified page of PDF file. filename of image file. filename of PDF file.
        /// </summary>
        /// <param name="imageName">filename of image file.</param>
        /// <param name="pageNum">Specified page number.</param>
        /// <param name="lowerLeftX">Specified rectangle in which to add add image. Lower Left X.</param>
        /// <param name="lowerLeftY">Specified rectangle in which to add add image. Lower Left Y.</param>
        /// <param name="upperRightX">Specified rectangle in which to add add image. Upper Right X.</param>
        /// <param name="upperRightY">Specified rectangle in which to add add image. Upper Right Y.</param>
        public bool AddImage(string imageName, int pageNum, float lowerLeftX, float lowerLeftY, float upperRightX, float upperRightY)
        {
            // The file is disposed also when the stream overload throws (no document bound). A
            // missing or unreadable file throws from OpenRead before anything is stamped.
            using (Stream imageStream = File.OpenRead(imageName))
            {
                return AddImage(imageStream, pageNum, lowerLeftX, lowerLeftY, upperRightX, upperRightY);
            }
        }

        /// <summary>
        /// Adds stamp to specified page of PDF file. filename of image file. filename of PDF file.
        /// </summary>
        /// <param name="imageName">filename of image file.</param>
        /// <param name="pageNum">Specified page number.</param>
        /// <param name="lowerLeftX">Specified rectangle in which to add add image. Lower Left X.</param>
        /// <param name="lowerLeftY">Specified rectangle in which to add add image. Lower Left Y.</param>
        /// <param name="upperRightX">Specified rectangle in which to add add image. Upper Right X.</param>
        /// <param name="upperRightY">Specified rectangle in which to add add image. Upper Right Y.</param>
        public bool AddImage(string imageName, int pageNum, float lowerLeftX, float lowerLeftY, float upperRightX, float upperRightY, CompositingParameters compositingParameters)
        {
            using (Stream imageStream = File.OpenRead(imageName))
            {
                return AddImage(imageStream, pageNum, lowerLeftX, lowerLeftY, upperRightX, upperRightY, compositingParameters);
            }
        }

        /// <summary>
        /// Adds stamp to specified pages of PDF file. filename of image file. filename of PDF file.
        /// </summary>
        /// <param name="imageName">Specified image file.</param>
        /// <param name="pageNums">Specified page numbers.</param>
        /// <param name="lowerLeftX">Specified rectangle in which to add add image. Lower Left X.</param>
        /// <param name="lowerLeftY">Specified rectangle in which to add add image. Lower Left Y.</param>
        /// <param name="upperRightX">Specified rectangle in which to add add image. Upper Right X.</param>
        /// <param name="upperRightY">Specified rectangle in which to add add image. Upper Right Y.</param>
        public bool AddImage(string imageName, int[] pageNums, float lowerLeftX, float lowerLeftY, float upperRightX, float upperRightY)
        {
            using (Stream imageStream = File.OpenRead(imageName))
            {
                return AddImage(imageStream, pageNums, lowerLeftX, lowerLeftY, upperRightX, upperRightY);
            }
        }

        /// <summary>
        /// Adds stamp to specified pages of PDF file. filename of image file. filename of PDF file.
        /// </summary>
        /// <param name="imageName">Specified image file.</param>
        /// <param name="pageNums">Specified page numbers.</param>
        /// <param name="lowerLeftX">Specified rectangle in which to add add image. Lower Left X.</param>
        /// <param name="lowerLeftY">Specified rectangle in which to add add image. Lower Left Y.</param>
        /// <param name="upperRightX">Specified rectangle in which to add add image. Upper Right X.</param>
        /// <param name="upperRightY">Specified rectangle in which to add add image. Upper Right Y.</param>
        public bool AddImage(string imageName, int[] pageNums, float lowerLeftX, float lowerLeftY, float upperRightX, float upperRightY, CompositingParameters compositingParameters)
        {
            using (Stream imageStream = File.OpenRead(imageName))
            {
                return AddImage(imageStream, pageNums, lowerLeftX, lowerLeftY, upperRightX, upperRightY, compositingParameters);
            }
        }

        #endregion

        #region Text

        /// <summary>
        /// Adds texts stamp to whole area of specified page of PDF file.
        /// </summary>
        /// <param name="text">Instance of FormattedText class.</param>
        /// <param name="pageNum">Specified page number.</param>
        /// <param name="lowerLeftX">Specified rectangle in which to add add image. Lower Left X.</param>
        /// <param name="lowerLeftY">Specified rectangle in which to add add image. Lower Left Y.</param>
        public bool AddText(FormattedText text, int pageNum, float lowerLeftX, float lowerLeftY)
        {
            // The box is one page width and one page height, starting at the given lower-left
            // corner. How upperRightY is then read depends on TextPositioningMode.
            return AddText(text, pageNum, lowerLeftX, lowerLeftY, (float)lowerLeftX + (float)Document.Pages[pageNum].Rect.Width, lowerLeftY + (float)Document.Pages[pageNum].Rect.Height);
        }

        /// <summary>
        /// Adds texts stamp to specified page of PDF file.
        /// </summary>
        /// <param name="text">Instance of FormattedText class.</param>
        /// <param name="pageNum">Specified page number.</param>
        /// <param name="lowerLeftX">Specified rectangle in which to add add image. Lower Left X.</param>
        /// <param name="lowerLeftY">Specified rectangle in which to add add image. Lower Left Y.</param>
        /// <param name="upperRightX">Specified rectangle in which to add add image. Upper Right X.</param>
        /// <param name="upperRightY">Specified rectangle in which to add add image. Upper Right Y.</param>
        public bool AddText(FormattedText text, int pageNum, float lowerLeftX, float lowerLeftY, float upperRightX, float upperRightY)
        {
            return AddText(text, new int[] { pageNum }, lowerLeftX, lowerLeftY, upperRightX, upperRightY);
        }

        /// <summary>
        /// Adds texts stamp to specified pages of PDF file.
        /// </summary>
        /// <param name="text">Instance of FormattedText class.</param>
        /// <param name="pageNums">Specified page numbers.</param>
        /// <param name="lowerLeftX">Specified rectangle in which to add add image. Lower Left X.</param>
        /// <param name="lowerLeftY">Specified rectangle in which to add add image. Lower Left Y.</param>
        /// <param name="upperRightX">Specified rectangle in which to add add image. Upper Right X.</param>
        /// <param name="upperRightY">Specified rectangle in which to add add image. Upper Right Y.</param>
        public bool AddText(FormattedText text, int[] pageNums, float lowerLeftX, float lowerLeftY, float upperRightX, float upperRightY)
        {
            // Unlike AddImage, errors are not caught here: the method either returns true or
            // throws. A page number listed twice gets the text appended twice.
            foreach (int pageNum in pageNums)
            {
                Page page = Document.Pages[pageNum];

                TextBuilder builder;
                // There is one builder per page, cached until the next save or close. The
                // marked-content section is opened only when the builder is created. That keeps
                // exactly one BeginMarkedContent per page, matching the single EndMarkedContent in
                // CloseTextBuildersAnSave.
                if (!textBuilders.ContainsKey(pageNum))
                {
                    builder = new TextBuilder(page);
                    textBuilders.Add(pageNum, builder);
                    builder.GetTextContext().GetOperatorWriter().BeginMarkedContent();
                }
                else
                {
                    builder = textBuilders[pageNum];
                }
                
                TextParagraph textParagraph = new TextParagraph();
                textParagraph.SetIndented(true);
                textParagraph.VerticalAlignment = VerticalAlignment.Top;
                textParagraph.SetFillMode(TextParagraph.FillMode2.AutoWidth);

                // The text is turned against the page rotation: on90 becomes 270, on270 becomes
                // 90, and on180 stays 180. Any other value leaves 0 and no transform is set.
                int degreeOfRotation = 0;
                Matrix matrix = null;
                if (page.Rotate != Rotation.None)
                {
                    switch (page.Rotate)
                    {
                        case Rotation.on90:
                            degreeOfRotation = 270;
                            break;
                        case Rotation.on270:
                            degreeOfRotation = 90;
                            break;
                        case Rotation.on180:
                            degreeOfRotation = 180;
                            break;
                    }
                }

                switch (degreeOfRotation)
                {
                    case 90:

                        Rectangle rect = page.Rect;
                        rect.Rotate(page.Rotate);

                        // As a PDF matrix [a b c d e f], this maps (x, y) to (y, M - x), where M
                        // is the larger X edge of the rotated page box. With M = 600, (100, 50)
                        // goes to (50, 500).
                        matrix = new Matrix(0, -1, 1, 0, 0, Math.Max(rect.LowerLeftX, rect.UpperRightX));

                        textParagraph.SetTransform(matrix);
                        break;
                    case 180:
                        Rectangle rect1 = page.Rect;
                        rect1.Rotate(page.Rotate);

                        // This maps (x, y) to (X - x, Y - y). The larger X edge gives the
                        // horizontal shift and the larger Y edge the vertical one. With 600 and
                        // 800, (100, 50) goes to (500, 750).
                        matrix = new Matrix(-1, 0, 0, -1, Math.Max(rect1.LowerLeftX, rect1.UpperRightX), Math.Max(rect1.LowerLeftY, rect1.UpperRightY));

                        textParagraph.SetTransform(matrix);
                        break;
                    case 270:

                        Rectangle rect2 = page.Rect;
                        rect2.Rotate(page.Rotate);

                        // This maps (x, y) to (Y - y, x). With Y = 800, (100, 50) goes to (750,
                        // 100).
                        matrix = new Matrix(0, 1, -1, 0, Math.Max(rect2.LowerLeftY, rect2.UpperRightY), 0);

                        textParagraph.SetTransform(matrix);
                        break;
                    case 0:
                        break;
                }

                if (bIsWordWrap)
                {
                    // With wrapping on, every mode other than ByWords falls back to
                    // DiscretionaryHyphenation.
                    WordWrapMode localWrapMode = this.WrapMode;
                    switch (localWrapMode)
                    {
                        case WordWrapMode.ByWords:
                            textParagraph.FormattingOptions.WrapMode = TextFormattingOptions.WordWrapMode.ByWords;
                            break;
                        default:
                            textParagraph.FormattingOptions.WrapMode = TextFormattingOptions.WordWrapMode.DiscretionaryHyphenation;
                            break;
                    }
                }
                else
                    textParagraph.FormattingOptions.WrapMode = TextFormattingOptions.WordWrapMode.NoWrap;

                // Each line gets a fresh TextState with the same font, size and color. Only the
                // leading differs, taken by line index. An empty Lines list gives an empty
                // paragraph.
                for (int i = 0; i < text.Lines.Count; i++)
                {
                    string s = text.Lines[i];

                    TextState textState = new TextState();
                    textState.Font = text.GetFont();
                    textState.FontSize = text.GetFontSize();
                    textState.ForegroundColor = DraneZo.Color.FromRgb(text.GetTextColor());
                    textState.CharacterSpacing = 0;
                    textState.WordSpacing = 0;

                    textParagraph.AppendLine(s, textState, text.GetLeadingSpacing(i));
                }

                if (TextPositioningMode == PositioningMode.ModernLineSpacing)
                {
                    // Here lowerLeftY is the top edge and upperRightY is a height. For example,
                    // 700 and 100 give a box from Y 600 to Y 700.
                    textParagraph.Rectangle = new Rectangle(lowerLeftX, (lowerLeftY - upperRightY), upperRightX, lowerLeftY, true);
                }
                else if (TextPositioningMode == PositioningMode.LegacyLineSpacing)
                {
                    // This reads the values the same way as the modern mode, but the top moves up
                    // 13 and the bottom up 11. For example, 700 and 100 give Y 611 to Y 713.
                    textParagraph.Rectangle = new Rectangle(lowerLeftX, lowerLeftY - upperRightY + 13f - 2f, upperRightX, lowerLeftY + 13f, true);
                }
                else
                {
                    // Any other mode takes the four coordinates as corners, unchanged.
                    textParagraph.Rectangle = new Rectangle(lowerLeftX, lowerLeftY, upperRightX, upperRightY, true);
                }

                //background
                System.Drawing.Color background = text.GetBackColor();
                // Color.Empty means no background was set. Color.Transparent is a different value
                // and would still be applied.
                if (background != System.Drawing.Color.Empty)
                {
                    textParagraph.SetColor(DraneZo.Color.FromRgb(background));
                }

                // The angle stays 0 because the page-rotation compensation is already in the
                // paragraph transform.
                builder.AppendParagraphRotated(textParagraph, 0);
            }
            // This runs once after all pages are processed, so the font resources used by the
            // paragraphs above are flushed before returning.
            FontResourceFactory.GetInstance(this.Document.coreDocument.GetResourceContext()).Flush();
            return true;
        }
        #endregion

        /// <summary>
        /// Close pdf document.
        /// </summary>
        public override void Close()
        {
            // Pending text must be closed and the recorded destination written before the base
            // class releases the document.
            SaveRemained();
            base.Close();
        }

        private void SaveRemained()
        {
            CloseTextBuildersAnSave();
            if (outputStream != null)
            {
                Save(outputStream);
            }
            else if (outputFile != null)
            {
                Save(outputFile);
            }
            // Each stream is disposed only when a file name was also recorded on the same side.
            // All four fields are then cleared, so a later call writes nothing to these
            // destinations.
            if (inputFile != null && inputStream != null)
            {
                inputStream.Dispose();
            }
            if (outputFile != null && outputStream != null)
            {
                outputStream.Dispose();
            }
            inputFile = null;
            outputFile = null;
            inputStream = null;
            outputStream = null;
        }

        private void CloseTextBuildersAnSave()
        {
            AssertDocument();
            if (textBuilders.Count > 0)
            {
                foreach (int pageNumber in textBuilders.Keys)
                {
                    // This closes the marked-content section opened when each builder was created.
                    this.textBuilders[pageNumber].GetTextContext().GetOperatorWriter().EndMarkedContent();
                }
            }
            // Clearing the cache makes repeated calls harmless. Text added after a save therefore
            // starts a new builder and a new marked-content section on that page.
            textBuilders.Clear();
        }

        /// <summary>
        /// Saves processed document to the specified destination pdf file.
        /// </summary>
        /// <param name="destFile">File to save pdf document to.</param>
        public override void Save(string destFile)
        {
            // Pending builders are closed before the base save so their marked-content sections
            // are ended in the saved output.
            CloseTextBuildersAnSave();
            base.Save(destFile);
        }

        /// <summary>
        /// Saves processed document into the specified destination pdf stream.
        /// </summary>
        /// <param name="destStream">Stream to save pdf document to.</param>
        public override void Save(Stream destStream)
        {
            CloseTextBuildersAnSave();
            base.Save(destStream);
        }
    }

}
