/*
 * Stamps text, images and page numbers onto the pages of a bound PDF document and writes the
 * result out. Each Add method builds a stamp, sets its alignment, margins or fixed position along
 * with the shared rotation, and hands it to ApplyStamp. For page number stamps, ApplyStamp first
 * copies in the starting number. Output settings stay in fields until Save or Close: conversion
 * format, size optimisation, the target file or stream, and the web response. Save runs
 * PrepareForSave and then the base save, while Close sends the document to whichever legacy target
 * was set and then releases the facade.
 */
using System;
using System.IO;
using System.Web;
using DraneZo;
namespace DraneZo.Facades
{
	public sealed partial class PdfFileStamp : SaveableFacade
	{
		/// <summary>
		/// Position codes for the int position parameter of AddPageNumber; SetPosition maps each
		/// code from 0 to 7 to a pair of vertical and horizontal alignments.
		/// </summary>
		public const int PosBottomMiddle = 0;

		public const int PosBottomRight = 1;

		public const int PosUpperRight = 2;

		public const int PosSidesRight = 3;

		public const int PosUpperMiddle = 4;

		public const int PosBottomLeft = 5;

		public const int PosSidesLeft = 6;

		public const int PosUpperLeft = 7;

		/// <summary>
		/// Copied into each PageNumberStamp as ApplyStamp runs, so changing it affects only stamps
		/// added afterwards.
		/// </summary>
		private int startingNumber = 1;

		private Stream inputStream;

		private Stream outputStream;

		private string inputFile;

		private string outputFile;

		/// <summary>
		/// Rotation angle given to every page number stamp; it is stored as a double and exposed as
		/// a float.
		/// </summary>
		private double pageNumberRotation;

		private bool keepSecurity;

		/// <summary>
		/// Set only by the ConvertTo setter and never cleared here, so every later Save or Close
		/// converts again.
		/// </summary>
		private bool convertRequested;

		private PdfFormat convertFormat = PdfFormat.v_1_7;

		private ContentDisposition contentDisposition;

		private SaveOptions saveOptions = new PdfSaveOptions();

		private string attachmentName = StringTable.ezih(937339303);

		private bool optimizeSize;

		private int stampId = -1;

		/// <summary>
		/// When set, Close sends the document to this response and ignores OutputFile and
		/// OutputStream.
		/// </summary>
		private HttpResponse response;

		private NumberingStyle numberingStyle;

		public bool OptimizeSize
		{
			get
			{
				return optimizeSize;
			}
			set
			{
				optimizeSize = value;
			}
		}

		public bool KeepSecurity
		{
			get
			{
				return keepSecurity;
			}
			set
			{
				keepSecurity = value;
			}
		}

		[Obsolete("Use BindPdf(inputFile) method for facade initialization.")]
		public string InputFile
		{
			get
			{
				return inputFile;
			}
			// Binds the file first, then records the path and drops any remembered stream, so only
			// one input source is kept.
			set
			{
				BindPdf(value, (string)null);
				inputFile = value;
				inputStream = null;
				base.Document.heat();
			}
		}

		[Obsolete("Use BindPdf(inputStream) method for facade initialization.")]
		public Stream InputStream
		{
			get
			{
				return inputStream;
			}
			set
			{
				inputFile = null;
				inputStream = value;
				BindPdf(value, (string)null);
				base.Document.heat();
			}
		}

		[Obsolete("Use Save(outputFile) method for getting facade results.")]
		public string OutputFile
		{
			get
			{
				return outputFile;
			}
			set
			{
				// Setting one output target clears the other, so SaveToTargets never sees both at
				// once.
				outputStream = null;
				outputFile = value;
			}
		}

		[Obsolete("Use Save(outputStream) method for getting facade results.")]
		public Stream OutputStream
		{
			get
			{
				return outputStream;
			}
			set
			{
				outputStream = value;
				outputFile = null;
			}
		}

		public float PageNumberRotation
		{
			get
			{
				return (float)pageNumberRotation;
			}
			set
			{
				pageNumberRotation = value;
			}
		}

		/// <summary>
		/// Write-only: assigning a format records it and also switches conversion on for later
		/// saves.
		/// </summary>
		public PdfFormat ConvertTo
		{
			set
			{
				convertRequested = true;
				convertFormat = value;
			}
		}

		public float PageHeight
		{
			get
			{
				// Falls back to this height when no document is bound or it has no pages;
				// otherwise reads page 1, because the page collection is indexed from 1.
				double num = 842.0;
				if (base.Document != null && base.Document.Pages.Count > 0)
				{
					num = base.Document.Pages[1].Rect.Height;
				}
				return (float)num;
			}
		}

		public float PageWidth
		{
			get
			{
				// Same fallback rule as PageHeight, using the width of the first page.
				double num = 595.0;
				if (base.Document != null && base.Document.Pages.Count > 0)
				{
					num = base.Document.Pages[1].Rect.Width;
				}
				return (float)num;
			}
		}

		public int StartingNumber
		{
			get
			{
				return startingNumber;
			}
			set
			{
				startingNumber = value;
			}
		}

		[Obsolete("Use constructor without destination.")]
		public PdfFileStamp(string inputFile, string outputFile)
		{
			InputFile = inputFile;
			OutputFile = outputFile;
		}

		[Obsolete("Use constructor without destination.")]
		public PdfFileStamp(Stream inputStream, Stream outputStream)
		{
			InputStream = inputStream;
			OutputStream = outputStream;
		}

		[Obsolete("Use constructor without destination.")]
		public PdfFileStamp(string inputFile, string outputFile, bool keepSecurity)
		{
			InputFile = inputFile;
			OutputFile = outputFile;
			KeepSecurity = keepSecurity;
		}

		[Obsolete("Use constructor without destination.")]
		public PdfFileStamp(Stream inputStream, Stream outputStream, bool keepSecurity)
		{
			InputStream = inputStream;
			OutputStream = outputStream;
			KeepSecurity = keepSecurity;
		}

		public PdfFileStamp()
		{
		}

		public PdfFileStamp(Document document)
			: base(document)
		{
		}

		[Obsolete("Use constructor without destination.")]
		public PdfFileStamp(Document document, string outputFile)
			: base(document)
		{
			OutputFile = outputFile;
		}

		[Obsolete("Use constructor without destination.")]
		public PdfFileStamp(Document document, Stream outputStream)
			: base(document)
		{
			OutputStream = outputStream;
		}

		[Obsolete("Use constructor without destination.")]
		public PdfFileStamp(Stream inputStream, HttpResponse response)
		{
			InputStream = inputStream;
			this.response = response;
		}

		[Obsolete("Use constructor without destination.")]
		public PdfFileStamp(string inputFile, HttpResponse response)
		{
			InputFile = inputFile;
			this.response = response;
		}

		/// <summary>
		/// Writes to the legacy targets, and the base close still runs if saving throws; the fields
		/// below are cleared only when saving succeeded.
		/// </summary>
		public override void Close()
		{
			try
			{
				SaveToTargets();
			}
			finally
			{
				base.Close();
			}
			inputFile = null;
			outputFile = null;
			inputStream = null;
			outputStream = null;
		}

		private void SaveToTargets()
		{
			AssertDocument();
			base.Document.heau();
			if (convertRequested)
			{
				// Asks the document to convert to convertFormat; the memory stream passed to the
				// call is disposed straight after, and a false result aborts with
				// ArgumentException before anything is written.
				Stream conversionStream = new MemoryStream();
				try
				{
					bool flag = base.Document.Convert(conversionStream, convertFormat, ConvertErrorAction.None);
					if (!flag)
					{
						throw new ArgumentException(StringTable.ezih(937339524));
					}
				}
				finally
				{
					conversionStream.Dispose();
				}
			}
			// A web response takes priority: the document is saved there with the attachment name,
			// disposition and save options, and the method returns before optimisation or the file
			// and stream targets are reached.
			if (response != null)
			{
				base.Document.Save(response, attachmentName, contentDisposition, saveOptions);
				return;
			}
			Document document = base.Document;
			if (OptimizeSize)
			{
				document.OptimizeResources();
			}
			// The stream wins over the file; if neither was set, the document is not written at
			// all.
			if (OutputStream != null)
			{
				document.Save(OutputStream);
			}
			else if (OutputFile != null)
			{
				document.Save(OutputFile);
			}
		}

		/// <summary>
		/// Repeats the conversion check and the optional resource optimisation for the public Save
		/// overloads, which call it before base.Save.
		/// </summary>
		private void PrepareForSave()
		{
			if (convertRequested)
			{
				Stream conversionStream = new MemoryStream();
				try
				{
					bool flag = base.Document.Convert(conversionStream, convertFormat, ConvertErrorAction.None);
					if (!flag)
					{
						throw new ArgumentException(StringTable.ezih(937339524));
					}
				}
				finally
				{
					conversionStream.Dispose();
				}
			}
			if (OptimizeSize)
			{
				base.Document.OptimizeResources();
			}
		}

		/// <summary>
		/// Validates the binding, converts and optimises as configured, then leaves the writing to
		/// the base facade.
		/// </summary>
		public override void Save(string destFile)
		{
			AssertDocument();
			PrepareForSave();
			base.Save(destFile);
		}

		public override void Save(Stream destStream)
		{
			AssertDocument();
			PrepareForSave();
			base.Save(destStream);
		}

		/// <summary>
		/// Resolves to the internal ApplyStamp overload for facade stamps, which turns the stamp
		/// into a document stamp and honours its page list.
		/// </summary>
		public void AddStamp(Stamp stamp)
		{
			AssertDocument();
			ApplyStamp(stamp);
		}

		public NumberingStyle NumberingStyle
		{
			get
			{
				return numberingStyle;
			}
			set
			{
				numberingStyle = value;
			}
		}

		/// <summary>
		/// Centred at the bottom of the page, using the facade's rotation and numbering style.
		/// </summary>
		public void AddPageNumber(string formatString)
		{
			AssertDocument();
			PageNumberStamp pageNumberStamp = new PageNumberStamp(formatString);
			pageNumberStamp.RotateAngle = pageNumberRotation;
			pageNumberStamp.NumberingStyle = NumberingStyle;
			pageNumberStamp.HorizontalAlignment = HorizontalAlignment.Center;
			pageNumberStamp.VerticalAlignment = VerticalAlignment.Bottom;
			ApplyStamp(pageNumberStamp);
		}

		public void AddPageNumber(FormattedText formattedText)
		{
			AssertDocument();
			PageNumberStamp pageNumberStamp = new PageNumberStamp(formattedText);
			pageNumberStamp.RotateAngle = pageNumberRotation;
			pageNumberStamp.HorizontalAlignment = HorizontalAlignment.Center;
			pageNumberStamp.VerticalAlignment = VerticalAlignment.Bottom;
			ApplyStamp(pageNumberStamp);
		}

		/// <summary>
		/// Places the stamp by position code, then sets the four margins relative to that
		/// alignment; an unknown code leaves the alignment as the stamp was created.
		/// </summary>
		public void AddPageNumber(string formatString, int position, float leftMargin, float rightMargin, float topMargin, float bottomMargin)
		{
			AssertDocument();
			PageNumberStamp pageNumberStamp = new PageNumberStamp(formatString);
			pageNumberStamp.RotateAngle = pageNumberRotation;
			SetPosition(position, pageNumberStamp);
			pageNumberStamp.LeftMargin = leftMargin;
			pageNumberStamp.RightMargin = rightMargin;
			pageNumberStamp.TopMargin = topMargin;
			pageNumberStamp.BottomMargin = bottomMargin;
			ApplyStamp(pageNumberStamp);
		}

		/// <summary>
		/// Alignment None makes XIndent and YIndent an absolute placement instead of an offset from
		/// an edge.
		/// </summary>
		public void AddPageNumber(string formatString, float x, float y)
		{
			PageNumberStamp pageNumberStamp = new PageNumberStamp(formatString);
			pageNumberStamp.XIndent = x;
			pageNumberStamp.YIndent = y;
			pageNumberStamp.RotateAngle = pageNumberRotation;
			pageNumberStamp.HorizontalAlignment = HorizontalAlignment.None;
			pageNumberStamp.VerticalAlignment = VerticalAlignment.None;
			ApplyStamp(pageNumberStamp);
		}

		public void AddPageNumber(FormattedText formattedText, int position, float leftMargin, float rightMargin, float topMargin, float bottomMargin)
		{
			PageNumberStamp pageNumberStamp = new PageNumberStamp(formattedText);
			SetPosition(position, pageNumberStamp);
			pageNumberStamp.RotateAngle = pageNumberRotation;
			pageNumberStamp.LeftMargin = leftMargin;
			pageNumberStamp.RightMargin = rightMargin;
			pageNumberStamp.TopMargin = topMargin;
			pageNumberStamp.BottomMargin = bottomMargin;
			ApplyStamp(pageNumberStamp);
		}

		public void AddPageNumber(FormattedText formattedText, float x, float y)
		{
			PageNumberStamp pageNumberStamp = new PageNumberStamp(formattedText);
			pageNumberStamp.HorizontalAlignment = HorizontalAlignment.None;
			pageNumberStamp.VerticalAlignment = VerticalAlignment.None;
			pageNumberStamp.RotateAngle = pageNumberRotation;
			pageNumberStamp.XIndent = x;
			pageNumberStamp.YIndent = y;
			ApplyStamp(pageNumberStamp);
		}

		/// <summary>
		/// Text header centred at the top of the page and pushed down by topMargin.
		/// </summary>
		public void AddHeader(FormattedText formattedText, float topMargin)
		{
			AssertDocument();
			DraneZo.Stamp stamp = new TextStamp(formattedText);
			stamp.TopMargin = topMargin;
			stamp.HorizontalAlignment = HorizontalAlignment.Center;
			stamp.VerticalAlignment = VerticalAlignment.Top;
			ApplyStamp(stamp);
		}

		public void AddHeader(FormattedText formattedText, float topMargin, float leftMargin, float rightMargin)
		{
			TextStamp textStamp = new TextStamp(formattedText);
			textStamp.LeftMargin = leftMargin;
			textStamp.RightMargin = rightMargin;
			textStamp.TopMargin = topMargin;
			textStamp.VerticalAlignment = VerticalAlignment.Top;
			textStamp.HorizontalAlignment = HorizontalAlignment.Center;
			ApplyStamp(textStamp);
		}

		/// <summary>
		/// Opens the image read-only and closes it once the stream overload has returned.
		/// </summary>
		public void AddHeader(string imageFile, float topMargin)
		{
			using Stream imageStream = new FileStream(imageFile, FileMode.Open, FileAccess.Read);
			AddHeader(imageStream, topMargin);
		}

		public void AddHeader(string imageFile, float topMargin, float leftMargin, float rightMargin)
		{
			using Stream imageStream = new FileStream(imageFile, FileMode.Open, FileAccess.Read);
			AddHeader(imageStream, topMargin, leftMargin, rightMargin);
		}

		public void AddHeader(Stream imageStream, float topMargin)
		{
			AssertDocument();
			ImageStamp imageStamp = new ImageStamp(imageStream);
			imageStamp.TopMargin = topMargin;
			imageStamp.VerticalAlignment = VerticalAlignment.Top;
			imageStamp.HorizontalAlignment = HorizontalAlignment.Center;
			ApplyStamp(imageStamp);
		}

		public void AddHeader(Stream inputStream, float topMargin, float leftMargin, float rightMargin)
		{
			AssertDocument();
			ImageStamp imageStamp = new ImageStamp(inputStream);
			imageStamp.HorizontalAlignment = HorizontalAlignment.Center;
			imageStamp.VerticalAlignment = VerticalAlignment.Top;
			imageStamp.LeftMargin = leftMargin;
			imageStamp.TopMargin = topMargin;
			imageStamp.RightMargin = rightMargin;
			ApplyStamp(imageStamp);
		}

		/// <summary>
		/// Text footer centred at the bottom and lifted by bottomMargin.
		/// </summary>
		public void AddFooter(FormattedText formattedText, float bottomMargin)
		{
			AssertDocument();
			TextStamp textStamp = new TextStamp(formattedText);
			textStamp.HorizontalAlignment = HorizontalAlignment.Center;
			textStamp.VerticalAlignment = VerticalAlignment.Bottom;
			textStamp.BottomMargin = bottomMargin;
			ApplyStamp(textStamp);
		}

		public void AddFooter(FormattedText formattedText, float bottomMargin, float leftMargin, float rightMargin)
		{
			AssertDocument();
			TextStamp textStamp = new TextStamp(formattedText);
			textStamp.HorizontalAlignment = HorizontalAlignment.Center;
			textStamp.VerticalAlignment = VerticalAlignment.Bottom;
			textStamp.LeftMargin = leftMargin;
			textStamp.RightMargin = rightMargin;
			textStamp.BottomMargin = bottomMargin;
			ApplyStamp(textStamp);
		}

		public void AddFooter(string imageFile, float bottomMargin)
		{
			AssertDocument();
			using (FileStream fileStream = new FileStream(imageFile, FileMode.Open, FileAccess.Read))
			{
				AddFooter(fileStream, bottomMargin);
			}
		}

		public void AddFooter(string imageFile, float bottomMargin, float leftMargin, float rightMargin)
		{
			AssertDocument();
			using Stream imageStream = new FileStream(imageFile, FileMode.Open, FileAccess.Read);
			AddFooter(imageStream, bottomMargin, leftMargin, rightMargin);
		}

		public void AddFooter(Stream imageStream, float bottomMargin)
		{
			AssertDocument();
			ImageStamp imageStamp = new ImageStamp(imageStream);
			imageStamp.BottomMargin = bottomMargin;
			imageStamp.VerticalAlignment = VerticalAlignment.Bottom;
			imageStamp.HorizontalAlignment = HorizontalAlignment.Center;
			ApplyStamp(imageStamp);
		}

		public void AddFooter(Stream imageStream, float bottomMargin, float leftMargin, float rightMargin)
		{
			AssertDocument();
			ImageStamp imageStamp = new ImageStamp(imageStream);
			imageStamp.HorizontalAlignment = HorizontalAlignment.Center;
			imageStamp.VerticalAlignment = VerticalAlignment.Bottom;
			imageStamp.BottomMargin = bottomMargin;
			imageStamp.LeftMargin = leftMargin;
			imageStamp.RightMargin = rightMargin;
			ApplyStamp(imageStamp);
		}

		/// <summary>
		/// Takes a position code only, with no margins; see SetPosition for the codes.
		/// </summary>
		public void AddPageNumber(string formatString, int position)
		{
			AssertDocument();
			PageNumberStamp pageNumberStamp = new PageNumberStamp(formatString);
			SetPosition(position, pageNumberStamp);
			pageNumberStamp.RotateAngle = pageNumberRotation;
			ApplyStamp(pageNumberStamp);
		}

		public void AddPageNumber(FormattedText formattedText, int position)
		{
			AssertDocument();
			PageNumberStamp pageNumberStamp = new PageNumberStamp(formattedText);
			SetPosition(position, pageNumberStamp);
			pageNumberStamp.RotateAngle = pageNumberRotation;
			ApplyStamp(pageNumberStamp);
		}

		/// <summary>
		/// Shared end point for document stamps built by the Add methods: page number stamps get
		/// the current starting number before the stamp goes to hfre with 0.
		/// </summary>
		private void ApplyStamp(DraneZo.Stamp stamp)
		{
			PageNumberStamp pageNumberStamp = stamp as PageNumberStamp;
			if (pageNumberStamp != null)
			{
				pageNumberStamp.StartingNumber = startingNumber;
			}
			hfre(stamp, 0);
		}

		/// <summary>
		/// Builds a document stamp from the facade stamp. With a page list, the stamp goes on each
		/// listed page that exists and, when PageNumber is non-zero, equals it: Pages {1, 3, 9} on
		/// a 5-page file with PageNumber 0 stamps pages 1 and 3, and with PageNumber 3 only page 3.
		/// Without a page list, hfre receives the stamp and PageNumber.
		/// </summary>
		internal void ApplyStamp(Stamp stamp)
		{
			DraneZo.Stamp stamp2 = stamp.CreateStamp();
			if (stamp.Pages != null)
			{
				int[] pages = stamp.Pages;
				foreach (int num in pages)
				{
					if (base.Document.Pages.Count >= num && num > 0 && (stamp.PageNumber == 0 || num == stamp.PageNumber))
					{
						base.Document.Pages[num].AddStamp(stamp2);
					}
				}
			}
			else
			{
				hfre(stamp2, stamp.PageNumber);
			}
			// Blending targets the page list, or just PageNumber when there is no list, or all
			// pages when both are unset; the PageNumber filter above is not applied again, so
			// Pages {1, 3} with PageNumber 3 blends both pages.
			int[] array = stamp.Pages;
			if (array == null && stamp.PageNumber != 0)
			{
				array = new int[1] { stamp.PageNumber };
			}
			ApplyBlendingSpace(stamp.BlendingSpace, array);
		}

		/// <summary>
		/// Out-of-range numbers such as 0 or Count + 1 are skipped, and a null list means every
		/// page.
		/// </summary>
		private void ApplyBlendingSpace(BlendingColorSpace space, int[] pageNumbers)
		{
			if (pageNumbers != null)
			{
				foreach (int pageNumber in pageNumbers)
				{
					if (pageNumber > 0 && pageNumber <= base.Document.Pages.Count)
					{
						ApplyBlendingSpaceToPage(space, base.Document.Pages[pageNumber]);
					}
				}
				return;
			}
			foreach (Page item in base.Document.Pages.hinq())
			{
				ApplyBlendingSpaceToPage(space, item);
			}
		}

		/// <summary>
		/// RGB and CMYK each construct a Group for the page with that colour space, and the object
		/// itself is not kept; Auto throws NotSupportedException, and any other value does nothing.
		/// </summary>
		private static void ApplyBlendingSpaceToPage(BlendingColorSpace space, Page page)
		{
			switch (space)
			{
			case BlendingColorSpace.DeviceRGB:
				new Group(page)
				{
					ColorSpace = ColorSpace.DeviceRGB
				};
				break;
			case BlendingColorSpace.DeviceCMYK:
				new Group(page)
				{
					ColorSpace = ColorSpace.DeviceCMYK
				};
				break;
			case BlendingColorSpace.Auto:
				throw new NotSupportedException(StringTable.ezih(937328844));
			}
		}

		/// <summary>
		/// Codes follow the Pos constants: 0 bottom centre, 1 bottom right, 2 top right, 3 middle
		/// right, 4 top centre, 5 bottom left, 6 middle left, 7 top left. Any other value changes
		/// nothing.
		/// </summary>
		private void SetPosition(int position, DraneZo.Stamp stamp)
		{
			switch (position)
			{
			case 0:
				stamp.VerticalAlignment = VerticalAlignment.Bottom;
				stamp.HorizontalAlignment = HorizontalAlignment.Center;
				break;
			case 1:
				stamp.VerticalAlignment = VerticalAlignment.Bottom;
				stamp.HorizontalAlignment = HorizontalAlignment.Right;
				break;
			case 2:
				stamp.VerticalAlignment = VerticalAlignment.Top;
				stamp.HorizontalAlignment = HorizontalAlignment.Right;
				break;
			case 3:
				stamp.VerticalAlignment = VerticalAlignment.Center;
				stamp.HorizontalAlignment = HorizontalAlignment.Right;
				break;
			case 4:
				stamp.VerticalAlignment = VerticalAlignment.Top;
				stamp.HorizontalAlignment = HorizontalAlignment.Center;
				break;
			case 5:
				stamp.VerticalAlignment = VerticalAlignment.Bottom;
				stamp.HorizontalAlignment = HorizontalAlignment.Left;
				break;
			case 6:
				stamp.VerticalAlignment = VerticalAlignment.Center;
				stamp.HorizontalAlignment = HorizontalAlignment.Left;
				break;
			case 7:
				stamp.VerticalAlignment = VerticalAlignment.Top;
				stamp.HorizontalAlignment = HorizontalAlignment.Left;
				break;
			}
		}

		public int StampId
		{
			get
			{
				return stampId;
			}
			set
			{
				stampId = value;
			}
		}

		/// <summary>
		/// Used only on the web response path of Close, together with AttachmentName and
		/// SaveOptions.
		/// </summary>
		public ContentDisposition ContentDisposition
		{
			get
			{
				return contentDisposition;
			}
			set
			{
				contentDisposition = value;
			}
		}

		public HttpResponse Response
		{
			get
			{
				return response;
			}
			set
			{
				response = value;
			}
		}

		public SaveOptions SaveOptions
		{
			get
			{
				return saveOptions;
			}
			set
			{
				saveOptions = value;
			}
		}

		/// <summary>
		/// File name sent with the document when Close writes it to a web response.
		/// </summary>
		public string AttachmentName
		{
			get
			{
				return attachmentName;
			}
			set
			{
				attachmentName = value;
			}
		}
	}
}
