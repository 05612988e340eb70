using DraneZo;
using DraneZo.Text;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;


namespace DraneZo.Facades
{
	/// <summary>
	/// Represents class for adding text and images to pdf.
	/// </summary>
	public sealed class PdfFileMend : SaveableFacade
	{
		/// <summary>
		/// Targets kept only for the obsolete constructors and properties. Close saves to
		/// outputStream if set, otherwise to outputFileName.
		/// </summary>
		private string inputFileName;
		private string outputFileName;
		private System.IO.Stream inputStream;
		private System.IO.Stream outputStream;

		/// <summary>
		/// Write-only. While false, AddText always uses NoWrap, whatever WrapMode holds.
		/// </summary>
		private bool isWordWrap = false;
		private WordWrapMode wrapMode;
		private PositioningMode textPositioning;


		/// <summary>
		/// Text builders used for each page that received text.
		/// </summary>
		private DefaultDictionary<int, TextBuilder> textBuilderCollection = new DefaultDictionary<int, TextBuilder>();


		/// <summary>
		/// Standard constructor.
		/// </summary>
		public PdfFileMend()
		{

		}

		/// <summary>
		/// Constructor. <see cref="BindPdf(string)"/>
		/// </summary>
		/// <param name="inputFileName">input pdf file name</param>
		/// <param name="outputFileName">output pdf file name</param>
		[Obsolete("Use constructor without destination.")]
		public PdfFileMend(string inputFileName, string outputFileName)
		{
			this.inputFileName = inputFileName;
			this.outputFileName = outputFileName;

			// The document is bound here. The output name is used only when Close runs Finish.
			BindPdf(this.inputFileName, null);
		}

		/// <summary>
		/// Constructor. <see cref="BindPdf(System.IO.Stream)"/>
		/// </summary>
		/// <param name="inputStream">input pdf stream</param>
		/// <param name="outputStream">output pdf stream</param>
		[Obsolete("Use constructor without destination.")]
		public PdfFileMend(System.IO.Stream inputStream, System.IO.Stream outputStream)
		{
			this.inputStream = inputStream;
			this.outputStream = outputStream;

			BindPdf(this.inputStream, null);
		}

		/// <summary>
		/// Constructor. <see cref="BindPdf(Document)"/>
		/// </summary>
		/// <param name="document">input pdf document</param>
		public PdfFileMend(Document document)
			: base(document)
		{

		}

		/// <summary>
		/// Constructor. <see cref="BindPdf(Document)"/>
		/// </summary>
		/// <param name="document">input pdf document</param>
		/// <param name="outputFileName">output pdf file name</param>
		[Obsolete("Use constructor without destination.")]
		public PdfFileMend(Document document, string outputFileName)
			: this(document)
		{
			// Only Close uses this target, and only when no output stream is set.
			this.outputFileName = outputFileName;
		}

		/// <summary>
		/// Constructor. <see cref="BindPdf(Document)"/>
		/// </summary>
		/// <param name="document">input pdf document</param>
		/// <param name="destStream">destination stream</param>
		[Obsolete("Use constructor without destination.")]
		public PdfFileMend(Document document, System.IO.Stream destStream)
			: this(document)
		{
			this.outputStream = destStream;
		}

		/// <summary>
		/// Input pdf stream.
		/// </summary>
		[Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
		public System.IO.Stream InputStream
		{
			get
			{
				return this.inputStream;
			}
			set
			{
				this.inputStream = value;
				// Setting the property rebinds the facade to the new stream at once.
				BindPdf(value, null);
			}
		}

		/// <summary>
		/// Output pdf stream.
		/// </summary>
		[Obsolete("Use Save(outputStream) method for getting facade results.")]
		public System.IO.Stream OutputStream
		{
			get
			{
				return this.outputStream;
			}
			set
			{
				// Used only by Close, where it takes priority over OutputFile.
				this.outputStream = value;
			}
		}

		/// <summary>
		/// Input pdf file
		/// </summary>
		[Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
		public string InputFile
		{
			get
			{
				return this.inputFileName;
			}
			set
			{
				this.inputFileName = value;
				BindPdf(value, null);
			}
		}

		/// <summary>
		/// Output pdf file
		/// </summary>
		[Obsolete("Use Save(outputFile) method for getting facade results.")]
		public string OutputFile
		{
			get
			{
				return this.outputFileName;
			}
			set
			{
				this.outputFileName = value;
			}
		}

        /// <summary>
        /// Determines would texts will be moved to the next line(Word Wrap feture) or not
        /// </summary>
        public bool IsWordWrap
		{
			set
			{
				this.isWordWrap = value;
			}
		}

		/// <summary>
		/// Alows to determine wordWrapMode
		/// </summary>
		public WordWrapMode WrapMode
		{
			get
			{
				return wrapMode;
			}
			set
			{
				this.wrapMode = value;
			}
		}

        /// <summary>
        /// Determines the text positioning mode
        /// </summary>
        public PositioningMode TextPositioningMode
		{
			get
			{
				return this.textPositioning;
			}

            set
			{
				this.textPositioning = value;
			}
		}

		/// <summary>
		/// Adds image to pdf.
		/// </summary>
		/// <param name="imageStream">Stream containing image.</param>
		/// <param name="pageNum">Number of page where to add image.</param>
		/// <param name="lowerLeftX">Lower left corner X coordinate.</param>
		/// <param name="lowerLeftY">Lower left corner Y coordinate.</param>
		/// <param name="upperRightX">Upper right corner X coordinate.</param>
		/// <param name="upperRightY">Upper right corner Y coordinate.</param>
		/// <returns>Function result.</returns>
		public bool AddImage(System.IO.Stream imageStream, int pageNum, float lowerLeftX, float lowerLeftY, float upperRightX, float upperRightY)
		{
			return AddImage(imageStream, new int[] { pageNum }, lowerLeftX, lowerLeftY, upperRightX, upperRightY, null);
		}

		/// <summary>
		/// Adds image to pdf.
		/// </summary>
		/// <param name="imageStream">Stream containing image.</param>
		/// <param name="pageNum">Number of page where to add image.</param>
		/// <param name="lowerLeftX">Lower left corner X coordinate.</param>
		/// <param name="lowerLeftY">Lower left corner Y coordinate.</param>
		/// <param name="upperRightX">Upper right corner X coordinate.</param>
		/// <param name="upperRightY">Upper right corner Y coordinate.</param>
		/// <param name="compositingParameters">A value used to control the opacity</param>
		/// <returns>Function result.</returns>
		public bool AddImage(System.IO.Stream imageStream, int pageNum, float lowerLeftX, float lowerLeftY, float upperRightX, float upperRightY, CompositingParameters compositingParameters)
		{
			return AddImage(imageStream, new int[] { pageNum }, lowerLeftX, lowerLeftY, upperRightX, upperRightY, compositingParameters);
		}

		/// <summary>
		/// Adds image to several PDF pages.
		/// </summary>
		/// <param name="imageStream">Stream containing image.</param>
		/// <param name="pageNums">Numbers of pages where to add image.</param>
		/// <param name="lowerLeftX">Lower left corner X coordinate.</param>
		/// <param name="lowerLeftY">Lower left corner Y coordinate.</param>
		/// <param name="upperRightX">Image Upper right corner X coordinate</param>
		/// <param name="upperRightY">Image Upper right corner Y coordinate</param>
		/// <returns>Function result.</returns>
		public bool AddImage(System.IO.Stream imageStream, int[] pageNums, float lowerLeftX, float lowerLeftY, float upperRightX, float upperRightY)
		{
			return AddImage(imageStream, pageNums, lowerLeftX, lowerLeftY, upperRightX, upperRightY, null);
		}


		/// <summary>
		/// Adds image to several PDF pages.
		/// </summary>
		/// <param name="imageStream">imageStream Stream containing image.</param>
		/// <param name="pageNums">Numbers of pages where to add image.</param>
		/// <param name="lowerLeftX">Lower left corner X coordinate.</param>
		/// <param name="lowerLeftY">Lower left corner Y coordinate.</param>
		/// <param name="upperRightX">Image Upper right corner X coordinate</param>
		/// <param name="upperRightY">Image Upper right corner Y coordinate</param>
		/// <param name="compositingParameters">A value used to control the opacity</param>
		/// <returns>Function result.</returns>
		public bool AddImage(System.IO.Stream imageStream, int[] pageNums, float lowerLeftX, float lowerLeftY, float upperRightX, float upperRightY, CompositingParameters compositingParameters)
		{
			// This check sits outside the try, so its failure propagates instead of becoming a
			// false result.
			AssertDocument();

			try
			{
				// An empty array returns true with no change. A bad page number or image throws
				// inside the try and yields false, but pages earlier in the array keep their
				// images.
				foreach (int pageNo in pageNums)
				{
					Page page = this.Document.Pages[pageNo];
					// A new PageImage is loaded from the same stream for every page in the list.
					PageImage image = new PageImage();
					image.Load(imageStream);
					page.AddImage(image, new Rectangle(lowerLeftX, lowerLeftY, upperRightX, upperRightY, true), null, compositingParameters, true);
					// An isolated group is composited against a transparent backdrop rather than
					// the page. The flag is cleared after adding the image; pages with no group
					// are untouched.
					if (page.Group != null && page.Group.Isolated == ExtendedBoolean.True)
					{
						page.Group.Isolated = ExtendedBoolean.False;
					}
				}
			}
			catch (Exception)
			{
				// Any failure is reported only as false, and the exception itself is discarded.
				return false;
			}

			return true;
		}

		/// <summary>
		/// Adds image to pdf.
		/// </summary>
		/// <param name="imageName">Image file name.</param>
		/// <param name="pageNum">Number of page where to add image.</param>
		/// <param name="lowerLeftX">Lower left corner X coordinate.</param>
		/// <param name="lowerLeftY">Lower left corner Y coordinate.</param>
		/// <param name="upperRightX">Upper right corner X coordinate.</param>
		/// <param name="upperRightY">Upper right corner Y coordinate.</param>
		/// <returns>Function result.</returns>
		public bool AddImage(string imageName, int pageNum, float lowerLeftX, float lowerLeftY, float upperRightX, float upperRightY)
		{
			// Opening the file is outside the try of the stream overload, so a missing file throws
			// instead of returning false.
			using (System.IO.Stream imageStream = System.IO.File.OpenRead(imageName))
			{
				return AddImage(imageStream, pageNum, lowerLeftX, lowerLeftY, upperRightX, upperRightY);
			}
		}

		/// <summary>
		/// Adds image to pdf.
		/// </summary>
		/// <param name="imageName">Image file name.</param>
		/// <param name="pageNum">Number of page where to add image.</param>
		/// <param name="lowerLeftX">Lower left corner X coordinate.</param>
		/// <param name="lowerLeftY">Lower left corner Y coordinate.</param>
		/// <param name="upperRightX">Upper right corner X coordinate.</param>
		/// <param name="upperRightY">Upper right corner Y coordinate.</param>
		/// <param name="compositingParameters">A value used to control the opacity</param>
		/// <returns>Function result.</returns>
		public bool AddImage(string imageName, int pageNum, float lowerLeftX, float lowerLeftY, float upperRightX, float upperRightY, CompositingParameters compositingParameters)
		{
			using (System.IO.Stream imageStream = System.IO.File.OpenRead(imageName))
			{
				return AddImage(imageStream, pageNum, lowerLeftX, lowerLeftY, upperRightX, upperRightY, compositingParameters);
			}
		}

		/// <summary>
		/// Adds image to several PDF pages.
		/// </summary>
		/// <param name="imageName">Image file name.</param>
		/// <param name="pageNums">Numbers of pages where to add image.</param>
		/// <param name="lowerLeftX">Lower left corner X coordinate.</param>
		/// <param name="lowerLeftY">Lower left corner Y coordinate.</param>
		/// <param name="upperRightX">Image Upper right corner X coordinate</param>
		/// <param name="upperRightY">Image Upper right corner Y coordinate</param>
		/// <returns>Function result.</returns>
		public bool AddImage(string imageName, int[] pageNums, float lowerLeftX, float lowerLeftY, float upperRightX, float upperRightY)
		{
			using (System.IO.Stream imageStream = System.IO.File.OpenRead(imageName))
			{
				return AddImage(imageStream, pageNums, lowerLeftX, lowerLeftY, upperRightX, upperRightY);
			}
		}

		/// <summary>
		/// Adds image to several PDF pages.
		/// </summary>
		/// <param name="imageName">Image file name.</param>
		/// <param name="pageNums">Numbers of pages where to add image.</param>
		/// <param name="lowerLeftX">Lower left corner X coordinate.</param>
		/// <param name="lowerLeftY">Lower left corner Y coordinate.</param>
		/// <param name="upperRightX">Image Upper right corner X coordinate</param>
		/// <param name="upperRightY">Image Upper right corner Y coordinate</param>
		/// <param name="compositingParameters">A value used to control the opacity</param>
		/// <returns>Function result.</returns>
		public bool AddImage(string imageName, int[] pageNums, float lowerLeftX, float lowerLeftY, float upperRightX, float upperRightY, CompositingParameters compositingParameters)
		{
			using (System.IO.Stream imageStream = System.IO.File.OpenRead(imageName))
			{
				return AddImage(imageStream, pageNums, lowerLeftX, lowerLeftY, upperRightX, upperRightY, compositingParameters);
			}
		}


		/// <summary>
		/// Adds text to pdf.
		/// </summary>
		/// <param name="text">Line of text.</param>
		/// <param name="pageNum">Number of page where to add line.</param>
		/// <param name="lowerLeftX">Lower left corner X coordinate.</param>
		/// <param name="lowerLeftY">Lower left corner Y coordinate.</param>
		/// <returns>Function result.</returns>
		public bool AddText(FormattedText text, int pageNum, float lowerLeftX, float lowerLeftY)
		{
			// The box spans one page width and height from the given corner. On a 612 x 792 page
			// at (100, 50), the upper right is (712, 842).
			return AddText(text, pageNum, lowerLeftX, lowerLeftY, lowerLeftX + (float)this.Document.Pages[pageNum].Rect.Width, lowerLeftY + (float)this.Document.Pages[pageNum].Rect.Height);
		}

		/// <summary>
		/// Adds text to pdf.
		/// </summary>
		/// <param name="text">Line of text.</param>
		/// <param name="pageNum">Number of page where to add line.</param>
		/// <param name="lowerLeftX">Lower left corner X coordinate.</param>
		/// <param name="lowerLeftY">Lower left corner Y coordinate.</param>
		/// <param name="upperRightX">Upper right corner X coordinate.</param>
		/// <param name="upperRightY">Upper right corner Y coordinate.</param>
		/// <returns>Function result.</returns>
		public bool AddText(FormattedText text, int pageNum, float lowerLeftX, float lowerLeftY, float upperRightX, float upperRightY)
		{
			return AddText(text, new int[] { pageNum }, lowerLeftX, lowerLeftY, upperRightX, upperRightY);
		}

		/// <summary>
		/// Adds text to pdf.
		/// </summary>
		/// <param name="text">Line of text.</param>
		/// <param name="pageNums">Numbers of pages where to add text.</param>
		/// <param name="lowerLeftX">Lower left corner X coordinate.</param>
		/// <param name="lowerLeftY">Lower left corner Y coordinate.</param>
		/// <param name="upperRightX">Upper right corner X coordinate</param>
		/// <param name="upperRightY">Upper right corner Y coordinate</param>
		/// <returns>Function result.</returns>
		public bool AddText(FormattedText text, int[] pageNums, float lowerLeftX, float lowerLeftY, float upperRightX, float upperRightY)
		{
			// There is no try here: any failure propagates, and otherwise the result is always
			// true.
			foreach (int pageNum in pageNums)
			{
				Page page = this.Document.Pages[pageNum];
				TextBuilder textBuilder;
				// Each page number keeps one TextBuilder across calls. Its contents are suspended
				// only when created, and SaveCache resumes each once and then clears the
				// collection.
				if (!this.textBuilderCollection.ContainsKey(pageNum))
				{
					textBuilder = new TextBuilder(page);
					this.textBuilderCollection.Add(pageNum, textBuilder);
					textBuilder.GetProcessor().GetContents().SuspendUpdate();
				}
				else
				{
					textBuilder = this.textBuilderCollection[pageNum];
				}
				TextParagraph paragraph = new TextParagraph();
				paragraph.List = true;
				paragraph.VerticalAlignment = VerticalAlignment.Top;
				paragraph.AutoNewLineMode = TextParagraph.AutoNewLineModes.Always;

				//Changes coordinates system depending on page rotation
				int angle = 0;
				Matrix matrix = null;

				// Page rotation is inverted: 90 maps to 270 and 270 to 90. This undoes the page's
				// turn for coordinates given as the rotated page is viewed.
				switch (page.Rotate)
				{
					case Rotation.on0:
						angle = 0;
						break;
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
						var rect90 = page.Rect;
						rect90.Rotate(page.Rotate);
						// Under the PDF a b c d e f convention, (0, -1, 1, 0, 0, W) sends (x, y)
						// to (y, W - x). W is the larger X edge of the rotated page rectangle.
						matrix = new Matrix(0, -1, 1, 0, 0, Math.Max(rect90.LLX, rect90.URX));
						paragraph.CoordinateMatrix = matrix;
						break;
					case 180:
						var rect180 = page.Rect;
						rect180.Rotate(page.Rotate);
						// Sends (x, y) to (W - x, H - y), with H the larger Y edge and W the
						// larger X edge of the rotated rectangle.
						matrix = new Matrix(-1, 0, 0, -1, Math.Max(rect180.LLX, rect180.URX), Math.Max(rect180.LLY, rect180.URY));
						paragraph.CoordinateMatrix = matrix;
						break;
					case 270:
						var rect270 = page.Rect;
						rect270.Rotate(page.Rotate);
						// Sends (x, y) to (H - y, x), with H the larger Y edge of the rotated
						// rectangle.
						matrix = new Matrix(0, 1, -1, 0, Math.Max(rect270.LLY, rect270.URY), 0);
						paragraph.CoordinateMatrix = matrix;
						break;
				}

				if (isWordWrap)
				{
					var mode = WrapMode;
					// Only ByWords selects word wrapping. Every other value, the default included,
					// gives DiscretionaryHyphenation.
					if (mode != 0 && mode == WordWrapMode.ByWords)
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
				// Every line shares the font, size and colour of the FormattedText, with character
				// and word spacing forced to zero. Only justification varies by line index.
				for (int i = 0; i < text.lineList.Count; i++)
				{
					string str = text.lineList[i];
					TextState textState = new TextState();
					textState.Font = text.font;
					textState.FontSize = text.fontSize;
					textState.ForegroundColor = Color.FromRgb(text.color);
					textState.CharacterSpacing = 0;
					textState.WordSpacing = 0;
					paragraph.AppendLine(str, textState, text.getJustification(i));
				}


				if (TextPositioningMode == PositioningMode.ModernLineSpacing)
				{
					// Here lowerLeftY is the top and upperRightY the height. For lowerLeftY 700
					// and upperRightY 100, the box runs from Y 600 to 700.
					paragraph.Rectangle = new Rectangle((double)lowerLeftX, (double)(lowerLeftY - upperRightY), (double)upperRightX, (double)lowerLeftY, true);
				}
				else if (TextPositioningMode == PositioningMode.CSS_System)
				{
					// Same reading as ModernLineSpacing, shifted by fixed offsets. For lowerLeftY
					// 700 and upperRightY 100, Y runs from 611 to 713.
					paragraph.Rectangle = new Rectangle(lowerLeftX, lowerLeftY - upperRightY + 13 - 2, upperRightX, lowerLeftY + 13, true);
				}
				else
				{
					// Any other mode uses the four coordinates as plain corners.
					paragraph.Rectangle = new Rectangle(lowerLeftX, lowerLeftY, upperRightX, upperRightY, true);
				}

				System.Drawing.Color backgroundColor = text.getBackground();
				// Color.Empty means no background was set, and then the paragraph keeps none.
				if (backgroundColor != System.Drawing.Color.Empty)
				{
					paragraph.BackgroundColor = Color.FromRgb(backgroundColor);
				}

				// The angle is 0 because rotation is already carried by the coordinate matrix.
				textBuilder.AppendRotatedParagraph(paragraph, 0);
			}
			// The optimizer runs once per call, after all pages, on the whole document.
			DocumentOptimizer.Create(this.Document.EngineDocument.GetMainParsingState()).Optimize();
			return true;
		}

		/// <summary>
		/// Closes PdfFile object and clears object.
		/// </summary>
		public override void Close()
		{
			// Finish runs before base.Close so suspended text is resumed and saved while the
			// document is still bound.
			Finish();
			base.Close();
		}

		/// <summary>
		/// Saves result and closes pdf file.
		/// </summary>		
		private void Finish()
		{
			// Resumes suspended page contents first. The Save overloads call SaveCache again,
			// which does nothing once the collection is empty.
			SaveCache();

			if (outputStream != null)
			{
				this.Save(outputStream);
			}
			else if (outputFileName != null)
			{
				this.Save(outputFileName);
			}

			if (inputFileName != null && inputStream != null)
			{
				this.inputStream.Dispose();
			}
			if (outputFileName != null && outputStream != null)
			{
				this.outputStream.Dispose();
			}

			// Targets are cleared so a later Finish finds nothing to save to.
			inputFileName = null;
			outputFileName = null;
			inputStream = null;
			outputStream = null;
		}

		private void SaveCache()
		{
			AssertDocument();
			// The bound-document check runs even when no text was added. After clearing, the next
			// AddText on a page creates and suspends a fresh builder.
			if (this.textBuilderCollection.Count > 0)
			{
				foreach (int key in this.textBuilderCollection.Keys)
				{
					this.textBuilderCollection[key].GetProcessor().GetContents().ResumeUpdate();
				}
			}
			this.textBuilderCollection.Clear();
		}


		/// <summary>
		/// Saves pdf file to file and clears object.
		/// </summary>
		/// <param name="destFile">Name of destination file.</param>
		public override void Save(string destFile)
		{
			// Suspended page contents are resumed before writing so text added by AddText is
			// included.
			SaveCache();
			base.Save(destFile);
		}

		/// <summary>
		/// Saves pdf file to stream and clears object.
		/// </summary>
		/// <param name="destStream">Stream to save.</param>
		public override void Save(Stream destStream)
		{
			SaveCache();
			base.Save(destStream);
		}
	}
}
