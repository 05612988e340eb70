using System;
using System.IO;
using System.Drawing;
using DraneZo.Text;


namespace DraneZo.Facades
{
    /// <summary>
    /// Provides capabilities to add text and image into PDF file.
    /// </summary>
    /// <example>
    /// The following example shows how to add an image into an existing PDF file.
    /// <code>
    /// PdfFileMend mender = new PdfFileMend();
    /// mender.BindPdf("input.pdf");
    /// mender.AddImage("image.jpg", 1, 48, 680, 88, 720);
    /// mender.Save("output.pdf");
    /// mender.Close();
    /// </code>
    /// The following example shows how to add a string into an existing PDF file.
    /// <code>
    /// PdfFileMend fileMend = new PdfFileMend();
    /// fileMend.BindPdf("input.pdf");
    /// FormattedText ft = new FormattedText("Hello,World!");
    /// fileMend.AddText(ft, 1, 40, 500);
    /// fileMend.Save("out.pdf");
    /// </code>
    /// </example>
    public sealed class PdfFileMend : SaveableFacade
    {
        #region private fields

        /// <summary>
        /// Streams passed with a file path are disposed by Close; streams passed alone are left
        /// open for the caller.
        /// </summary>
        private String _inputFile;
        private String _outputFile;
        private Stream _inputStrm;
        private Stream _outputStrm;
        private bool _isWordWrap;
        private WordWrapMode _wordWrapMode;
        /// <summary>
        /// Read only when TextPositioningMode is ModernLineSpacing or Legacy; any other value uses
        /// the caller's rectangle as given.
        /// </summary>
        private PositioningMode _positioningMode;
        /// <summary>
        /// To store TextBuilder objects to add all text on the page with single operation
        /// </summary>
        private AttributeMap<int, TextBuilder> _textBuilderDict = new AttributeMap<int, TextBuilder>();

        #endregion

        #region public section

        #region constrructors
        /// <summary>
        /// Creates PdfFileMend facade object
        /// </summary>
        public PdfFileMend()
        {
        }

        /// <summary>
        /// Creates PdfFileMend facade object
        /// </summary>
        /// <param name="inputFileName">Source file path</param>
        /// <param name="outputFileName">Output file path</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileMend(String inputFileName, String outputFileName)
        {
            _inputFile = inputFileName;
            _outputFile = outputFileName;
            // The output path is used only by Close, which saves there; Save(path) ignores it.
            BindPdf(_inputFile, null);
        }

        /// <summary>
        /// Creates PdfFileMend facade object
        /// </summary>
        /// <param name="inputStream">Source stream</param>
        /// <param name="outputStream">Destination stream</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileMend(Stream inputStream, Stream outputStream)
        {
            _inputStrm = inputStream;
            _outputStrm = outputStream;
            BindPdf(_inputStrm, null);
        }

        /// <summary>
        /// Creates PdfFileMend facade object
        /// </summary>
        /// <param name="document">Source document</param>
        public PdfFileMend(Document document)
            : base(document)
        {
        }

        /// <summary>
        /// Creates PdfFileMend facade object
        /// </summary>
        /// <param name="document">Source document</param>
        /// <param name="outputFileName">Output file path</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileMend(Document document, String outputFileName)
            : base(document)
        {
            _outputFile = outputFileName;
        }

        /// <summary>
        /// Creates PdfFileMend facade object
        /// </summary>
        /// <param name="document">Source document</param>
        /// <param name="destStream">Output stream</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileMend(Document document, Stream destStream)
            : base(document)
        {
            _outputStrm = destStream;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Input file stream. Input PDF stream 
        /// </summary>
        [Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
        public System.IO.Stream InputStream
        {
            get { return _inputStrm; }
            set
            {
                _inputStrm = value;
                // Setting the stream rebinds the document at once, dropping any unsaved changes on
                // the previous one.
                BindPdf(value, null);
            }
        }

        /// <summary>
        /// Gets or sets the output stream
        /// </summary>
        [Obsolete("Use Save(outputStream) method for getting facade results.")]
        public Stream OutputStream
        {
            get { return _outputStrm; }
            // Only Close reads this; when both this and OutputFile are set, the stream wins.
            set { _outputStrm = value; }
        }

        /// <summary>
        /// Input file path.
        /// </summary>
        [Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
        public String InputFile
        {
            get { return _inputFile; }
            set
            {
                _inputFile = value;
                // Setting the path rebinds the document at once, like InputStream.
                BindPdf(value, null);
            }
        }

        /// <summary>
        /// Gets or sets the output file path
        /// </summary>
        [Obsolete("Use Save(outputFile) method for getting facade results.")]
        public String OutputFile
        {
            get { return _outputFile; }
            set { _outputFile = value; }
        }

        /// <summary>
        /// Specifies whether text is wrapped using WrapMode; if false, text is not wrapped.
        /// </summary>
        public bool IsWordWrap
        {
            // When false, WrapMode is ignored and text is never wrapped.
            set { _isWordWrap = value; }
        }
        /// <summary>
        /// Specifies the wrap mode
        /// </summary>
        public WordWrapMode WrapMode
        {
            get { return _wordWrapMode; }
            set { _wordWrapMode = value; }
        }

        /// <summary>
        /// Gets or sets the PositioningMode of the text
        /// </summary>
        public PositioningMode TextPositioningMode
        {
            get { return _positioningMode; }
            set { _positioningMode = value; }
        }

        #endregion

        /// <summary>
        /// Adds image to specified location on the PDF page
        /// </summary>
        /// <param name="imageStream">Image file to be added</param>
        /// <param name="pageNum">Specifies the page number on which image is to be added.</param>
        /// <param name="lowerLeftX">X coordinate of lower left of the image</param>
        /// <param name="lowerLeftY">Y coordinate of lower Left of the Image</param>
        /// <param name="upperRightX">X coordinate of upper right of the image</param>
        /// <param name="upperRightY">Y coordinate of upper right of the Image</param>
        /// <returns>True if image is added else false</returns>
        public bool AddImage(Stream imageStream, int pageNum, float lowerLeftX, float lowerLeftY, float upperRightX,
                             float upperRightY)
        {
            return AddImage(imageStream, new int[1] { pageNum }, lowerLeftX, lowerLeftY, upperRightX, upperRightY, null);
        }
        /// <summary>
        /// Adds image to specified location on the PDF page
        /// </summary>
        /// <param name="imageStream">Image file to be added</param>
        /// <param name="pageNum">Specifies the page number on which image is to be added.</param>
        /// <param name="lowerLeftX">X coordinate of lower left of the image</param>
        /// <param name="lowerLeftY">Y coordinate of lower Left of the Image</param>
        /// <param name="upperRightX">X coordinate of upper right of the image</param>
        /// <param name="upperRightY">Y coordinate of upper right of the Image</param>
        /// <param name="compositingParameters">Composting parameters</param>
        /// <returns>True if image is added else false</returns>
        public bool AddImage(Stream imageStream, int pageNum, float lowerLeftX, float lowerLeftY, float upperRightX,
                             float upperRightY, CompositingParameters compositingParameters)
        {
            return AddImage(imageStream, new int[1] { pageNum }, lowerLeftX, lowerLeftY, upperRightX, upperRightY, compositingParameters);
        }
        /// <summary>
        /// Adds image to specified location on the PDF page
        /// </summary>
        /// <param name="imageStream">Image file to be added</param>
        /// <param name="pageNums">Specifies the page numbers on which image is to be added.</param>
        /// <param name="lowerLeftX">X coordinate of lower left of the image</param>
        /// <param name="lowerLeftY">Y coordinate of lower Left of the Image</param>
        /// <param name="upperRightX">X coordinate of upper right of the image</param>
        /// <param name="upperRightY">Y coordinate of upper right of the Image</param>
        /// <returns>True if image is added else false</returns>
        public bool AddImage(Stream imageStream, int[] pageNums, float lowerLeftX, float lowerLeftY,
                             float upperRightX, float upperRightY)
        {
            return AddImage(imageStream, pageNums, lowerLeftX, lowerLeftY, upperRightX, upperRightY, null);
        }
        /// <summary>
        /// Adds image to specified location on the PDF page 
        /// </summary>
        /// <param name="imageStream">Image file to be added</param>
        /// <param name="pageNums">Specifies the page numbers on which image is to be added.</param>
        /// <param name="lowerLeftX">X coordinate of lower left of the image</param>
        /// <param name="lowerLeftY">Y coordinate of lower Left of the Image</param>
        /// <param name="upperRightX">X coordinate of upper right of the image </param>
        /// <param name="upperRightY">Y coordinate of upper right of the Image</param>
        /// <param name="compositingParameters">Composting parameters</param>
        /// <returns>True if image is added else false</returns>
        public bool AddImage(Stream imageStream, int[] pageNums, float lowerLeftX, float lowerLeftY,
                             float upperRightX, float upperRightY,
                             CompositingParameters compositingParameters)
        {
            // Any failure on any page, including a bad page number, is swallowed and reported as
            // false; pages handled before the failure keep their image.
            AssertDocument();
            try
            {
                int length = pageNums.Length;
                for (int ii = 0; ii < length; ii++)
                {
                    int pageNum = pageNums[ii];
                    // Page numbers index Document.Pages directly, so they use its numbering, not
                    // zero-based array positions.
                    Page page = Document.Pages[pageNum];
                    ImageSource image = new ImageSource();
                    // The same stream is loaded once per page, so for several pages it is read
                    // once per entry in pageNums.
                    image.Load(imageStream);
                    page.AddImageSource(image, new Rectangle(lowerLeftX, lowerLeftY, upperRightX, upperRightY), null, compositingParameters,
                                  true);

                    // After each image a page group of kind True is set to False; pages with no
                    // group are left as they are.
                    if (page.Group != null && page.Group.GetKind() == ExtendedBoolean.True)
                        page.Group.SetKind(ExtendedBoolean.False);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Adds image to specified location on the PDF page 
        /// </summary>
        /// <param name="imageName">Name of file that contains the image.</param>
        /// <param name="pageNum">Specifies the page number on which image is to be added.</param>
        /// <param name="lowerLeftX">X coordinate of lower left of the image</param>
        /// <param name="lowerLeftY">Y coordinate of lower Left of the Image</param>
        /// <param name="upperRightX">X coordinate of upper right of the image </param>
        /// <param name="upperRightY">Y coordinate of upper right of the Image</param>
        /// <returns>True if image is added else false</returns>
        public bool AddImage(string imageName, int pageNum, float lowerLeftX, float lowerLeftY,
                             float upperRightX, float upperRightY)
        {
            // The file is opened and closed here; the caller owns nothing.
            using (Stream fileStream = File.OpenRead(imageName))
            {
                return AddImage(fileStream, pageNum, lowerLeftX, lowerLeftY, upperRightX, upperRightY);
            }
        }
        /// <summary>
        /// Adds image to specified location on the PDF page 
        /// </summary>
        /// <param name="imageName">Name of file that contains the image.</param>
        /// <param name="pageNum">Specifies the page number on which image is to be added.</param>
        /// <param name="lowerLeftX">X coordinate of lower left of the image</param>
        /// <param name="lowerLeftY">Y coordinate of lower Left of the Image</param>
        /// <param name="upperRightX">X coordinate of upper right of the image </param>
        /// <param name="upperRightY">Y coordinate of upper right of the Image</param>
        /// <param name="compositingParameters">Composting parameters</param>
        /// <returns>True if image is added else false</returns>
        public bool AddImage(string imageName, int pageNum, float lowerLeftX, float lowerLeftY,
                             float upperRightX, float upperRightY, CompositingParameters compositingParameters)
        {
            using (Stream fileStream = File.OpenRead(imageName))
            {
                return AddImage(fileStream, pageNum, lowerLeftX, lowerLeftY, upperRightX, upperRightY,
                                        compositingParameters);
            }
        }
        /// <summary>
        /// Adds image to specified location on the PDF page(s) 
        /// </summary>
        /// <param name="imageName">Name of file that contains the image.</param>
        /// <param name="pageNums">Specifies the page number on which image is to be added.</param>
        /// <param name="lowerLeftX">X coordinate of lower left of the image</param>
        /// <param name="lowerLeftY">Y coordinate of lower Left of the Image</param>
        /// <param name="upperRightX">X coordinate of upper right of the image </param>
        /// <param name="upperRightY">Y coordinate of upper right of the Image</param>
        /// <returns>True if image is added else false</returns>
        public bool AddImage(string imageName, int[] pageNums, float lowerLeftX, float lowerLeftY,
                             float upperRightX, float upperRightY)
        {
            using (Stream fileStream = File.OpenRead(imageName))
            {
                return AddImage(fileStream, pageNums, lowerLeftX, lowerLeftY, upperRightX, upperRightY);
            }
        }
        /// <summary>
        /// Adds image to specified location on the PDF page(s) 
        /// </summary>
        /// <param name="imageName">Name of file that contains the image.</param>
        /// <param name="pageNums">Specifies the page number on which image is to be added.</param>
        /// <param name="lowerLeftX">X coordinate of lower left of the image</param>
        /// <param name="lowerLeftY">Y coordinate of lower Left of the Image</param>
        /// <param name="upperRightX">X coordinate of upper right of the image </param>
        /// <param name="upperRightY">Y coordinate of upper right of the Image</param>
        /// <param name="compositingParameters">Composting parameters</param>
        /// <returns>True if image is added else false</returns>
        public bool AddImage(string imageName, int[] pageNums, float lowerLeftX, float lowerLeftY,
                             float upperRightX, float upperRightY, CompositingParameters compositingParameters)
        {
            using (Stream fileStream = File.OpenRead(imageName))
            {
                return AddImage(fileStream, pageNums, lowerLeftX, lowerLeftY, upperRightX, upperRightY,
                                        compositingParameters);
            }
        }

        #region Add Formatted Text in PDF Document

        /// <summary>
        /// Adds formatted text to a specified location on the desired PDF page
        /// </summary>
        /// <param name="text">Specifies the formatted text to insert.</param>
        /// <param name="pageNum">Specifies the page number on which text is to be inserted .</param>
        /// <param name="lowerLeftX">X coordinate of lower left  of the text</param>
        /// <param name="lowerLeftY">Y coordinate of lower Left  of the text</param>
        /// <returns>True if text is added else false</returns>
        public bool AddText(FormattedText text, int pageNum, float lowerLeftX, float lowerLeftY)
        {
            // The upper-right corner is the lower-left corner moved by one full page size. For a
            // 595 x 842 page at (40, 500) it becomes (635, 1342), which ModernLineSpacing turns
            // into a box from y = -842 up to y = 500.
            return AddText(text, pageNum, lowerLeftX, lowerLeftY, lowerLeftX + (float)Document.Pages[pageNum].Rect.Width, lowerLeftY + (float)Document.Pages[pageNum].Rect.Height);
        }
        /// <summary>
        /// Adds formatted text to a specified location on the desired PDF page
        /// </summary>
        /// <param name="text">Specifies the formatted text to insert.</param>
        /// <param name="pageNum">Specifies the page number on which text is to be inserted .</param>
        /// <param name="lowerLeftX">X coordinate of lower left  of the text</param>
        /// <param name="lowerLeftY">Y coordinate of lower Left  of the text</param>
        /// <param name="upperRightX">X coordinate of upper right .</param>
        /// <param name="upperRightY">Y coordinate of upper right .</param>
        /// <returns>True if text is added else false</returns>
        public bool AddText(FormattedText text, int pageNum, float lowerLeftX, float lowerLeftY,
                            float upperRightX, float upperRightY)
        {
            return AddText(text, new int[1] { pageNum }, lowerLeftX, lowerLeftY, upperRightX, upperRightY);
        }
        /// <summary>
        /// Adds formatted text to a specified location on the desired PDF pages.
        /// </summary>
        /// <param name="text">Specifies the formatted  text to insert.</param>
        /// <param name="pageNums">Specifies the page numbers on which text is to be inserted .</param>
        /// <param name="lowerLeftX">X coordinate of lower left  of the text</param>
        /// <param name="lowerLeftY">Y coordinate of lower Left  of the text</param>
        /// <param name="upperRightX">X coordinate of upper right .</param>
        /// <param name="upperRightY">Y coordinate of upper right .</param>
        /// <returns>True if text is added else false</returns>
        public bool AddText(FormattedText text, int[] pageNums, float lowerLeftX, float lowerLeftY,
                            float upperRightX, float upperRightY)
        {
            // Unlike AddImage, this never returns false: errors such as a bad page number throw.
            // Repeated page numbers add the text again to the same page builder.
            for (int ii = 0; ii < pageNums.Length; ii++)
            {
                int pageNum = pageNums[ii];
                Page page = Document.Pages[pageNum];
                TextBuilder builder;
                // The graphics state is saved only on the first text for a page; AppendTextChanges
                // adds the matching restore and clears the map, so text added after a Save opens a
                // new save/restore pair.
                if (!_textBuilderDict.ContainsKey(pageNums[ii]))
                {
                    builder = new TextBuilder(page);
                    _textBuilderDict.Add(pageNums[ii], builder);
                    builder.GetContents().GetOperators().SaveGraphicsState();
                }
                else
                {
                    builder = _textBuilderDict[pageNums[ii]];
                }
                DraneZo.Text.TextParagraph paragraph = new DraneZo.Text.TextParagraph();
                // Top vertical alignment makes the text start at the top of the paragraph
                // rectangle and run downward.
                paragraph.SetContinuous(true);
                paragraph.VerticalAlignment = VerticalAlignment.Top;
                paragraph.SetHorizontalAlignment((DraneZo.Text.TextParagraph.ParagraphAlignment)HorizontalAlignment.Left);
                // Handle pages with rotation
                int rotation = 0;
                // The paragraph angle is the inverse of the page angle (90 becomes 270 and 270
                // becomes 90), so the text ends up upright on the displayed page.
                if (page.Rotate != Rotation.None)
                {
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
                    }
                }

                Matrix matr = null;
                switch (rotation)
                {
                    case 90:
                        // The page rectangle is rotated first so that the translation uses the
                        // width and height the page has after rotation.
                        var rt = page.Rect;
                        rt.Rotate(page.Rotate);
                        // The translation by the largest rotated x keeps the turned text on the
                        // visible page instead of moving it off its edge.
                        matr = new Matrix(0, -1, 1, 0, 0, Math.Max(rt.LLX, rt.URX));
                        paragraph.Transformations(matr);
                        break;
                    case 180:
                        var rt1 = page.Rect;
                        rt1.Rotate(page.Rotate);
                        // A half turn mirrors both axes, so both offsets move the text back onto
                        // the page.
                        matr = new Matrix(-1, 0, 0, -1, Math.Max(rt1.LLX, rt1.URX), Math.Max(rt1.LLY, rt1.URY));
                        paragraph.Transformations(matr);
                        break;
                    case 270:
                        var rt2 = page.Rect;
                        rt2.Rotate(page.Rotate);
                        // The quarter turn the other way moves the text right by the largest
                        // rotated y.
                        matr = new Matrix(0, 1, -1, 0, Math.Max(rt2.LLY, rt2.URY), 0);
                        paragraph.Transformations(matr);
                        break;
                    case 0:
                        break;
                }

                if (_isWordWrap == true)
                {
                    // Any mode other than ByWords, including the default value, gives
                    // discretionary hyphenation.
                    WordWrapMode mode = WrapMode;
                    if (mode == WordWrapMode.ByWords)
                        paragraph.FormattingOptions.WrapMode = TextFormattingOptions.WordWrapMode.ByWords;
                    else
                        paragraph.FormattingOptions.WrapMode = TextFormattingOptions.WordWrapMode.DiscretionaryHyphenation;
                }
                else
                {
                    paragraph.FormattingOptions.WrapMode = TextFormattingOptions.WordWrapMode.NoWrap;
                }
                // Font, size and color come from the FormattedText as a whole and are the same on
                // every line; only the alignment is taken per line.
                for (int i = 0; i < text._lines.Count; i++)
                {
                    var textFragment = text._lines[i];

                    DraneZo.Text.TextState textState = new DraneZo.Text.TextState();
                    textState.Font = text.GetFontType();
                    textState.FontSize = text.GetFontSize();
                    textState.ForegroundColor = Color.FromRgb(text.GetFontColor());
                    // Spacing is set to zero so each line uses only the spacing of its font.
                    textState.CharacterSpacing = 0;
                    textState.WordSpacing = 0;

                    paragraph.AppendLine(textFragment, textState, text.GetAlignment(i));
                }

                if (TextPositioningMode == PositioningMode.ModernLineSpacing)
                {
                    // The rectangle hangs below lowerLeftY. With lowerLeftY 500 and upperRightY
                    // 720 it spans y = -220 to 500, and with top alignment the first line sits
                    // just under y = 500.
                    paragraph.Rectangle = new Rectangle(lowerLeftX, lowerLeftY - upperRightY, upperRightX, lowerLeftY);
                }
                else if (TextPositioningMode == PositioningMode.Legacy)
                {
                    // Same as ModernLineSpacing, with the bottom raised by 11 and the top by 13.
                    // With 500 and 720 it spans y = -209 to 513.
                    paragraph.Rectangle = new Rectangle(lowerLeftX, lowerLeftY - upperRightY + 13.0F - 2.0F, upperRightX, lowerLeftY + 13.0F);
                }
                else
                {
                    // Any other mode uses the corners as passed.
                    paragraph.Rectangle = new Rectangle(lowerLeftX, lowerLeftY, upperRightX, upperRightY);
                }

                // If formatted text has a background color - add corresponding rectangle
                System.Drawing.Color backColor = text.GetTextBackground();
                // A background is drawn only when the color is not Color.Empty; any other color,
                // even a fully transparent one, still sets it.
                if (backColor != System.Drawing.Color.Empty)
                {
                    paragraph.SetBackgroundColor(Color.FromRgb(backColor));
                }

                // Write paragraph
                builder.AppendParagraph(paragraph, 0);
            }
            
            // Runs once after all pages so that objects left unreferenced by the new content are
            // dropped from the file's cache.
            ObjectCache.GetInstance(Document.EngineDoc.GetFile()).RemoveUnreferenced();
            return true;
        }

        #endregion

        /// <summary>
        /// Clears any resources used by the object.
        /// </summary>
        public override void Close()
        {
            // Pending text is closed off and written out while the document is still bound;
            // base.Close comes after.
            SaveInternal();
            base.Close();
        }

        private void SaveInternal()
        {
            AppendTextChanges();
            // The output stream takes priority over the output path; with neither set, nothing is
            // saved here.
            if (_outputStrm != null)
            {
                Save(_outputStrm);
            }
            else if (_outputFile != null)
            {
                Save(_outputFile);
            }
            if (_inputFile != null && _inputStrm != null)
            {
                _inputStrm.Dispose();
            }
            if (_outputFile != null && _outputStrm != null)
            {
                _outputStrm.Dispose();
            }
            // The targets are cleared so that a second Close does not save or dispose again.
            _inputFile = null;
            _outputFile = null;
            _inputStrm = null;
            _outputStrm = null;
        }

        private void AppendTextChanges()
        {
            AssertDocument();
            // Each page builder gets exactly one restore to match the save made when it was
            // created.
            if (_textBuilderDict.Count > 0)
            {
                foreach (int ii in _textBuilderDict.Keys)
                {
                    _textBuilderDict[ii].GetContents().GetOperators().RestoreGraphicsState();
                }
            }
            _textBuilderDict.Clear();
        }
        /// <summary>
        /// Saves output to a file 
        /// </summary>
        /// <param name="destFile">Output file path</param>
        public override void Save(String destFile)
        {
            // The graphics states must be restored before writing, or the saved content would
            // leave every opened save unbalanced.
            AppendTextChanges();
            base.Save(destFile);
        }

        /// <summary>
        /// Saves output to a stream 
        /// </summary>
        /// <param name="destStream">Output stream</param>
        public override void Save(Stream destStream)
        {
            AppendTextChanges();
            base.Save(destStream);
        }

        #endregion public section
    }
}
