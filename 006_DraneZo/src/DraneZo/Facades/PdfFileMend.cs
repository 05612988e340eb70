using DraneZo.Text;
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace DraneZo.Facades
{
    /// <summary>
    /// Facade for editing of any existing PDF file:
    /// text, images, etc.
    /// </summary>
    public sealed class PdfFileMend : SaveableFacade
    {
        /// <summary>
        /// These fields are filled only by the obsolete constructors and properties. CloseDoc reads
        /// them to decide where to save and which streams to dispose.
        /// </summary>
        private string m_inputFileName;
        private string m_outputFileName;
        private Stream m_inputStream;
        private Stream m_outputStream;
        private bool m_isWordWrap;
        private WordWrapMode m_wordWrapMode;
        private PositioningMode m_positioningMode;

        /// <summary>
        /// One TextBuilder per page number, shared by every AddText call until the next flush.
        /// Save, Close and FlushTextBuilder empty it, so text added after a save starts fresh
        /// builders.
        /// </summary>
        private DefaultValueDictionary<int, TextBuilder> textBuilderDictionary = new DefaultValueDictionary<int, TextBuilder>();

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfFileMend"/> class.
        /// </summary>
        public PdfFileMend()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfFileMend"/> class with destination file path.
        /// </summary>
        /// <param name="inputFileName">Source file name.</param>
        /// <param name="outputFileName">Destination file name.</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileMend(String inputFileName, String outputFileName)
        {
            this.m_inputFileName = inputFileName;
            this.m_outputFileName = outputFileName;
            // The input is bound immediately, while the output name is kept for Close, which saves
            // to it.
            BindPdf(this.m_inputFileName, null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfFileMend"/> class with destination <see cref="Stream"/>.
        /// </summary>
        /// <param name="inputStream">Source stream.</param>
        /// <param name="outputStream">Destination steam.</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileMend(Stream inputStream, Stream outputStream)
        {
            this.m_inputStream = inputStream;
            this.m_outputStream = outputStream;
            // The output stream is kept for Close, which saves to it. The input stream is not
            // disposed by this class unless an input file name is also set.
            BindPdf(this.m_inputStream, null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfFileMend"/> class with <see cref="Document"/>.
        /// </summary>
        /// <param name="document"><see cref="Document"/> to view.</param>
        public PdfFileMend(Document document)
            : base(document)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfFileMend"/> class with <see cref="Document"/> and destination file path.
        /// </summary>
        /// <param name="document"><see cref="Document"/> to view.</param>
        /// <param name="outputFileName">Destination file name.</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileMend(Document document, String outputFileName)
            : base(document)
        {
            this.m_outputFileName = outputFileName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfFileMend"/> class with <see cref="Document"/> and destination <see cref="Stream"/>.
        /// </summary>
        /// <param name="document"><see cref="Document"/> to view.</param>
        /// <param name="destStream">Destination steam.</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileMend(Document document, Stream destStream)
            : base(document)
        {
            this.m_outputStream = destStream;
        }

        /// <summary>
        /// Gets or sets the input <see cref="Stream"/>.
        /// </summary>
        [Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
        public Stream InputStream
        {
            get
            {
                return this.m_inputStream;
            }
            set
            {
                this.m_inputStream = value;
                // Setting this property rebinds the facade to the new stream.
                BindPdf(value, null);
            }
        }

        /// <summary>
        /// Gets or sets the output <see cref="Stream"/>.
        /// </summary>
        [Obsolete("Use Save(outputStream) method for getting facade results.")]
        public Stream OutputStream
        {
            get
            {
                return this.m_outputStream;
            }
            set
            {
                this.m_outputStream = value;
            }
        }

        /// <summary>
        /// Gets or sets the input file name.
        /// </summary>
        [Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
        public string InputFile
        {
            get
            {
                return this.m_inputFileName;
            }
            set
            {
                this.m_inputFileName = value;
                // Setting this property rebinds the facade to the named file.
                BindPdf(value, null);
            }
        }

        /// <summary>
        /// Gets or sets the output file name.
        /// </summary>
        [Obsolete("Use Save(outputFile) method for getting facade results.")]
        public string OutputFile
        {
            get
            {
                return this.m_outputFileName;
            }
            set
            {
                this.m_outputFileName = value;
            }
        }

        /// <summary>
        /// Sets a value indicating whether word wrap should be used.
        /// </summary>
        public bool IsWordWrap
        {
            // The property is write-only and defaults to false, which means no wrapping.
            set
            {
                this.m_isWordWrap = value;
            }
        }

        /// <summary>
        /// Gets or sets the word wrap mode (works for Text added by AddText()).
        /// </summary>
        public WordWrapMode WrapMode
        {
            get
            {
                return m_wordWrapMode;
            }
            set
            {
                m_wordWrapMode = value;
            }
        }

        /// <summary>
        /// Gets or sets the mode used to position text added by AddText().
        /// </summary>
        public PositioningMode TextPositioningMode
        {
            get
            {
                return m_positioningMode;
            }
            set
            {
                m_positioningMode = value;
            }
        }

        /// <summary>
        /// Adds the image at the specified page and the rectangle.
        /// </summary>
        /// <param name="imageStream">Image stream.</param>
        /// <param name="pageNum">The page number (starting from 1).</param>
        /// <param name="lowerLeftX">The left X value.</param>
        /// <param name="lowerLeftY">The left Y value.</param>
        /// <param name="upperRightX">The right X value.</param>
        /// <param name="upperRightY">The right Y value.</param>
        /// <returns><c>true</c> if image is added successfully; otherwise, <c>false</c>.</returns>
        public bool AddImage(
                            Stream imageStream,
                            Int32 pageNum,
                            Single lowerLeftX,
                            Single lowerLeftY,
                            Single upperRightX,
                            Single upperRightY)
        {
            // A null compositing parameter is passed through to Page.AddImage unchanged.
            return AddImage(imageStream, new int[] { pageNum }, lowerLeftX, lowerLeftY, upperRightX, upperRightY, null);
        }

        /// <summary>
        /// Adds the image at the specified page and the rectangle.
        /// </summary>
        /// <param name="imageStream">Image stream.</param>
        /// <param name="pageNum">The page number (starting from 1).</param>
        /// <param name="lowerLeftX">The left X value.</param>
        /// <param name="lowerLeftY">The left Y value.</param>
        /// <param name="upperRightX">The right X value.</param>
        /// <param name="upperRightY">The right Y value.</param>
        /// <param name="compositingParameters">The compositing parameters</param>
        /// <returns><c>true</c> if image is added successfully; otherwise, <c>false</c>.</returns>
        public bool AddImage(
                            Stream imageStream,
                            Int32 pageNum,
                            Single lowerLeftX,
                            Single lowerLeftY,
                            Single upperRightX,
                            Single upperRightY,
                            CompositingParameters compositingParameters)
        {
            return AddImage(imageStream, new int[] { pageNum }, lowerLeftX, lowerLeftY, upperRightX, upperRightY, compositingParameters);
        }

        /// <summary>
        /// Adds the image at the specified pages and the rectangle.
        /// </summary>
        /// <param name="imageStream">Image stream.</param>
        /// <param name="pageNums">The array of page numbers (starting from 1).</param>
        /// <param name="lowerLeftX">The left X value.</param>
        /// <param name="lowerLeftY">The left Y value.</param>
        /// <param name="upperRightX">The right X value.</param>
        /// <param name="upperRightY">The right Y value.</param>
        /// <returns><c>true</c> if image is added successfully; otherwise, <c>false</c>.</returns>
        public bool AddImage(
                    Stream imageStream,
                    int[] pageNums,
                    Single lowerLeftX,
                    Single lowerLeftY,
                    Single upperRightX,
                    Single upperRightY)
        {
            return AddImage(imageStream, pageNums, lowerLeftX, lowerLeftY, upperRightX, upperRightY, null);
        }

        /// <summary>
        /// Adds the image at the specified pages and the rectangle.
        /// </summary>
        /// <param name="imageStream">Image stream.</param>
        /// <param name="pageNums">The array of page numbers (starting from 1).</param>
        /// <param name="lowerLeftX">The left X value.</param>
        /// <param name="lowerLeftY">The left Y value.</param>
        /// <param name="upperRightX">The right X value.</param>
        /// <param name="upperRightY">The right Y value.</param>
        /// <param name="compositingParameters">The compositing parameters.</param>
        /// <returns><c>true</c> if image is added successfully; otherwise, <c>false</c>.</returns>
        public bool AddImage(
                    Stream imageStream,
                    int[] pageNums,
                    Single lowerLeftX,
                    Single lowerLeftY,
                    Single upperRightX,
                    Single upperRightY,
                    CompositingParameters compositingParameters)
        {
            AssertDocument();

            // Any exception on any page makes the call return false. Pages handled earlier in the
            // array keep their image, so a false result can still leave the document partly
            // changed.
            try
            {
                foreach (int pageNum in pageNums)
                {
                    // Page numbers start at 1. An out-of-range number throws inside the try and
                    // turns into a false result.
                    Page page = Document.Pages[pageNum];
                    // Each page gets its own export settings built on the same image stream.
                    ImageExportSettings img = new ImageExportSettings();
                    img.SetOutputStream(imageStream);
                    page.AddImage(img, new Rectangle(lowerLeftX, lowerLeftY, upperRightX, upperRightY, true), null, compositingParameters, true);
                    // With a knockout group, each element is composited only against the group's
                    // initial backdrop, so overlapping content does not show through. Knockout is
                    // turned off after stamping so the image composites with what is already on
                    // the page. A page without a group, or whose knockout is not True, is left
                    // untouched.
                    if (page.Group != null && page.Group.GetKnockout() == ExtendedBoolean.True)
                    {
                        page.Group.SetKnockout(ExtendedBoolean.False);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Adds the image at the specified page and the rectangle.
        /// </summary>
        /// <param name="imageName">The name of the picture file.</param>
        /// <param name="pageNum">The page number (starting from 1).</param>
        /// <param name="lowerLeftX">The left X value.</param>
        /// <param name="lowerLeftY">The left Y value.</param>
        /// <param name="upperRightX">The right X value.</param>
        /// <param name="upperRightY">The right Y value.</param>
        /// <returns><c>true</c> if image is added successfully; otherwise, <c>false</c>.</returns>
        public bool AddImage(
                            String imageName,
                            Int32 pageNum,
                            Single lowerLeftX,
                            Single lowerLeftY,
                            Single upperRightX,
                            Single upperRightY)
        {
            // The file is opened before the stream overload's try block. A missing or unreadable
            // file therefore throws instead of returning false.
            FileStream fs = System.IO.File.OpenRead(imageName);
            try
            {
                return AddImage(fs, pageNum, lowerLeftX, lowerLeftY, upperRightX, upperRightY);
            }
            finally
            {
                fs.Dispose();
            }
        }

        /// <summary>
        /// Adds the image at the specified page and the rectangle.
        /// </summary>
        /// <param name="imageName">The name of the picture file.</param>
        /// <param name="pageNum">The page number (starting from 1).</param>
        /// <param name="lowerLeftX">The left X value.</param>
        /// <param name="lowerLeftY">The left Y value.</param>
        /// <param name="upperRightX">The right X value.</param>
        /// <param name="upperRightY">The right Y value.</param>
        /// <param name="compositingParameters">The compositing parameters</param>
        /// <returns><c>true</c> if image is added successfully; otherwise, <c>false</c>.</returns>
        public bool AddImage(
                            String imageName,
                            Int32 pageNum,
                            Single lowerLeftX,
                            Single lowerLeftY,
                            Single upperRightX,
                            Single upperRightY,
                            CompositingParameters compositingParameters)
        {
            using (FileStream fs = System.IO.File.OpenRead(imageName))
            {
                return AddImage(fs, pageNum, lowerLeftX, lowerLeftY, upperRightX, upperRightY, compositingParameters);
            }
        }

        /// <summary>
        /// Adds the image at the specified pages and the rectangle.
        /// </summary>
        /// <param name="imageName">The name of the picture file.</param>
        /// <param name="pageNums">The array of page numbers (starting from 1).</param>
        /// <param name="lowerLeftX">The left X value.</param>
        /// <param name="lowerLeftY">The left Y value.</param>
        /// <param name="upperRightX">The right X value.</param>
        /// <param name="upperRightY">The right Y value.</param>
        /// <returns><c>true</c> if image is added successfully; otherwise, <c>false</c>.</returns>
        public bool AddImage(
                    String imageName,
                    int[] pageNums,
                    Single lowerLeftX,
                    Single lowerLeftY,
                    Single upperRightX,
                    Single upperRightY)
        {
            using (FileStream fs = System.IO.File.OpenRead(imageName))
            {
                return AddImage(fs, pageNums, lowerLeftX, lowerLeftY, upperRightX, upperRightY);
            }
        }

        /// <summary>
        /// Adds the image at the specified pages and the rectangle.
        /// </summary>
        /// <param name="imageName">The name of the picture file.</param>
        /// <param name="pageNums">The array of page numbers (starting from 1).</param>
        /// <param name="lowerLeftX">The left X value.</param>
        /// <param name="lowerLeftY">The left Y value.</param>
        /// <param name="upperRightX">The right X value.</param>
        /// <param name="upperRightY">The right Y value.</param>
        /// <param name="compositingParameters">The compositing parameters.</param>
        /// <returns><c>true</c> if image is added successfully; otherwise, <c>false</c>.</returns>
        public bool AddImage(
                    String imageName,
                    int[] pageNums,
                    Single lowerLeftX,
                    Single lowerLeftY,
                    Single upperRightX,
                    Single upperRightY,
                    CompositingParameters compositingParameters)
        {
            using (FileStream fs = System.IO.File.OpenRead(imageName))
            {
                return AddImage(fs, pageNums, lowerLeftX, lowerLeftY, upperRightX, upperRightY, compositingParameters);
            }
        }

        /// <summary>
        /// Adds the text string to the complete specified page.
        /// </summary>
        /// <param name="text">The <see cref="FormattedText"/>.</param>
        /// <param name="pageNum">The page to insert text (starting from 1).</param>
        /// <param name="lowerLeftX">The start of the lower left X value.</param>
        /// <param name="lowerLeftY">The start of the lower left Y value.</param>
        /// <returns><c>true</c> if text is added successfully; otherwise, <c>false</c>.</returns>
        public bool AddText(FormattedText text, Int32 pageNum, Single lowerLeftX, Single lowerLeftY)
        {
            // The box spans one full page size from the start point. For example, a 612 by 792
            // page with start (50, 100) gives an upper right of (662, 892). The page lookup
            // happens here, so a bad page number throws before any text is added.
            return AddText(text, pageNum, lowerLeftX,
                            lowerLeftY,
                            lowerLeftX + (float)Document.Pages[pageNum].Rect.Width,
                            lowerLeftY + (float)Document.Pages[pageNum].Rect.Height);
        }

        /// <summary>
        /// Adds the text string to the rect of the specified page.
        /// </summary>
        /// <param name="text">The <see cref="FormattedText"/>.</param>
        /// <param name="pageNum">The page to insert text (starting from 1).</param>
        /// <param name="lowerLeftX">The left X value.</param>
        /// <param name="lowerLeftY">The left Y value.</param>
        /// <param name="upperRightX">The right X value.</param>
        /// <param name="upperRightY">The right Y value.</param>
        /// <returns><c>true</c> if text is added successfully; otherwise, <c>false</c>.</returns>
        public bool AddText(
                    FormattedText text,
                    Int32 pageNum,
                    Single lowerLeftX,
                    Single lowerLeftY,
                    Single upperRightX,
                    Single upperRightY)
        {
            // A single page is wrapped in an array so all text placement goes through one path.
            return AddText(text, new int[] { pageNum }, lowerLeftX, lowerLeftY, upperRightX, upperRightY);
        }

        /// <summary>
        /// Adds the text string to the rect of the specified pages.
        /// </summary>
        /// <param name="text">The <see cref="FormattedText"/>.</param>
        /// <param name="pageNums">The pages to insert text (starting from 1).</param>
        /// <param name="lowerLeftX">The left X value.</param>
        /// <param name="lowerLeftY">The left Y value.</param>
        /// <param name="upperRightX">The right X value.</param>
        /// <param name="upperRightY">The right Y value.</param>
        /// <returns><c>true</c> if text is added successfully; otherwise, <c>false</c>.</returns>
        public bool AddText(
                    FormattedText text,
                    int[] pageNums,
                    Single lowerLeftX,
                    Single lowerLeftY,
                    Single upperRightX,
                    Single upperRightY)
        {
            // AddText has no catch. It either returns true or throws, for example on a bad page
            // number or null text. Pages processed before the failure keep their paragraphs.
            for (int pNum = 0; pNum < pageNums.Length; pNum++)
            {
                int currentPageNum = pageNums[pNum];
                Page page = Document.Pages[currentPageNum];
                TextBuilder textBuilder;
                if (!textBuilderDictionary.ContainsKey(pageNums[pNum]))
                {
                    textBuilder = new TextBuilder(page);
                    textBuilderDictionary.Add(pageNums[pNum], textBuilder);
                    // A builder is created once per page and kept in textBuilderDictionary. Its
                    // operator updates stay suspended until FlushTextBuilder resumes them, so
                    // every AddText call on that page goes into the same suspended builder.
                    textBuilder.GetContentProcessor().GetOperators().SuspendUpdate();
                }
                else
                {
                    textBuilder = textBuilderDictionary[(pageNums[pNum])];
                }

                TextParagraph paragraph = new TextParagraph();
                paragraph.SetHasListMarker(true);
                paragraph.VerticalAlignment = VerticalAlignment.Top;
                paragraph.SetBackgroundMode(TextParagraph.BackgroundKind.Rectangle);
                int rotation = 0;
                // Each quarter-turn of the page is mapped to its opposite: on90 becomes 270 and
                // on270 becomes 90, while 180 and None keep their values. The switch below picks
                // the paragraph transform from this counter-rotation.
                switch (page.Rotate)
                {
                    case Rotation.on90:
                        rotation = 270;
                        break;
                    case Rotation.on180:
                        rotation = 180;
                        break;
                    case Rotation.on270:
                        rotation = 90;
                        break;
                    case Rotation.None:
                        rotation = 0;
                        break;
                }

                Matrix matrix = null;
                switch (rotation)
                {
                    case 90:
                        Rectangle r0 = page.Rect;
                        r0.Rotate(page.Rotate);
                        // Math.Max takes the far edge of the rotated page rectangle whatever
                        // corner order Rotate leaves. Only the Y translation is set for this turn.
                        matrix = new Matrix(0, -1, 1, 0, 0, Math.Max(r0.LLX, r0.URX));
                        paragraph.SetTransform(matrix);
                        break;
                    case 180:
                        Rectangle r90Down = page.Rect;
                        r90Down.Rotate(page.Rotate);
                        // A half turn needs both translations, taken as the far edges of the
                        // rotated rectangle.
                        matrix = new Matrix(-1, 0, 0, -1, Math.Max(r90Down.LLX, r90Down.URX), Math.Max(r90Down.LLY, r90Down.URY));

                        paragraph.SetTransform(matrix);
                        break;
                    case 270:
                        Rectangle r90 = page.Rect;
                        r90.Rotate(page.Rotate);
                        // Only the X translation is set for this turn, again from the far edge of
                        // the rotated rectangle.
                        matrix = new Matrix(0, 1, -1, 0, Math.Max(r90.LLY, r90.URY), 0);

                        paragraph.SetTransform(matrix);
                        break;
                    default:
                        break;
                }

                // When IsWordWrap was never set it is false, text is not wrapped, and WrapMode is
                // ignored.
                if (m_isWordWrap)
                {
                    WordWrapMode wrapWordMode = WrapMode;
                    switch (wrapWordMode)
                    {
                        case WordWrapMode.ByWords:
                            paragraph.FormattingOptions.WrapMode = TextFormattingOptions.WordWrapMode.ByWords;
                            break;
                        // Every mode other than ByWords falls back to discretionary hyphenation.
                        default:
                            paragraph.FormattingOptions.WrapMode = TextFormattingOptions.WordWrapMode.DiscretionaryHyphenation;
                            break;
                    }
                }
                else
                {
                    paragraph.FormattingOptions.WrapMode = TextFormattingOptions.WordWrapMode.NoWrap;
                }

                // Each segment becomes its own line. All lines share the text's font, size and
                // colour, and only the hyperlink is looked up per segment index.
                for (int i = 0; i < text.Segments.Count; i++)
                {
                    String segment = text.Segments[i];
                    TextState textState = new TextState();
                    textState.Font = text.GetFont();
                    textState.FontSize = text.GetFontSize();
                    textState.ForegroundColor = Color.FromRgb(text.GetColor());
                    // Character and word spacing are set to zero explicitly for every line.
                    textState.CharacterSpacing = 0f;
                    textState.WordSpacing = 0f;
                    paragraph.AppendLine(segment, textState, text.GetHyperlink(i));
                }

                // In this mode lowerLeftY is the top edge and upperRightY is the height. For
                // example, lowerLeftY 700 and upperRightY 100 give a box from y 600 to 700.
                if (TextPositioningMode == PositioningMode.ModernLineSpacing)
                {
                    paragraph.Rectangle = new DraneZo.Rectangle(
                        lowerLeftX,
                        lowerLeftY - upperRightY,
                        upperRightX,
                        lowerLeftY, true);
                }
                else if (TextPositioningMode == default(PositioningMode))
                {
                    paragraph.Rectangle = new DraneZo.Rectangle(
                        lowerLeftX,
                        lowerLeftY - upperRightY + (float)13 - 2,
                        upperRightX,
                        lowerLeftY + 13 , true);
                }
                else
                {
                    // Every other mode uses the four coordinates as a plain rectangle.
                    paragraph.Rectangle = new DraneZo.Rectangle(
                        lowerLeftX,
                        lowerLeftY,
                        upperRightX,
                        upperRightY, true);
                }
                    
                System.Drawing.Color backgroundColor = text.GetBackgroundColor();
                // Only the Empty sentinel means no background. System.Drawing compares colours by
                // more than their ARGB values, so a colour built from ARGB, even fully
                // transparent, is not equal to Empty and is painted.
                if (backgroundColor != System.Drawing.Color.Empty)
                {
                    paragraph.SetBackgroundColor(Color.FromRgb(backgroundColor));
                }

                // The paragraph goes into the page's suspended builder. Its content reaches the
                // page only when the builder is flushed.
                textBuilder.AppendParagraph(paragraph, 0);
            }

            // Cached resources no longer in use are released once per call, after all pages are
            // done.
            ResourceCache5.GetInstance(this.Document.rawDocument.GetContext()).ReleaseUnused();
            return true;
        }

        /// <summary>
        /// Closes the document.
        /// </summary>
        public override void Close()
        {
            // CloseDoc runs first because flushing and saving need the document that base.Close
            // releases.
            CloseDoc();
            base.Close();
        }

        private void CloseDoc()
        {
            // Pending text must be resumed before saving. Save flushes again, but by then the
            // dictionary is empty and the second flush has no effect.
            FlushTextBuilder();
            // When both an output stream and an output file name are set, only the stream is
            // written.
            if (this.m_outputStream != null)
            {
                Save(this.m_outputStream);
            }
            else if (this.m_outputFileName != null)
            {
                Save(this.m_outputFileName);
            }
            // The input stream is disposed only when an input file name is also set. A stream
            // supplied on its own is left open for the caller.
            if ((this.m_inputFileName != null) && (this.m_inputStream != null))
            {
                this.m_inputStream.Dispose();
            }
            // The same rule applies to output: an output stream without an output file name stays
            // open.
            if ((this.m_outputFileName != null) && (this.m_outputStream != null))
            {
                this.m_outputStream.Dispose();
            }
            // Clearing the destinations means a later Close writes nothing and disposes nothing
            // again.
            this.m_inputFileName = null;
            this.m_outputFileName = null;
            this.m_inputStream = null;
            this.m_outputStream = null;
        }

        /// <summary>
        /// AssertDocument runs first, so flushing, and with it every Save and Close, needs a bound
        /// document.
        /// </summary>
        private void FlushTextBuilder()
        {
            AssertDocument();
            if (textBuilderDictionary.Count > 0)
            {
                foreach (int pageNum in textBuilderDictionary.Keys)
                {
                    textBuilderDictionary[pageNum].GetContentProcessor().GetOperators().ResumeUpdate();
                }
            }

            // After this point the next AddText on any page creates a new builder and suspends it
            // again.
            textBuilderDictionary.Clear();
        }

        /// <summary>
        /// Save the PDF file to new location.
        /// </summary>
        /// <param name="destFile">Name of the target file.</param>
        public override void Save(String destFile)
        {
            // Text builders are flushed first so paragraphs added since the last save are included
            // in the file.
            FlushTextBuilder();
            base.Save(destFile);
        }

        /// <summary>
        /// Save the PDF file to new location.
        /// </summary>
        /// <param name="destStream">The target stream.</param>
        public override void Save(Stream destStream)
        {
            // The stream save flushes first for the same reason as the file save.
            FlushTextBuilder();
            base.Save(destStream);
        }
    }
}
