/*
 * Places images and formatted text onto chosen pages of a bound PDF, then writes the result
 * through the base facade. Images go straight onto each page. Text is queued in one TextBuilder
 * per page, kept in textBuilderOperators; BeginUpdate is called when a page's builder is created,
 * and makeDispose calls EndUpdate on each builder before any Save. The obsolete constructors and
 * properties record input and output files or streams, and Close uses them to save, dispose and
 * forget those targets. Where text lands depends on the page rotation, on IsWordWrap with
 * WrapMode, and on TextPositioningMode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using DraneZo.Text;
using Color = DraneZo.Color;
using Rectangle = DraneZo.Rectangle;


namespace DraneZo.Facades
{
    /// <summary>
    /// Class to perform some operations to mend PDF file, e.g. add image, text with wordwrapping
    /// </summary>
    public sealed class PdfFileMend : SaveableFacade
    {
        /// <summary>
        /// Input PDF file name
        /// </summary>
        string inputFile;

        /// <summary>
        /// Output PDF file name
        /// </summary>
        string outputFile;

        /// <summary>
        /// Input PDF stream
        /// </summary>
        Stream inputStream;

        /// <summary>
        /// Output PDF stream
        /// </summary>
        Stream outputStream;

        /// <summary>
        /// Is automatically wordwrap text if it's longer than page width
        /// </summary>
        bool isWordWrap;

        /// <summary>
        /// Wrapping mode of text
        /// </summary>
		WordWrapMode _wordWrapMode;

        /// <summary>
        /// Position of the text'll start after position
        /// </summary>
        PositioningMode _textPositioningMode;

        /// <summary>
        /// Dictionary of text operator for every page
        /// </summary>
        private FontEntryMap<int, TextBuilder> textBuilderOperators = new FontEntryMap<int, TextBuilder>();

        /// <summary>
        /// Constructor
        /// </summary>
        public PdfFileMend()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="inputFileName">Input PDF file name</param>
        /// <param name="outputFileName">Output PDF file name</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileMend(string inputFileName, string outputFileName)
        {
            // Both names are kept; the output name is only read later by saveAdded when Close
            // runs, and is used only if no output stream is set.
            this.inputFile = inputFileName;
            this.outputFile = outputFileName;

            // The document is bound now, so AddImage and AddText can be called right after
            // construction.
            BindPdf(inputFile, null);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="inputStream">Input PDF stream</param>
        /// <param name="outputStream">Output PDF stream</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileMend(Stream inputStream, Stream outputStream)
        {
            // saveAdded disposes inputStream only when inputFile is also set, so a stream given
            // only here is left open by Close.
            this.inputStream = inputStream;
            this.outputStream = outputStream;

            BindPdf(inputStream, null);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="document">Document to bind to this instance of operator</param>
        public PdfFileMend(Document document)
            : base(document)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="document">Document to bind to this instance of operator</param>
        /// <param name="outputFileName">Name of file to save to when Close() would be called</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileMend(Document document, string outputFileName) :
            base(document)
        {
            // The document is already bound by the base constructor; the file name matters only to
            // Close.
            this.outputFile = outputFileName;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="document">Document to bind to this instance of operator</param>
        /// <param name="destStream">Stream to write modified document to when Close() would be called</param>
        [Obsolete("Use constructor without destination.")]
        public PdfFileMend(Document document, Stream destStream) :
            base(document)
        {
            // On Close this stream takes precedence over any output file name; saveAdded disposes
            // it only if outputFile is also non-null.
            this.outputStream = destStream;
        }

        /// <summary>
        /// Input PDF stream
        /// </summary>
        [Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
        public Stream InputStream
        {
            get { return inputStream; }
            // Setting the stream rebinds the facade's document from it at once.
            set { inputStream = value; BindPdf(value, null); }
        }

        /// <summary>
        /// Output PDF stream
        /// </summary>
        [Obsolete("Use Save(outputStream) method for getting facade results.")]
        public Stream OutputStream
        {
            get { return outputStream; }
            // Only stored; saveAdded writes to it on Close.
            set { outputStream = value; }
        }

        /// <summary>
        /// Input PDF file name
        /// </summary>
        [Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
        public string InputFile
        {
            get { return inputFile; }
            // Setting the name rebinds the document from that file at once.
            set { inputFile = value; BindPdf(value, null); }
        }

        /// <summary>
        /// Output PDF file name
        /// </summary>
        [Obsolete("Use Save(outputFile) method for getting facade results.")]
        public string OutputFile
        {
            get { return outputFile; }
            set { outputFile = value; }
        }

        /// <summary>
        /// Is automatically wordwrap text if it's longer than page width
        /// </summary>
        public bool IsWordWrap
        {
            // Write-only; when false, AddText uses NoWrap whatever WrapMode holds.
            set { isWordWrap = value; }
        }

        /// <summary>
        /// Wrapping mode of text if text length is more than width of page. <seealso cref="isWordWrap"/>
        /// </summary>

        public WordWrapMode WrapMode
        {
            get { return _wordWrapMode; }
            // Read only when IsWordWrap is true; any value other than ByWords becomes
            // DiscretionaryHyphenation.
            set { _wordWrapMode = value; }
        }

        /// <summary>
        /// Position of the text'll start after position,
        /// default value is <see cref="DraneZo.Facades.PositioningMode.AncientSDK"/><br />
        /// We is recommend to use <see cref="DraneZo.Facades.PositioningMode.ModernSDK"/> for new DraneZo SDK
        /// </summary>
        public PositioningMode TextPositioningMode
        {
            get { return _textPositioningMode; }
            // Selects how AddText turns the caller's coordinates into the paragraph rectangle.
            set { _textPositioningMode = value; }
        }

        #region AddImages

        public bool AddImage(Stream imageStream, int pageNum, float lowerLeftX,
            float lowerLeftY, float upperRightX, float upperRightY)
        {
            // A single page is wrapped in a one-element array and no compositing parameters are
            // passed.
            return AddImage(imageStream, new int[1] { pageNum }, lowerLeftX, lowerLeftY,
                upperRightX, upperRightY, null);
        }

        public bool AddImage(Stream imageStream, int pageNum, float lowerLeftX,
            float lowerLeftY, float upperRightX, float upperRightY, CompositingParameters compositingParameters)
        {
            return AddImage(imageStream, new int[1] { pageNum }, lowerLeftX, lowerLeftY,
                upperRightX, upperRightY, compositingParameters);
        }

        public bool AddImage(Stream imageStream, int[] pageNums, float lowerLeftX,
            float lowerLeftY, float upperRightX, float upperRightY)
        {
            return AddImage(imageStream, pageNums, lowerLeftX, lowerLeftY, upperRightX,
                upperRightY, null);
        }

		/// <summary>
		/// All other AddImage overloads end here, and it never throws past its catch. Pages handled
		/// before an error keep their images, because nothing is rolled back.
		/// </summary>
		public bool AddImage(Stream imageStream, int[] pageNums, float lowerLeftX,
			float lowerLeftY, float upperRightX, float upperRightY, CompositingParameters compositingParameters)
		{
			// This check sits outside the try, so a missing document raises an exception instead
			// of returning false.
			AssertDocument();
			try
			{
				// Page numbers index Document.Pages directly; an invalid number throws and is
				// caught, returning false.
				for (int pageNumPos = 0; pageNumPos < pageNums.Length; pageNumPos++)
				{
					int pageNum = pageNums[pageNumPos];
					Page page = Document.Pages[pageNum];
                    // A new ImageSource is created for every page, each loaded from the same
                    // imageStream.
                    ImageSource image = new ImageSource();
                    image.Load(imageStream);
                    page.AddImage(image, new Rectangle(lowerLeftX, lowerLeftY, upperRightX, upperRightY, true), null, compositingParameters, true);
					// An isolated page group is switched to non-isolated after the image is
					// placed.
					if (page.Group != null && page.Group.GetIsolated() == ExtendedBoolean.True)
						page.Group.SetIsolated(ExtendedBoolean.False);
				}

				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public bool AddImage(string imageName, int pageNum, float lowerLeftX,
            float lowerLeftY, float upperRightX, float upperRightY)
        {
            // The file stays open only for this call and is disposed even when the stream overload
            // returns false.
            using (Stream imageStream = File.OpenRead(imageName))
                return AddImage(imageStream, pageNum, lowerLeftX, lowerLeftY,
                upperRightX, upperRightY);
        }

        public bool AddImage(string imageName, int pageNum, float lowerLeftX,
            float lowerLeftY, float upperRightX, float upperRightY, CompositingParameters compositingParameters)
        {
            using (Stream imageStream = File.OpenRead(imageName))
                return AddImage(imageStream, pageNum, lowerLeftX, lowerLeftY,
                upperRightX, upperRightY, compositingParameters);
        }

        public bool AddImage(string imageName, int[] pageNums, float lowerLeftX,
            float lowerLeftY, float upperRightX, float upperRightY)
        {
            using (Stream imageStream = File.OpenRead(imageName))
                return AddImage(imageStream, pageNums, lowerLeftX, lowerLeftY, upperRightX,
                upperRightY);
        }

        public bool AddImage(string imageName, int[] pageNums, float lowerLeftX,
            float lowerLeftY, float upperRightX, float upperRightY, CompositingParameters compositingParameters)
        {
            using (Stream imageStream = File.OpenRead(imageName))
                return AddImage(imageStream, pageNums, lowerLeftX, lowerLeftY, upperRightX,
                upperRightY, compositingParameters);
        }
        #endregion

        #region AddText

        /// <summary>
        /// With no upper-right corner given, it is the lower-left plus the page size. On a 612×792
        /// page, (50,100) becomes (662,892). Reading the page here is not inside any try, so an
        /// invalid page number throws.
        /// </summary>
        public bool AddText(FormattedText text, int pageNum, float lowerLeftX, float lowerLeftY)
        {
            return AddText(text, pageNum, lowerLeftX, lowerLeftY,
                lowerLeftX + (float)Document.Pages[pageNum].Rect.Width,
                lowerLeftY + (float)Document.Pages[pageNum].Rect.Height);
        }

        public bool AddText(FormattedText text, int pageNum, float lowerLeftX, float lowerLeftY,
            float upperRightX, float upperRightY)
        {
            return AddText(text, new int[1] { pageNum }, lowerLeftX, lowerLeftY,
                upperRightX, upperRightY);
        }

		/// <summary>
		/// Unlike AddImage there is no try/catch: errors propagate, and otherwise the result is
		/// always true.
		/// </summary>
		public bool AddText(FormattedText text, int[] pageNums, float lowerLeftX, float lowerLeftY,
			float upperRightX, float upperRightY)
		{
			for (int pagePos = 0; pagePos < pageNums.Length; pagePos++)
			{
				int pageNum = pageNums[pagePos];
				Page page = this.Document.Pages[pageNum];
				TextBuilder builder;
				// Builders are reused per page, so repeated AddText calls on one page append to
				// one builder, and BeginUpdate runs once to match the single EndUpdate in
				// makeDispose.
				if (!textBuilderOperators.ContainsKey(pageNums[pagePos]))
				{
					builder = new TextBuilder(page);
					textBuilderOperators.Add(pageNums[pagePos], builder);
					builder.GetContext().GetOperators().BeginUpdate();
				}
				else
					builder = textBuilderOperators[pageNums[pagePos]];
				// Every page of every call gets its own paragraph, pinned to the top with fixed
				// line spacing.
				TextParagraph paragraph = new TextParagraph();
				paragraph.SetExtraParagraphSpacing(true);
				paragraph.VerticalAlignment = VerticalAlignment.Top;
                paragraph.SetLineSpacingMode(TextParagraph.ParagraphAlignmentMode.Fixed);
                int angle = 0;
				Matrix matrix = null;
				// The page rotation is countered: 90 maps to 270, 180 stays 180, 270 maps to 90.
				// Any other value leaves angle 0 and no matrix.
				switch (page.Rotate)
				{
					case Rotation.on90:
						angle = 270;
						break;
					case Rotation.on180:
						angle = 180;
						break;
					case Rotation.on270:
						angle = 90;
						break;
				}
				switch (angle)
				{
					case 90:
						// The page rectangle is rotated by the page's rotation before its extent
						// is read, so the offsets follow the displayed orientation.
						Rectangle rect = page.Rect;
						rect.Rotate(page.Rotate);
						// This matrix turns text by 90 degrees and shifts it by the larger x of
						// the rotated rectangle, e.g. (0,792) when it spans x 0 to 792.
						matrix = new Matrix(
							0, -1,
							1, 0,
							0, Math.Max(rect.LLX, rect.URX));
						paragraph.SetTransformationMatrix(matrix);
						break;
					case 180:
						Rectangle rect2 = page.Rect;
						rect2.Rotate(page.Rotate);
						// Flipping both axes is paired with a shift to the far corner, so on a
						// 612×792 page the offset is (612,792) and text maps back onto the page.
						matrix = new Matrix(
							-1, 0,
							0, -1,
							Math.Max(rect2.LLX, rect2.URX),
							Math.Max(rect2.LLY, rect2.URY));
						paragraph.SetTransformationMatrix(matrix);
						break;
					case 270:
						Rectangle rect3 = page.Rect;
						rect3.Rotate(page.Rotate);
						// The opposite quarter turn is offset in x by the larger y of the rotated
						// rectangle.
						matrix = new Matrix(
							0, 1,
							-1, 0,
							Math.Max(rect3.LLY, rect3.URY),
                            0);
						paragraph.SetTransformationMatrix(matrix);
						break;
					default:
						break;
				}
				if (isWordWrap)
				{
                    if (WrapMode == WordWrapMode.ByWords)
                    {
                        paragraph.FormattingOptions.WrapMode = TextFormattingOptions.WordWrapMode.ByWords;
                    }
                    else
                    {
                        paragraph.FormattingOptions.WrapMode = TextFormattingOptions.WordWrapMode.DiscretionaryHyphenation;
                    }
                }
                else
                {
                    paragraph.FormattingOptions.WrapMode = TextFormattingOptions.WordWrapMode.NoWrap;
                }
                //Add default text from text object first

                for (int pos = 0; pos < text.Lines.Count; pos++)
                {
                    // Every line gets a fresh TextState sharing the text's font, size and colour;
                    // character and word spacing are forced to zero, and alignment is read per
                    // line.
                    string line_ = text.Lines[pos];
                    TextState state = new TextState();
                    state.Font = text.GetFont();
                    state.FontSize = text.GetFontSize();
                    state.ForegroundColor = Color.FromRgb(text.GetTextColor());

                    state.CharacterSpacing = 0;
                    state.WordSpacing = 0;

                    paragraph.AppendLine(line_, state, text.GetLineAlignment(pos));
                }
                if (TextPositioningMode == PositioningMode.ModernLineSpacing)
                {
                    // The top edge sits at lowerLeftY and the height equals upperRightY; with
                    // lowerLeftY 700 and upperRightY 792, y runs from -92 to 700, so the text
                    // starts at 700 and flows down.
                    paragraph.Rectangle = new Rectangle(lowerLeftX, lowerLeftY -
                        upperRightY, upperRightX, lowerLeftY, true);
                }
                else if (TextPositioningMode == PositioningMode.AncientSDK)
                {
                    // Same shape, but the top is raised by 13 and the bottom by 11; with 700 and
                    // 792, y runs from -81 to 713.
                    paragraph.Rectangle = new Rectangle(lowerLeftX, lowerLeftY -
                        upperRightY + 13 - 2, upperRightX, lowerLeftY + 13, true);
                }
                else
                {
                    // Any other mode uses the caller's rectangle unchanged.
                    paragraph.Rectangle = new Rectangle(lowerLeftX, lowerLeftY, upperRightX, upperRightY, true);
                }

                System.Drawing.Color backgroundColor = text.GetBackgroundColor();
                // A background is applied only when the colour differs from
                // System.Drawing.Color.Empty.
                if (backgroundColor != System.Drawing.Color.Empty)
                {
                    paragraph.SetBackgroundColor(Color.FromRgb(backgroundColor));
                }

                // The paragraph joins the page's builder, which stays in update mode until
                // makeDispose.
                builder.AppendParagraph(paragraph, 0);
            }

            // Resource cleanup runs once per call, after all pages.
            ResourceCleaner.Create(this.Document.EngineDocument.GetFile()).Clean();

            return true;
        }
        #endregion

		/// <summary>
        /// Closes opened document and saves if File name is specified (through constructor or property)
        /// </summary>
        public override void Close()
        {
            // Saving runs first, while the base facade still holds the document.
            saveAdded();

            base.Close();
        }

        private void saveAdded()
        {
            // Pending text must be closed out before either save below.
            makeDispose();

            // The output stream wins over the output file; if both are null, nothing is saved.
            if (outputStream != null)
            {
                Save(outputStream);
            }
            else if (outputFile != null)
            {
                Save(outputFile);
            }
            // The input stream is disposed only when an input file name is also recorded.
            if (inputFile != null && inputStream != null)
            {
                inputStream.Dispose();
            }
            // Likewise, the output stream is disposed only when an output file name is also
            // recorded.
            if (outputFile != null && outputStream != null)
            {
                outputStream.Dispose();
            }
            // Clearing the targets means a later Close does not save or dispose again.
            inputFile = null;
            outputFile = null;
            inputStream = null;
            outputStream = null;
        }

        private void makeDispose()
        {
            // Save and Close both reach this check, so each requires a bound document.
            AssertDocument();
            if (textBuilderOperators.Count > 0)
            {
                foreach (int i in textBuilderOperators.Keys)
                {
                    // This matches the BeginUpdate made when the page's builder was created.
                    textBuilderOperators[i].GetContext().GetOperators().EndUpdate();
                }
            }
            // After clearing, a later AddText on the same page creates a new builder and calls
            // BeginUpdate again. A second Save, or Close after Save, finds the map empty and does
            // not end any update twice.
            textBuilderOperators.Clear();
        }

        public override void Save(string destFile)
		{
            // Queued text is finalized before the base facade writes the file.
            makeDispose();
            base.Save(destFile);
		}

		public override void Save(Stream destStream)
		{
            // Same step for stream output, so saving to a stream also includes all text added so
            // far.
            makeDispose();
            base.Save(destStream);
		}
	}
}
