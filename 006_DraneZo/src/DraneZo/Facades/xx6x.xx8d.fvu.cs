using System;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using DraneZo.Facades;

namespace DraneZo.Facades
{
	/// <summary>
	/// This class allows to change page contents.<br/>
	/// <b>Note: </b>If you desire to change documents obtained
	/// from document constructor it is preferred to use PdfFileEditor instead of PdfFileMend<br/><br/>
	/// Examples of use: add image to page, add text, change image, change text, using pictures as page backgrounds. <br/>
	/// To add/change text PdfFileMend uses DraneZo.Text namespace, which provides rich possibilities in text adjusting.
	/// </summary>
	public sealed class PdfFileMend : SaveableFacade
	{
		private string inputFileName;
		private string outputFileName;
		private Stream inputStream;
		private Stream outputStream;
		private bool isWordWrap;
		private WordWrapMode wordWrapMode;
		private PositioningMode positioningMode;
		/// <summary>
		/// Table containing the key (integer value - number of page)-value
		/// (DraneZo.Text.TextBuilder instance) pairs
		/// </summary>
		private LookupTable2<int, DraneZo.Text.TextBuilder> textBuilders = 
			new LookupTable2<int, DraneZo.Text.TextBuilder>();
		/// <summary>
		/// Creates blank PdfFileMend object.
		/// To obtain manipulations with pages contents follow next steps:
		/// Create new facade PdfFileMend() ...
		/// Then use facades method
		/// BindPdf(inputFile) (or InputFile property) for facade initialization
		/// to bind some PDF file to it...
		/// Then use facades methods for page contents manipulation, for example,
		/// method AddImage(...)...
		/// And last step - use Save(outputFile) method (OutputFile property) to get
		/// facades final results.
		/// </summary>
		public PdfFileMend()
		{
		}

		/// <summary>
		/// Creates PdfFileMend instance and immediately binds specified PDF document.
		/// You need to dispose its resources by calling Dispose() or Close() manually before 
		/// you can call Save method.
		/// </summary>
		/// <param name="inputFileName">Input PDF file name</param>
		[Obsolete("Use constructor without destination.")] 
		public PdfFileMend(string inputFileName, string outputFileName)
		{
			// The input is bound at once; the output name is only used when Close saves.
			this.inputFileName = inputFileName;
			this.outputFileName = outputFileName;
			BindPdf(this.inputFileName, null);
		}

		/// <summary>
		/// Creates PdfFileMend instance and immediately binds inputStream. 
		/// You need to dispose its resources by calling Dispose() or Close() manually before 
		/// you can call Save method.
		/// </summary>
		/// <param name="inputStream">Input PDF byte stream</param>
		[Obsolete("Use constructor without destination.")] 
		public PdfFileMend(Stream inputStream, Stream outputStream)
		{
			this.inputStream = inputStream;
			this.outputStream = outputStream;
			BindPdf(this.inputStream, null);
		}

		/// <summary>
		/// Creates PdfFileMend instance and immediately binds inputStream. 
		/// You need to dispose its resources by calling Dispose() or Close() manually before 
		/// you can call Save method.
		/// </summary>
		/// <param name="document">Input PDF document</param>
		public PdfFileMend(Document document) : base(document)
		{
		}

		/// <summary>
		/// Creates PdfFileMend instance and immediately binds inputStream. 
		/// You need to dispose its resources by calling Dispose() or Close() manually before 
		/// you can call Save method.
		/// </summary>
		/// <param name="document">Input PDF document</param>
		[Obsolete("Use constructor without destination.")] 
		public PdfFileMend(Document document, string outputFileName) : base(document)
		{
			this.outputFileName = outputFileName;
		}

		/// <summary>
		/// Creates PdfFileMend instance and immediately binds inputStream. 
		/// You need to dispose its resources by calling Dispose() or Close() manually before 
		/// you can call Save method.
		/// </summary>
		/// <param name="document">Input PDF document</param>
		[Obsolete("Use constructor without destination.")] 
		public PdfFileMend(Document document, Stream destStream) : base(document)
		{
			this.outputStream = destStream;
		}

		/// <summary>
		/// Input pdf file
		/// </summary>
		[Obsolete("Use BindPdf(inputStream) method for facade initialization.")] 
		public Stream InputStream 
		{
			get 
			{
				return this.inputStream;
			}
			set 
			{
				this.inputStream = value;
				// Setting this property binds the document at once, replacing any earlier binding.
				BindPdf(value, null);
			}
		}

		/// <summary>
		/// Output pdf file
		/// </summary>
		[Obsolete("Use Save(outputStream) method for getting facade results.")] 
		public Stream OutputStream 
		{
			get 
			{
				return this.outputStream;
			}
			set
			{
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
				// Setting this property binds the file at once, replacing any earlier binding.
				BindPdf(this.inputFileName, null);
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
		/// Sets whether word wrapping must be used. 
		/// </summary>
		public bool IsWordWrap
		{
			set
			{
				this.isWordWrap = value;
			}
		}

		/// <summary>
		/// Defines text wrapping mode
		/// </summary>
		public WordWrapMode WrapMode
		{
			get 
			{
				return this.wordWrapMode;
			}
			set 
			{
				this.wordWrapMode = value;
			}
		}

		/// <summary>
		/// Defines text positioning mode
		/// </summary>
		public PositioningMode TextPositioningMode
		{
			get 
			{
				return this.positioningMode;
			}
			set 
			{
				this.positioningMode = value;
			}
		}

			
		/// <summary>
		/// Load image from the input stream by its name and add it on the page with
		/// specified number.
		/// Returns true if operation succeed, else returns false.
		/// Page numeration starts with '1'.
		/// </summary>
		/// <param name="imageStream">Image byte stream</param>
		/// <param name="pageNum">Page number</param>
		/// <param name="lowerLeftX">Image position lowerLeft.X</param>
		/// <param name="lowerLeftY">Image position lowerLeft.Y</param>
		/// <param name="upperRightX">Image position upperRight.X</param>
		/// <param name="upperRightY">Image position upperRight.Y</param>
		public bool AddImage(Stream imageStream, int pageNum, 
			float lowerLeftX, float lowerLeftY, 
			float upperRightX, float upperRightY)
		{
			return AddImage(imageStream, new int[] {pageNum}, lowerLeftX,
				lowerLeftY, upperRightX, upperRightY, null);
		}

		/// <summary>
		/// Load image from the input stream by its name and add it on the page with
		/// specified number.
		/// Returns true if operation succeed, else returns false.
		/// Page numeration starts with '1'.
		/// </summary>
		/// <param name="imageStream">Image byte stream</param>
		/// <param name="pageNum">Page number</param>
		/// <param name="lowerLeftX">Image position lowerLeft.X</param>
		/// <param name="lowerLeftY">Image position lowerLeft.Y</param>
		/// <param name="upperRightX">Image position upperRight.X</param>
		/// <param name="upperRightY">Image position upperRight.Y</param>
		/// <param name="compositingParameters">Additional compositing parameters for images</param>
		public bool AddImage(Stream imageStream, int pageNum, 
			float lowerLeftX, float lowerLeftY, float upperRightX, float upperRightY,
			CompositingParameters compositingParameters)
		{
			return AddImage(imageStream, new int[] {pageNum}, lowerLeftX,
				lowerLeftY, upperRightX, upperRightY, compositingParameters);
		}
			
		/// <summary>
		/// Load image from the input stream by its name and add it on
		/// pages with specified numbers.
		/// Returns true if operation succeed, else returns false.
		/// Page numeration starts with '1'.
		/// </summary>
		/// <param name="imageStream">Image byte stream</param>
		/// <param name="pageNums">Page numbers</param>
		/// <param name="lowerLeftX">Image position lowerLeft.X</param>
		/// <param name="lowerLeftY">Image position lowerLeft.Y</param>
		/// <param name="upperRightX">Image position upperRight.X</param>
		/// <param name="upperRightY">Image position upperRight.Y</param>
		public bool AddImage(Stream imageStream, int[] pageNums, 
			float lowerLeftX, float lowerLeftY, 
			float upperRightX, float upperRightY)
		{
			return AddImage(imageStream, pageNums, lowerLeftX,
				lowerLeftY, upperRightX, upperRightY, null);
		}

		/// <summary>
		/// Load image from the input stream by its name and add it on
		/// pages with specified numbers.
		/// Returns true if operation succeed, else returns false.
		/// Page numeration starts with '1'.
		/// </summary>
		/// <param name="imageStream">Image byte stream</param>
		/// <param name="pageNums">Page numbers</param>
		/// <param name="lowerLeftX">Image position lowerLeft.X</param>
		/// <param name="lowerLeftY">Image position lowerLeft.Y</param>
		/// <param name="upperRightX">Image position upperRight.X</param>
		/// <param name="upperRightY">Image position upperRight.Y</param>
		/// <param name="compositingParameters">Additional compositing parameters for images</param>
		public bool AddImage(Stream imageStream, int[] pageNums, 
			float lowerLeftX, float lowerLeftY, 
			float upperRightX, float upperRightY,
			CompositingParameters compositingParameters)
		{
			AssertDocument();
			// iterate the page numbers
			for(int j = 0; j < pageNums.Length; j++)
			{
				// Any failure on one page returns false at once; pages handled earlier keep their
				// image and later pages are skipped.
				try
				{
					int pageNum = pageNums[j];
					Page page = Document.Pages[pageNum];
					ImageResource image = new ImageResource();
					Rectangle rectangle = new Rectangle(lowerLeftX, lowerLeftY, upperRightX, upperRightY, true);
					// The same stream is bound again for each page, so it must still be readable
					// for every entry in pageNums.
					image.BindImage(imageStream);
					page.AddImage(image, rectangle, null, compositingParameters, true);
					
					// An isolated transparency group on the page is switched to non-isolated after
					// the image is added; pages without a group or with a non-isolated group are
					// left as they are.
					if(page.Group != null)
					{
						if(page.Group.GetIsIsolated() == ExtendedBoolean.True)
						{
							page.Group.SetIsIsolated(ExtendedBoolean.False);
						}
					}
				}
				catch(Exception)
				{
					return false;
				}
			}
						
			return true;
		}

		/// <summary>
		/// Load image from the input image file by its name and add it on the page with
		/// specified number.
		/// Returns true if operation succeed, else returns false.
		/// Page numeration starts with '1'.
		/// </summary>
		/// <param name="imageName">Image file name</param>
		/// <param name="pageNum">Page number</param>
		/// <param name="lowerLeftX">Image position lowerLeft.X</param>
		/// <param name="lowerLeftY">Image position lowerLeft.Y</param>
		/// <param name="upperRightX">Image position upperRight.X</param>
		/// <param name="upperRightY">Image position upperRight.Y</param>
		public bool AddImage(string imageName, int pageNum, 
			float lowerLeftX, float lowerLeftY, 
			float upperRightX, float upperRightY)
		{
			// The file is opened here and closed after the call; the stream overloads never close
			// a caller's stream.
			using (Stream imageStream = File.OpenRead(imageName))
			{
				return AddImage(imageStream, pageNum, lowerLeftX,
					lowerLeftY, upperRightX, upperRightY);
			}
		}

		/// <summary>
		/// Load image from the input image file by its name and add it on the page with
		/// specified number.
		/// Returns true if operation succeed, else returns false.
		/// Page numeration starts with '1'.
		/// </summary>
		/// <param name="imageName">Image file name</param>
		/// <param name="pageNum">Page number</param>
		/// <param name="lowerLeftX">Image position lowerLeft.X</param>
		/// <param name="lowerLeftY">Image position lowerLeft.Y</param>
		/// <param name="upperRightX">Image position upperRight.X</param>
		/// <param name="upperRightY">Image position upperRight.Y</param>
		/// <param name="compositingParameters">Additional compositing parameters for images</param>
		public bool AddImage(string imageName, int pageNum, 
			float lowerLeftX, float lowerLeftY, float upperRightX, float upperRightY,
			CompositingParameters compositingParameters)
		{
			using (Stream imageStream = File.OpenRead(imageName))
			{
				return AddImage(imageStream, pageNum, lowerLeftX,
					lowerLeftY, upperRightX, upperRightY, compositingParameters);
			}
		}
			
		/// <summary>
		/// Load image from the input image file by its name and add it on
		/// pages with specified numbers.
		/// Returns true if operation succeed, else returns false.
		/// Page numeration starts with '1'.
		/// </summary>
		/// <param name="imageName">Image file name</param>
		/// <param name="pageNums">Page numbers</param>
		/// <param name="lowerLeftX">Image position lowerLeft.X</param>
		/// <param name="lowerLeftY">Image position lowerLeft.Y</param>
		/// <param name="upperRightX">Image position upperRight.X</param>
		/// <param name="upperRightY">Image position upperRight.Y</param>
		public bool AddImage(string imageName, int[] pageNums, 
			float lowerLeftX, float lowerLeftY, 
			float upperRightX, float upperRightY)
		{
			using (Stream imageStream = File.OpenRead(imageName))
			{
				return AddImage(imageStream, pageNums, lowerLeftX,
					lowerLeftY, upperRightX, upperRightY);
			}
		}
			
		/// <summary>
		/// Load image from the input image file by its name and add it on
		/// pages with specified numbers.
		/// Returns true if operation succeed, else returns false.
		/// Page numeration starts with '1'.
		/// </summary>
		/// <param name="imageName">Image file name</param>
		/// <param name="pageNums">Page numbers</param>
		/// <param name="lowerLeftX">Image position lowerLeft.X</param>
		/// <param name="lowerLeftY">Image position lowerLeft.Y</param>
		/// <param name="upperRightX">Image position upperRight.X</param>
		/// <param name="upperRightY">Image position upperRight.Y</param>
		/// <param name="compositingParameters">Additional compositing parameters for images</param>
		public bool AddImage(string imageName, int[] pageNums, 
			float lowerLeftX, float lowerLeftY, float upperRightX, float upperRightY,
			CompositingParameters compositingParameters)
		{
			using (Stream imageStream = File.OpenRead(imageName))
			{
				return AddImage(imageStream, pageNums, lowerLeftX,
					lowerLeftY, upperRightX, upperRightY, compositingParameters);
			}
		}

		/// <summary>
		/// Adds text on the page with specified number.
		/// The text lowerLeft corner has (x, y) coordinates
		/// Returns true if operation succeed, else returns false.
		/// Page numeration starts with '1'.
		/// </summary>
		/// <param name="text">Text with attributes</param>
		/// <param name="pageNum">Number of page</param>
		/// <param name="lowerLeftX">Text position lowerLeft.X</param>
		/// <param name="lowerLeftY">Text position lowerLeft.Y</param>
		public bool AddText(FormattedText text, int pageNum, 
			float lowerLeftX, float lowerLeftY)
		{
			// Without an upper corner the box reaches one page width and height past the given
			// point; on a 612 by 792 page, (50, 100) gives an upper corner of (662, 892).
			return AddText(text, pageNum, lowerLeftX, lowerLeftY, 
				lowerLeftX + (float)this.Document.Pages[pageNum].Rect.Width, 
				lowerLeftY + (float)this.Document.Pages[pageNum].Rect.Height);
		}

		/// <summary>
		/// Adds text on the page with specified number in the specified rectangle.
		/// Returns true if operation succeed, else returns false.
		/// Page numeration starts with '1'.
		/// </summary>
		/// <param name="text">Text with attributes</param>
		/// <param name="pageNum">Number of page</param>
		/// <param name="lowerLeftX">Text position lowerLeft.X</param>
		/// <param name="lowerLeftY">Text position lowerLeft.Y</param>
		/// <param name="upperRightX">Text position upperRight.X</param>
		/// <param name="upperRightY">Text position upperRight.Y</param>
		public bool AddText(FormattedText text, int pageNum, 
			float lowerLeftX, float lowerLeftY, 
			float upperRightX, float upperRightY)
		{
			return AddText(text, new int[] {pageNum}, lowerLeftX,
				lowerLeftY, upperRightX, upperRightY);
		}
			
		/// <summary>
		/// Add text of the passed attributes on the page with
		/// specified number and position lowerLeft corner at the given point (x, y)
		/// Returns true if operation succeed, else returns false.
		/// Page numeration starts with '1'.
		/// </summary>
		/// <param name="text">Text with attributes</param>
		/// <param name="pageNums">Page numbers</param>
		/// <param name="lowerLeftX">Text position lowerLeft.X</param>
		/// <param name="lowerLeftY">Text position lowerLeft.Y</param>
		/// <param name="upperRightX">Text position upperRight.X</param>
		/// <param name="upperRightY">Text position upperRight.Y</param>
		public bool AddText(FormattedText text, int[] pageNums, 
			float lowerLeftX, float lowerLeftY, 
			float upperRightX, float upperRightY)
		{
			// iterate the page numbers
			for(int j = 0; j < pageNums.Length; j++)
			{
				int pageNum = pageNums[j];
				Page page = this.Document.Pages[pageNum];
				DraneZo.Text.TextBuilder textBuilder;
				
				// One TextBuilder is cached per page number, so later AddText calls on the same
				// page add to the same builder until the next save clears the cache.
				if(!this.textBuilders.ContainsKey(pageNums[j]))
				{
					textBuilder = new DraneZo.Text.TextBuilder(page);
					this.textBuilders.Add(pageNums[j], textBuilder);
					// A builder created here has its first line deleted at once;
					// RemoveAdditionalTextBuilders later removes the first line of each cached
					// builder's first paragraph before every save.
					textBuilder.GetFirstParagraph().GetFirstLine().Delete();
				}
				else
				{
					textBuilder = this.textBuilders[pageNums[j]];
				}
				
				DraneZo.Text.TextParagraph paragraph = new  DraneZo.Text.TextParagraph();
				paragraph.EnableRectangleBoundsCheck(true);
				paragraph.VerticalAlignment = VerticalAlignment.Top;
				paragraph.SetMode(DraneZo.Text.TextParagraph.TextParagraphMode.LineSpacing);

                int rotate = 0;
                Matrix matrix = null;

                switch (page.Rotate)
                {
                    case Rotation.on90:
                        rotate = 270;
                        break;
                    case Rotation.on180:
                        rotate = 180;
                        break;
                    case Rotation.on270:
                        rotate = 90;
                        break;
                    default:
                        break;
                }
                // The switch above turns the page rotation into the opposite turn for the text, so
                // the text is turned back the other way; a page on 90 gets 270, on 270 gets 90,
                // and 180 stays 180.
                switch (rotate)
                {
                    case 90:
                        Rectangle r = page.Rect;
                        //Correct for rotation
                        r.Rotate(page.Rotate);
                        // With the matrix read as a, b, c, d, e, f, a point (x, y) maps to (y,
                        // maxX - x); with maxX 612 the point (100, 50) becomes (50, 512). maxX is
                        // taken from the page rectangle after rotating it to match the page.
                        matrix = new Matrix(0, -1, 1, 0, 0, Math.Max(r.LLX, r.URX));
                        paragraph.SetTransformationMatrix(matrix);
                        break;
                    case 180:
                        Rectangle r2 = page.Rect;
                        //Correct for rotation
                        r2.Rotate(page.Rotate);
                        // This maps (x, y) to (maxX - x, maxY - y), a half turn moved back into
                        // the rotated page rectangle.
                        matrix = new Matrix(-1, 0, 0, -1, Math.Max(r2.LLX, r2.URX), Math.Max(r2.LLY, r2.URY));
                        paragraph.SetTransformationMatrix(matrix);
                        break;
                    case 270:
                        Rectangle r3 = page.Rect;
                        //Correct for rotation
                        r3.Rotate(page.Rotate);
                        // This maps (x, y) to (maxY - y, x), a quarter turn the other way, shifted
                        // by the larger vertical edge of the rotated page rectangle.
                        matrix = new Matrix(0, 1, -1, 0, Math.Max(r3.LLY, r3.URY), 0);
                        paragraph.SetTransformationMatrix(matrix);
                        break;
                    case 0:
                        break;
                }

				if(this.isWordWrap)
				{
					// Only ByWords wraps by words; ByCharacters and every other mode fall back to
					// discretionary hyphenation.
					WordWrapMode mode = WrapMode;
					if(mode == WordWrapMode.ByCharacters)
						paragraph.FormattingOptions.WrapMode = 
							DraneZo.Text.TextFormattingOptions.WordWrapMode.DiscretionaryHyphenation;
					else if(mode == WordWrapMode.ByWords)
						paragraph.FormattingOptions.WrapMode = 
							DraneZo.Text.TextFormattingOptions.WordWrapMode.ByWords;
					else
						paragraph.FormattingOptions.WrapMode =
							DraneZo.Text.TextFormattingOptions.WordWrapMode.DiscretionaryHyphenation;
				}
				else
				{
					// With IsWordWrap left at its default of false, WrapMode is ignored and
					// nothing wraps.
					paragraph.FormattingOptions.WrapMode =
						DraneZo.Text.TextFormattingOptions.WordWrapMode.NoWrap;
				}
				
				// Each item becomes its own line with the same font, size and color; only the
				// indent varies by index, and character and word spacing are reset to 0.
				for (int i = 0; i < text.FormattedTextItems.Count; i++)
				{
					string segment = text.FormattedTextItems[i];
					var ts = new DraneZo.Text.TextState();
					ts.Font = text.GetFont();
					ts.FontSize = text.GetFontSize();
					ts.ForegroundColor = DraneZo.Color.FromRgb(text.GetTextColor());
					ts.CharacterSpacing = 0;
					ts.WordSpacing = 0;
					paragraph.AppendLine(segment, ts, text.GetIndent(i));
				}
				
				if(this.TextPositioningMode == PositioningMode.ModernLineSpacing)
				{
					// Here lowerLeftY is the top edge and upperRightY a height; 700 and 200 give a
					// box from y 500 up to 700.
					paragraph.Rectangle = new 
						Rectangle(lowerLeftX, 
						lowerLeftY - upperRightY, 
						upperRightX, 
						lowerLeftY, true);
				}
				else if(this.TextPositioningMode == PositioningMode.Classic)
				{
					// Same as above with the top raised by 13 and the bottom by 11; 700 and 200
					// give a box from y 511 up to 713.
					paragraph.Rectangle = new 
						Rectangle(lowerLeftX, 
						lowerLeftY - upperRightY + 13 - 2, 
						upperRightX, 
						lowerLeftY + 13, true);
				}
				else
				{
					// Any other mode uses the four values as plain corners.
					paragraph.Rectangle = new 
						Rectangle(lowerLeftX, 
						lowerLeftY, 
						upperRightX, 
						upperRightY, true);
				}

				System.Drawing.Color color = text.GetBackground();
				// Color.Empty means no background, so the paragraph keeps none.
				if (color != System.Drawing.Color.Empty)
				{
					paragraph.SetBackgroundColor(DraneZo.Color.FromRgb(color));
				}

				textBuilder.AppendParagraph(paragraph, 0);
			}
			// The finalizer runs once per call, after all pages. This overload always returns
			// true, and any failure is thrown to the caller rather than turned into false.
			DocumentFinalizer.Create(this.Document.EngineDocument.GetDocument()).Run();
			return true;
		}

		/// <summary>
		/// Closes used PDF files. 
		/// </summary>
		public override void Close()
		{
			// Close writes the result first, so an output destination set through an obsolete
			// constructor or property is filled here.
			SaveFile();
			base.Close();
		}

		private void SaveFile()
		{
			RemoveAdditionalTextBuilders();
			// When both an output stream and an output file name are set, only the stream is
			// written.
			if(this.outputStream != null)
			{
				Save(this.outputStream);
			}
			else if(this.outputFileName != null)
			{
				Save(this.outputFileName);
			}
			
			// A stream is disposed only when a file name is set too, so streams handed in on their
			// own are left open for the caller.
			if(this.inputFileName != null && this.inputStream != null)
				this.inputStream.Dispose();
			if(this.outputFileName != null && this.outputStream != null)
				this.outputStream.Dispose();

			this.inputFileName = null;
			this.outputFileName = null;
			this.inputStream = null;
			this.outputStream = null;
		}

		private void RemoveAdditionalTextBuilders()
		{
			AssertDocument();

			if (this.textBuilders.Count > 0)
			{
				// After this loop and the Clear below, the next AddText on a page makes a new
				// builder.
				foreach (int listKey in this.textBuilders.Keys)
				{
					textBuilders[listKey].GetFirstParagraph().GetFirstLine().Remove();
				}
			}

			this.textBuilders.Clear();
		}

		/// <summary>
		/// Save results of operations with the document
		/// </summary>
		/// <param name="destFile">File, containing the Document</param>
		public override void Save(string destFile)
		{
			// Cached builders are dropped before saving, so text added after a save starts with
			// fresh builders.
			RemoveAdditionalTextBuilders();
			base.Save(destFile);
		}
		
		/// <summary>
		/// Save the document 
		/// </summary>
		/// <param name="destStream"> Stream, containing the Document</param>
		public override void Save(System.IO.Stream destStream)
		{
			RemoveAdditionalTextBuilders();
			base.Save(destStream);
		}
	}
}
