using System;
using System.Collections;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Xsl;

using Aspose.Fo;
using Aspose.HtmlOld.Scripting;
using Aspose.Pcl.Composer;
using Aspose.Pcl.Document;
using Aspose.Pcl.Parser;


namespace DraneZo.Generator
{
	/// <summary>
	/// This class represents creator for PDF-document.
	/// The <b>Pdf</b> class is used for creating the PDF-file.
	/// You can put in PDF-file: text, multicolumn text with images, tables and some graphic objects like lines, bezier and etc.
	/// All PDF content blocks/sections
	/// are returned by the <see cref="Sections"/> property.
	/// </summary>
	[Obsolete("DraneZo.Generator namespace is obsolete")]
	public class Pdf 
	{
		#region public fields/ambient

		/// <summary>
		/// A delegate to be used for delegated (unbuffered) processing model. 
		/// Intended to be set to actions you need to perform as <b>Pdf</b> object is built.
		/// </summary>
		public delegate void OnFlushDelegate(byte[] data);

		public delegate void HeaderFooterEvaluationDelegate( HeaderFooterEvaluationArgs arg );
		public delegate void WebFileRequestCreatedDelegate( WebFileRequestCreatedEventInfo e );
		public enum InconsistentXmlImageParamsHandlingTypes
		{
			IgnoreInconsistencyAndProcessAsUsually,
			PutToConsistentStateIfPossibleOtherwiseIgnore,
			PutToConsistentStateIfPossibleOtherwiseThrowException,
			AllwaysThrowException
		}

		public InconsistentXmlImageParamsHandlingTypes InconsistentXmlImageParamsHandlingType = InconsistentXmlImageParamsHandlingTypes.PutToConsistentStateIfPossibleOtherwiseThrowException;

		/// <summary>
		/// A handler for header/footer paragraphs evaluation.
		/// </summary>
		/// <example>
		/// <para>The following example illustrates sample of setting up a footer whose content
		/// is defined by the number of pages in the PDF document. The information about 
		/// <see cref="T:HeaderFooterEvaluationArgs"/> is passed to the handler.
		/// </para>
		/// <code lang='cs'><![CDATA[
		/// hello.Sections.Add();
		/// hello.Sections[0].OddFooter.Margin.Bottom = 70;
		/// hello.Sections[0].OddFooter.IsInLineParagraph = false;
		/// hello.Sections[0].OddFooter.Margin.Left = 60;
		/// hello.Sections[0].OddFooter.Paragraphs.Add( new Text(hello.Sections[0].OddFooter, "Page"));			
		/// hello.HeaderFooterEvaluation += new Pdf.HeaderFooterEvaluationDelegate( bla_HeaderFooterEvaluation );
		/// 
		/// static void bla_HeaderFooterEvaluation(Pdf.HeaderFooterEvaluationArgs arg)
		/// {
		///     int nPageCount = arg.PageNumber;
		///     string sFooter1 = "Page "+nPageCount.ToString()+ " of ";
		///     Color c2 = Color.FromArgb(0, 64, 128);						
		///     ((Text)arg.Paragraphs[0]).Segments.Add( new Segment(arg.Paragraphs[0]));
		///     ((Text)arg.Paragraphs[0]).Segments[0].TextInfo.Color = c2;
		///     ((Text)arg.Paragraphs[0]).Segments[0].Text = sFooter1;
		/// 
		///     ((Text)arg.Paragraphs[0]).Segments.Add( new Segment( arg.Paragraphs[0]));
		///     ((Text)arg.Paragraphs[0]).Segments[1].AnchorID="p";
		/// } 
		///	]]></code>
		/// </example>
		public event HeaderFooterEvaluationDelegate HeaderFooterEvaluation;

		internal void OnHeaderFooterEvaluation(global::der row)
		{
			if(this.HeaderFooterEvaluation!= null)
			{
				// The row's ajha() is passed as the page number and ajhk() as the paragraphs, in
				// that order. Without subscribers nothing is created.
				this.HeaderFooterEvaluation( new HeaderFooterEvaluationArgs(row.ajha(), row.ajhk()));
			}
		}

		#endregion

		#region private/internal classes

		/// <summary>
		/// Contains access info for handler <see cref="HeaderFooterEvaluation"/>. 
		/// </summary>
		[Obsolete("DraneZo.Generator namespace is obsolete")]
		public class HeaderFooterEvaluationArgs
		{
			// fields
			private readonly Paragraphs _paragraphs;
			private readonly int _pageNumber;
			/// <summary>
			/// Initializes a new instance of the <see cref="HeaderFooterEvaluationArgs"/> class.
			/// </summary>
			/// <param name="pageNumber">
			/// Page number (may vary when evaluating header/footer for different page parts, 
			/// due to composite build pattern). Actually formal.</param>
			/// <param name="paragraphs">Paragraphs from Row being built.</param>
			internal HeaderFooterEvaluationArgs(int pageNumber, Paragraphs paragraphs)
			{
				this._pageNumber = pageNumber;
				this._paragraphs = paragraphs;
			}

			/// <summary>
			/// Page number (may vary when evaluating header/footer for different page parts, 
			/// due to composite build pattern). Actually formal.
			/// </summary>
			public int PageNumber 
			{
				get {return _pageNumber;}
			}
			/// <summary>
			/// Paragraphs from Row being built.
			/// </summary>
			public Paragraphs Paragraphs 
			{
				get {return _paragraphs;}
			}
		}
		#endregion
		#region public class WebFileRequestCreatedEventInfo

		/// <summary>
		/// Passed to WebFileRequestCreated handlers; PreparedRequest holds the request already set
		/// up with credentials, timeout and user agent.
		/// </summary>
		[Obsolete("DraneZo.Generator namespace is obsolete")]
		public class WebFileRequestCreatedEventInfo
		{
			public WebRequest PreparedRequest = null;
		}

		#endregion

		#region constructors

		public Pdf()
		{
			InitFields();
		}

		public Pdf(Stream docStream)
		{
			// The direct-mode stream must be set before InitFields runs. Its presence later
			// decides between Close and Save.
			SetDirectModeStream(docStream);
			InitFields();
		}

		#endregion

		#region PRIVATE chapter

		// private fields
		internal global::acp underlyingDocument;

		/// <summary>
		/// Fetches the underlying pdf document.
		/// </summary>
		internal global::acp GetUnderlyingDocument()
		{
			return underlyingDocument;
		}

		internal void SetUnderlyingDocument(global::acp value)
		{
			underlyingDocument = value;
		}

		private NumberFormatInfo numberFormat = new CultureInfo(global::act.hvq(1641001506), false).NumberFormat;
		internal CultureInfo bindingCulture;
		internal CultureInfo currentCulture = CultureInfo.CurrentCulture;
		internal Paragraph currentParagraph;
		internal ArrayList itemList;
		internal bool isBinding;
		internal string pendingText;
		internal TextInfo bindingTextInfo;
		internal Text currentText;
		internal CultureInfo invariantCulture;
		internal Heading currentHeading;
		internal bool isHeadingOpen;
		internal bool isTextOpen;
		internal Paragraphs pendingParagraphs = new Paragraphs();
		internal float currentX;
		internal float currentY;
		internal Paragraphs floatingParagraphs = new Paragraphs();
		internal float currentHeight;
		internal bool isFirstParagraph = true;
		internal bool isPageBreakPending;
		internal int paragraphCounter;
		internal bool hyphenationFlag;
		internal bool isDirectMode;
		internal int[] headingCounters = new int[20];
		internal static bool handleExceptionsExternally = false;
		internal global::dcz secondaryLayoutState = new global::dcz();
		internal bool isFlushed;
		internal int flushedItemsCount;
		internal bool isFirstFlush = true;
		internal ArrayList restartPoints;
		internal bool outlinesBuilt;
		internal bool isSecurityApplied;
		internal bool isTocBuilt;
		internal bool isIndexBuilt;

		private global::kh fontMapProvider;

		internal global::kh GetFontMapProvider()
		{
			// Created lazily, so TempFolder, the font-map properties and every writer built in
			// InitFields get the same provider instance.
			if (fontMapProvider == null)
				fontMapProvider = new global::dbr(false , null, null, String.Empty);

			return fontMapProvider;
		}

		internal void SetFontMapProvider(global::kh value)
		{
			// Only replaces an existing provider; with none created yet, this throws.
			if (fontMapProvider == null)
				throw new ApplicationException(global::act.hvq(1640771240));

			fontMapProvider = value;
		}

		private global::dcz layoutState = new global::dcz();

		internal global::dcz GetLayoutState()
		{
			return layoutState;
		}

		internal void SetLayoutState(global::dcz value)
		{
			layoutState = value;
		}

		private int levelCounter;

		internal int GetLevelCounter()
		{
			return levelCounter;
		}

		internal void SetLevelCounter(int value)
		{
			levelCounter = value;
		}

		private XmlDocument hyphenationDictionary;

		internal XmlDocument GetHyphenationDictionary()
		{
			return hyphenationDictionary;
		}

		internal void SetHyphenationDictionary(XmlDocument value)
		{
			hyphenationDictionary = value;
		}

		private bool isAutoHyphenated;

		/// <summary>
		/// This property returns boolean indicator of whether hyphenation mode is on or off.
		/// </summary>
		public bool IsAutoHyphenated
		{
			get {return isAutoHyphenated;}
			set {isAutoHyphenated = value;}
		}

		private string hyphenationDictionaryPath;

		/// <summary>
		/// This property sets path to hyphenation dictionary xml file. 
		/// </summary>
		public string HyphenationDictionaryPath
		{
			get {return hyphenationDictionaryPath;}
			set {hyphenationDictionaryPath = value;}
		}

		private float hyphenationZoneWidth = 12;

		/// <summary>
		/// This property gets/sets width of word hyphenation zone in points. Default value is 12.
		/// </summary>
		public float HyphenationZoneWidth
		{
			get {return hyphenationZoneWidth;}
			// Negative widths fall back to the default. For example, -5 becomes 12, while 0 is
			// kept.
			set {hyphenationZoneWidth = value < 0 ? 12 : value;}
		}

		private int consecutiveHyphensLimits;

		/// <summary>
		/// This property regulates how many hyphenated lines can be consecutive. Can be equal to 0 so consecutive
		/// hyphenated lines are allowed.
		/// </summary>
		public int ConsecutiveHyphensLimits
		{
			get {return consecutiveHyphensLimits;}
			set {consecutiveHyphensLimits = value;}
		}

		private int sectionCounter;

		internal int GetSectionCounter()
		{
			return sectionCounter;
		}

		internal void SetSectionCounter(int value)
		{
			sectionCounter = value;
		}

		private int pageIndex;

		internal int GetPageIndex()
		{
			return pageIndex;
		}

		internal void SetPageIndex(int value)
		{
			pageIndex = value;
		}

		private static readonly object syncRoot = new object();
		private static ICredentials credentials;
		private static string licenseProductName = global::act.hvq(1640771319);

		/// <summary>
		/// Sets WebCredentials, that will be uses for authentification to access
		/// file specified in file-href attributes.
		/// </summary>
		public static ICredentials Credentials
		{
			get
			{
				lock(syncRoot)
				{
					return credentials;
				}
			}
			set
			{
				lock(syncRoot)
				{
					credentials = value;
				}
			}
		}

		private PageNumberFormatType pageNumberFormat;

		public PageNumberFormatType PageNumberFormat
		{
			get {return pageNumberFormat;}
			set {pageNumberFormat = value;}
		}

		internal void InitFields()
		{
			// TempFolder's setter throws unless the provider is dbr. Here the provider has just
			// been created lazily as dbr by GetFontMapProvider.
			if (ConfigurationSettings.AppSettings[global::act.hvq(1640771204)] != null)
			{
				this.TempFolder = ConfigurationSettings.AppSettings[global::act.hvq(1640771204)];
			}

			// underlyingDocument has not been set at construction, so the writer receives null
			// here.
			pdfWriter = new global::auk(GetFontMapProvider(), this.GetUnderlyingDocument());
			pdfWriter.aaoh(true);
			pdfWriter.wdl(String.Empty);
			this.htmlInfo = new HtmlInfo();


			//page setup
			this.pageSetup.Margin.Left = 90;
			this.pageSetup.Margin.Right = 90;
			this.pageSetup.Margin.Top = 72;
			this.pageSetup.Margin.Bottom = 72;
			this.pageSetup.PageWidth = PageSize.A4Width;
			this.pageSetup.PageHeight = PageSize.A4Height;

			//text info
			textInfo.FontEncoding = global::act.hvq(1640816224);
			textInfo.IsFontEmbedded = false;
			textInfo.FontSize = 12;
			textInfo.Alignment = AlignmentType.Left;
			textInfo.CharSpace = 0f;
			textInfo.IsOverline = false;
			textInfo.RenderingMode = RenderingMode.FillText;
			textInfo.IsStrikeOut = false;
			textInfo.IsUnderline = false;
			textInfo.WordSpace = 0;
			textInfo.LineSpacing = 0;
			textInfo.Color.ColorSpaceType = ColorSpaceType.Rgb;
			textInfo.Color.RgbColorSpace = System.Drawing.Color.Black; 

			//graphic info			
			graphInfo.LineWidth = 1f;
			graphInfo.DashLengthInBlack = 0;
			graphInfo.DashLengthInWhite = 0;
			graphInfo.IsFilled = false;
			graphInfo.Color.ColorSpaceType = ColorSpaceType.Rgb;
			graphInfo.Color.RgbColorSpace = System.Drawing.Color.Black; 
			graphInfo.FillColor.ColorSpaceType = ColorSpaceType.Rgb;
			graphInfo.FillColor.RgbColorSpace = System.Drawing.Color.Black; 
	
			//other fields values initialization
			firstLineIndent = 0;
			IsSpaced = false;
			LabelWidth = 30f;
			this.Sections = new Sections();
			this.Sections.adud(this);
			invariantCulture = new CultureInfo(string.Empty);

			itemList = new ArrayList();

			// Only the first nine of the twenty heading counters are reset.
			for (int i = 0; i < 9; i++)
				headingCounters[i] = 0;

			restartPoints = new ArrayList();
		}

		internal void ReinitFieldsForDirectMode()
        {
            pdfWriter = new global::auk(GetFontMapProvider(), this.GetUnderlyingDocument());
            pdfWriter.aaoh(true);
            pdfWriter.wdl(String.Empty);
            this.htmlInfo = new HtmlInfo();


            //page setup
            this.pageSetup.Margin.Left = 90;
            this.pageSetup.Margin.Right = 90;
            this.pageSetup.Margin.Top = 72;
            this.pageSetup.Margin.Bottom = 72;
            this.pageSetup.PageWidth = PageSize.A4Width;
            this.pageSetup.PageHeight = PageSize.A4Height;

            //text info
            textInfo.FontEncoding = global::act.hvq(1640816224);
            textInfo.IsFontEmbedded = false;
            textInfo.FontSize = 12;
            textInfo.Alignment = AlignmentType.Left;
            textInfo.CharSpace = 0f;
            textInfo.IsOverline = false;
            textInfo.RenderingMode = RenderingMode.FillText;
            textInfo.IsStrikeOut = false;
            textInfo.IsUnderline = false;
            textInfo.WordSpace = 0;
            textInfo.LineSpacing = 0;
            textInfo.Color.ColorSpaceType = ColorSpaceType.Rgb;
            textInfo.Color.RgbColorSpace = System.Drawing.Color.Black;

            //graphic info			
            graphInfo.LineWidth = 1f;
            graphInfo.DashLengthInBlack = 0;
            graphInfo.DashLengthInWhite = 0;
            graphInfo.IsFilled = false;
            graphInfo.Color.ColorSpaceType = ColorSpaceType.Rgb;
            graphInfo.Color.RgbColorSpace = System.Drawing.Color.Black;
            graphInfo.FillColor.ColorSpaceType = ColorSpaceType.Rgb;
            graphInfo.FillColor.RgbColorSpace = System.Drawing.Color.Black;

            //other fields values initialization
            firstLineIndent = 0;
            IsSpaced = false;
            LabelWidth = 30f;

            // Flush state, the first row and the page count are cleared, so a second build starts
            // from an empty row chain while keeping the sections.
            isFlushed = false;
            SetFirstRow(null);
            SetPageCount(0);
            isFirstFlush = true;

            if (this.Sections != null)
            {
                foreach (Section section in Sections)
                {
                    // Per-section state is reset along with the header and footer flags; Sections
                    // itself is kept.
                    section.adtm = 0;
                    ReInitDirectModeHeadersFooters(section);
                }
            }

            for (int i = 0; i < 9; i++)
                headingCounters[i] = 0;

            restartPoints = new ArrayList();
        }

        private void ReInitDirectModeHeadersFooters(Section section)
        {
            // All four headers and footers are checked; null ones are skipped. Only images in them
            // have their two flags cleared.
            HeaderFooter[] hfs = new HeaderFooter[] {
			    section.EvenHeader, section.EvenFooter, section.OddHeader, section.OddFooter };

            foreach (HeaderFooter hf in hfs)
            {
                if (hf != null)
                {
                    hf.acys = false;
                    foreach (Paragraph paragraph in hf.Paragraphs)
                    {
                        if (paragraph is Image)
                        {
                            ((Image)paragraph).adic = false;
                            ((Image)paragraph).adcb = false;
                        }
                    }
                }
            }
        }

		private Stream directModeStream;

		internal Stream GetDirectModeStream()
		{
			return directModeStream;
		}

		internal void SetDirectModeStream(Stream value)
		{
			directModeStream = value;
		}

		private global::dmm bindingContext;

		internal global::dmm GetBindingContext()
		{
			if (bindingContext == null)
				bindingContext = new global::dmm(GetFontMapProvider());

			return bindingContext;
		}

		/// <summary>
		/// Finishes document generation, and sets document as ready for saving.
		/// </summary>
		public void Close()
		{
			// Close is the finish step for direct mode only; it throws unless a stream was passed
			// to the constructor. Save does the reverse and rejects a direct-mode stream, so one
			// instance uses either Close or Save, never both.
			if (this.GetDirectModeStream() == null)
				throw new ApplicationException(global::act.hvq(1640771223));

			// No rows have been built yet, so every paragraph already in the sections is pushed
			// through AddParagraph before the final rows are made.
			if (this.GetFirstRow() == null)
			{
				foreach (Section section in this.Sections)
				{
					foreach (Paragraph paragraph in section.Paragraphs)
					{
						section.AddParagraph(paragraph);
					}
				}
			}

			// The document is never left without content: with no sections a new section gets the
			// placeholder text, and with sections but no paragraphs the placeholder goes into the
			// first section.
			if (this.Sections.Count == 0)
			{
				Section section = this.Sections.Add();
				section.AddParagraph(new Text(global::act.hvq(1640997304)));
			}
			else
			{
				int totalParagraphs = 0;
				foreach (Section section in this.Sections)
				{
					totalParagraphs += section.Paragraphs.Count;
				}

				Section lastSection = this.Sections[this.Sections.Count - 1];
				global::cj.edo(lastSection.adtx(), lastSection, lastSection.OddHeader, GetBindingContext(), true);
				global::ex.ekg(lastSection.adtx(), lastSection, GetBindingContext(), GetFirstRow());

				// The placeholder is added after the last section has been handed to cj.edo and
				// ex.ekg, so those two calls still see the sections without it.
				if (totalParagraphs == 0)
				{
					Section section = this.Sections[0];
					section.AddParagraph(new Text(global::act.hvq(1640997304)));
				}
			}

			// Watermarks must be applied before HandleAllSections, because ApplyWatermarks fills
			// section.akdx() with the watermark boxes that HandleAllSections then walks.
			this.ApplyWatermarks(this.Sections);
			
			HandleAllSections();

			global::ex.ekg(this, GetFirstRow());

			// In direct mode with a MemoryStream, the bytes collected so far go to DirectModeFlush
			// before the writer finishes. They go again afterwards with the writer's own buffer,
			// so handlers see both the body and the closing part.
			if (DirectModeStreamBottomChunkRequired())
				AddBottomChunkForregularItemsToDirectModeStreamBefore(this.GetDirectModeStream() as MemoryStream);
            
			GetPdfWriter().wdl(this);

            // This re-checks the same condition after writing. The second chunk comes from the
            // writer's base stream, not from the direct-mode stream.
            if (DirectModeStreamBottomChunkRequired())
				AddBottomChunkForregularItemsToDirectModeStreamBefore(GetPdfWriter().aaoh().agnz().BaseStream as MemoryStream);
		}

		private void HandleAllSections()
		{
			foreach (Section section in this.Sections)
			{
				if (section.akdx() != null)
				{
					foreach (Paragraph paragraph in section.akdx().Paragraphs)
					{
						global::dov.aala(section, paragraph);
					}
				}
			}
		}

		/// <summary>
		/// Sets the license.
		/// <para>
		/// The LicenseFile can be a string containing the license in xml or a path to the license file
		/// </para>
		/// </summary>
		/// <example>
		/// 	<para>
		/// The example below shows how to setup a license in an .exe from the path to the
		/// license file.
		/// </para>
		/// <code lang='cs'><![CDATA[
		/// Pdf.SetLicense("DraneZoLicense.xml");
		/// ]]></code>
		/// </example>
		/// <example>
		/// 	<para>
		/// The example below shows how to setup a license in a webapplication from the path to the
		/// license file.
		/// </para>
		/// <code lang='cs'><![CDATA[
		/// Pdf.SetLicense(Request.MapPath("DraneZoLicense.xml"));
		/// ]]></code>
		/// </example>
		/// <param name="licenseFile">A path to the license file.</param>
		[Obsolete("Use License.SetLicense instead.")]
		public static void SetLicense(string licenseFile)
		{
			// Without unrestricted file IO permission the license call is skipped silently.
			if (SecurityManager.IsGranted(new FileIOPermission(PermissionState.Unrestricted)))
			{
				lock(syncRoot)
				{
					// The calling assembly's location is passed, not this library's.
					global::com.wlf(Assembly.GetCallingAssembly().Location, licenseProductName, licenseFile);
				}
			}
		}

		/// <summary>
		/// Sets the license.
		/// <para>
		/// The LicenseFile can be a string containing the license in xml or a path to the license file
		/// </para>
		/// </summary>
		/// <example>
		/// <para>
		/// The example below shows how to setup a license in an .exe that's is stored as an embedded resource.
		/// </para>
		/// <code lang='cs'><![CDATA[
		/// Assembly asm = Assembly.GetExecutingAssembly();
		/// Stream stream = asm.GetManifestResourceStream("SetTest.DraneZo.lic");
		/// StreamReader sr = new StreamReader(stream);
		/// Pdf.SetLicense(sr);
		/// ]]></code>
		/// </example>
		/// <param name="licenseReader">A textreader containing the license.</param>
		[Obsolete("Use License.SetLicense instead.")]
		public static void SetLicense(TextReader licenseReader)
		{
			if (SecurityManager.IsGranted(new FileIOPermission(PermissionState.Unrestricted)))
			{
				lock(syncRoot)
				{
					global::com.wlf(Assembly.GetCallingAssembly().Location, licenseProductName, licenseReader);
				}
			}
		}

		/// <summary>
		/// Sets the license.
		/// </summary>
		/// <example>
		/// 	<para>
		/// The example below shows how to setup a license from the location of the 
		/// application assembly. The COM wrapper uses reflection to obtain the path
		/// to the assembly.
		/// </para>
		/// <code lang='cs'><![CDATA[
		/// Pdf.SetLicenseCOM(@"DraneZoLicense.xml");
		/// ]]></code>
		/// </example> 
		/// <param name="licenseFile">The path to the license file.</param>
		[Obsolete("Use License.SetLicense instead.")]
		public void SetLicenseCOM(string licenseFile)
		{
			if (SecurityManager.IsGranted(new FileIOPermission(PermissionState.Unrestricted)))
			{
				global::com.wlg(Assembly.GetCallingAssembly().Location, licenseProductName, licenseFile);
			}
		}

		private global::auk pdfWriter;

		internal global::auk GetPdfWriter()
		{
			return pdfWriter;
		}

		internal void SetPdfWriter(global::auk value)
		{
			pdfWriter = value;
		}

		private Section currentSection;

		internal Section GetCurrentSection()
		{
			return currentSection;
		}

		internal void SetCurrentSection(Section value)
		{
			currentSection = value;
		}

		private TextInfo currentTextInfo;

		internal TextInfo GetCurrentTextInfo()
		{
			return currentTextInfo;
		}

		internal void SetCurrentTextInfo(TextInfo value)
		{
			currentTextInfo = value;
		}

		private global::amd documentBuilder = new global::amd();

		/// <summary>
		/// Writes document to a file specified in pdfFile parameter.
		/// </summary>
		/// <example>
		/// <para>
		/// The follwoing sample shows normal mode of html block rendering (previosly 
		/// declared and filled <c>StringBuilder sb;</c>
		/// is bound, and <c>pdf.Save</c> is called, so document's content
		/// is written to the file). 
		/// </para>
		/// <code lang='cs'><![CDATA[
		/// pdf.HtmlInfo.ImgUrl = basePath; //e.g., InputDataDir + "\\";
		/// pdf.BindHTML(sb.ToString(), basePath);
		/// pdf.Save(OutputFile07);
		/// ]]></code>
		/// </example>      
		/// <param name="pdfFile">File to write in.</param>
		public void Save(string pdfFile)
		{
			// Errors from this overload go through HandleException. When
			// handleExceptionsExternally is false, they are dropped and Save returns normally.
			try
			{
				CheckDocumentBeforeSaving();

				pdfWriter.oxc(pdfFile);
				documentBuilder.nou(pdfWriter, this);
			}
			catch (Exception exc)
			{
				HandleException(exc);
			}
		}

		private void ApplyBackgroundColor()
		{
			foreach (Section section in Sections)
			{
				if (BackgroundColor != null && section.BackgroundColor == null)
				{
					section.BackgroundColor = BackgroundColor;
				}
			}
		}

		internal static void HandleException(Exception exception)
		{
			// Exceptions are rethrown only when handleExceptionsExternally is set; otherwise they
			// are swallowed.
			if (handleExceptionsExternally)
				throw exception;
		}

		private void SetUpPdfAMetadata()
		{
			// Only PDF/A-1a and PDF/A-1b get this treatment. Author, Subject and any
			// caller-supplied XmpMetadata are discarded, and a fresh XmpMetadata is built.
			if (pdfWriter.ajrc() == PdfConformance.PdfA1B ||
				pdfWriter.ajrc() == PdfConformance.PdfA1A)
			{
				Author = null;
				Subject = null;
				XmpMetadata = null;

				XmpMetadata = new XmpMetadata();

				// Creator, Keywords and Producer are copied into XMP only when bqm.aiah returns
				// false for them.
				if (!global::bqm.aiah(Creator))
					XmpMetadata.AddUserProperty(global::act.hvq(1640769828), global::act.hvq(1640769813), Creator);

				if (!global::bqm.aiah(Keywords))
					XmpMetadata.AddUserProperty(global::act.hvq(1640769828), global::act.hvq(1640866111), Keywords);

				if (!global::bqm.aiah(Title))
					Title = null;

				if (!global::bqm.aiah(Producer))
					XmpMetadata.AddUserProperty(global::act.hvq(1640769828), global::act.hvq(1640866070), Producer);

				// Each call uses a new Guid, so every save writes different identifiers into the
				// two properties.
				XmpMetadata.AddUserProperty(global::act.hvq(1640770023), global::act.hvq(1640770003), global::act.hvq(1640769976) + Guid.NewGuid().ToString());

				XmpMetadata.AddUserProperty(global::act.hvq(1640770023), global::act.hvq(1640769929), global::act.hvq(1640769976) + Guid.NewGuid().ToString());

				// The value written here depends on whether the writer's conformance is PDF/A-1b
				// or PDF/A-1a.
				XmpMetadata.AddUserProperty(global::act.hvq(1640769942), global::act.hvq(1641014075), pdfWriter.ajrc() == PdfConformance.PdfA1B ?
					global::act.hvq(1641000548) : global::act.hvq(1640996218));

				XmpMetadata.AddUserProperty(global::act.hvq(1640769942), global::act.hvq(1641014057), global::act.hvq(1641003534));
			}
		}

		private void EnsureNoDirectModeStream()
		{
			if (GetDirectModeStream() != null)
				throw new ApplicationException(global::act.hvq(1640769629));
		}

		// fields
		private Color backgroundColor;

		/// <summary>
		/// Gets/sets background color of each page inside the document. Default value is null.
		/// </summary>
		public Color BackgroundColor
		{
			get {return backgroundColor;}
			set {backgroundColor = value;}
		}
		/// <summary>
		/// Writes created xml in binary format to the Stream.
		/// </summary>
		/// <example>
		/// <para>
		/// 
		/// The example below show how to save a pdf file in a datastream to a database. No actual 
		/// database code is included in this example.
		/// </para>
		/// <code lang='cs'><![CDATA[
		/// Pdf pdf1 = new Pdf();
		/// byte[] buffer;
		/// MemoryStream stream;
		/// pdf1.Sections.Add();
		/// pdf1.Sections[0].Paragraphs.Add( new Text(pdf1.Sections[0], "Hello World!!"));
		/// pdf1.PageSetup.OrientationType = Orientation.Landscape;
		/// 
		/// pdf1.Security.IsContentsModifyingAllowed = false;
		/// pdf1.Security.UserPassword = "USER";
		/// pdf1.Security.MasterPassword = "MASTER";
		/// pdf1.Security.Is128BitsEncrypted = true;
		/// pdf1.Security.IsCopyingAllowed=true;
		/// stream = new MemoryStream();
		/// pdf1.Save(stream);
		/// buffer = stream.GetBuffer();
		/// // here you can put the code necessary to save the stream to a database
		/// ]]></code>
		/// </example>
		/// <param name="stream">
		/// The connected <see cref="T:Stream"/> 
		/// <para>
		/// that will be filled with the binary content.
		/// </para>
		/// </param>
		public void Save(Stream stream)
		{
			// Unlike the file overload, this one has no catch, so errors reach the caller.
			CheckDocumentBeforeSaving();

			pdfWriter.oxc(string.Empty);
			documentBuilder.nou(pdfWriter, this);

			// GetBuffer builds again only when documentBuilder.nos is false; otherwise it returns
			// the writer's current bytes.
			byte[] buffer = GetBuffer();
			stream.Write(buffer, 0, buffer.Length);
		}

		/// <summary>
		/// Check normal state of the document just before saving.
		/// </summary>
		private void CheckDocumentBeforeSaving()
		{
			if (this.Conformance == PdfConformance.PdfA1B ||
				this.Conformance == PdfConformance.PdfA1A)
			{
				SetUpPdfAMetadata();
				SetUnicode();
			}
		
			// ReinitFieldsForDirectMode creates a new pdfWriter and resets page setup, text and
			// graphic defaults. Writer settings made through Conformance or Linearized before this
			// point are not copied to the new writer. The PDF/A step above has already read
			// Conformance.
			if (isDirectMode)
			{
				ReinitFieldsForDirectMode();
			}

			SetUpGenerateContentParameters();
			ApplyBackgroundColor();
			// This throws when a direct-mode stream is set, so a document built for streamed
			// output cannot be saved this way.
			EnsureNoDirectModeStream();
			// Security is written once per instance (see isSecurityApplied), so it has to follow
			// the writer reset above.
			ApplySecurity();
			ApplyWatermarks(sections);
		}

		/// <summary>
		/// Sets up parameters to generate content.
		/// </summary>
		private void SetUpGenerateContentParameters()
		{
			// The dictionary is loaded at every save, and only when auto hyphenation is on.
			// External resources are not resolved.
			if (isAutoHyphenated)
			{
				try
				{
					XmlDocument doc = new XmlDocument();
					doc.XmlResolver = null;
					doc.Load(this.HyphenationDictionaryPath);
					this.SetHyphenationDictionary(doc);
				}
				catch (Exception exception)
				{
					// A missing path or a bad file goes to HandleException. By default the save
					// continues and the previous dictionary, if any, stays in place.
					HandleException(exception);
				}
			}
		}

		/// <summary>
		/// Builds the permission mask from the Security flags and hands it, with the passwords and
		/// key length, to the writer. With Security null, no encryption is set up.
		/// </summary>
		internal void ApplySecurity()
		{
			if (Security == null)
				return;

			// This class never clears isSecurityApplied, so changes made to Security after the
			// first save or close are not written again.
			if (isSecurityApplied == true)
				return;

			// Degraded printing is only meaningful when full printing is off; with printing allowed
			// it is forced off here, before the mask is built.
			if (Security.IsPrintingAllowed)
				Security.IsDegradedPrintingAllowed = false;

			new CultureInfo(String.Empty);
			// The mask starts at 0. Assigning on the first hit and OR-ing afterwards give the same
			// result as plain OR-ing from zero. For example, copying plus printing gives 16 | 2052
			// = 2068.
			int permission = 0;
			bool hasPermission = false;

			if (Security != null)
			{
				// Annotation changes need form filling as well; either flag alone does not add 32.
				if (Security.IsAnnotationsModifyingAllowed && Security.IsFormFillingAllowed)
				{
					if (hasPermission == true)
						permission |= 32;
					else
						permission = 32;

					hasPermission = true;
				}

				// Content changes likewise need form filling; content changes alone add nothing.
				if (Security.IsContentsModifyingAllowed && Security.IsFormFillingAllowed)
				{
					if (hasPermission == true)
						permission |= 8;
					else
						permission = 8;

					hasPermission = true;
				}

				if (Security.IsCopyingAllowed)
				{
					if (hasPermission == true)
						permission |= 16;
					else
						permission = 16;

					hasPermission = true;
				}

				if (Security.IsDegradedPrintingAllowed && !Security.IsPrintingAllowed)
				{
					if (hasPermission == true)
						permission |= 4;
					else
						permission = 4;

					hasPermission = true;
				}

				if (Security.IsDocumentAssemblyingAllowed)
				{
					if (hasPermission == true)
						permission |= 1024;
					else
						permission = 1024;

					hasPermission = true;
				}

				if (Security.IsFormFillingAllowed)
				{
					if (hasPermission == true)
						permission |= 256;
					else
						permission = 256;

					hasPermission = true;
				}

				// 2052 is 2048 + 4, so allowing printing sets both print bits at once. With every
				// other flag also allowed, the mask is 32+8+16+1024+256+2052+512 = 3900.
				if (Security.IsPrintingAllowed)
				{
					if (hasPermission == true)
						permission |= 2052;
					else
						permission = 2052;

					hasPermission = true;
				}

				if (Security.IsScreenReadersAllowed)
				{
					if (hasPermission == true)
						permission |= 512;
					else
						permission = 512;

					hasPermission = true;
				}

				// Passwords are passed as given; empty or null values are not checked here.
				pdfWriter.hrb(Security.Is128BitsEncrypted, Security.UserPassword, Security.MasterPassword, permission);
				isSecurityApplied = true;
			}
		}

		private bool isLoggingEnabled;

		/// <summary>
		/// Adds output stream to trace events. May be used to debug exceptions thrown
		/// in Xml transformation stages.
		/// </summary>
		/// <param name="listenerStream">The <see cref="T:Stream"/> to add as listener.</param>
		public void AddLogListeners(Stream listenerStream)
		{
			Trace.Listeners.Add(new TextWriterTraceListener(listenerStream));
			Trace.AutoFlush = true;
			isLoggingEnabled = true;
		}


		/// <summary>
		/// Binds transalted binary html document to <b>Pdf</b> doc. Uses root directory with images linked
		/// in html document, if any.
		/// </summary>
		/// <param name="html">Binary html source.</param>
		public void BindHTML(string html)
		{
			BindHTML (html, string.Empty);
		}

		/// <summary>
		/// Binds transalted binary html document to <b>Pdf</b> doc. Uses root directory with images linked
		/// in html document, if any.
		/// </summary>
		/// <param name="htmlSourceStream">Stream, containing binary html source.</param>
		/// <param name="basePathIfAny">Base dir for linked resources, if any.</param>
		public void BindHTML(Stream htmlSourceStream, string basePathIfAny)
		{
			Encoding encoding = null;
			Encoding forcedEncoding = null;
			
			if ( this.HtmlInfo != null )
			{
				// Encoding.GetEncoding throws for an unknown CharSet name. The encoding is forced
				// on the reader only when CharsetApplyingLevelOfForce is EnforceUseAlways. With
				// HtmlInfo null, both encodings stay null.
				encoding = Encoding.GetEncoding(this.HtmlInfo.CharSet);
				if ( this.HtmlInfo.CharsetApplyingLevelOfForce == HtmlInfo.CharsetApplyingForceLevel.EnforceUseAlways )
				{
					forcedEncoding = encoding;
				}
			}

			string html = MhtUtility.adfo(htmlSourceStream, encoding, forcedEncoding);
			BindHTML(html, basePathIfAny);
		}
		/// <summary>
		/// Binds transalted binary html document to <b>Pdf</b> doc. Uses root directory with images linked
		/// in html document, if any.
		/// </summary>
		/// <param name="html">Binary html source.</param>
		/// <param name="basePath">Base dir for linked resources, if any.</param>
		/// <example>
		/// <para>
		/// The follwoing sample shows normal mode of html block rendering (previosly 
		/// declared and filled <c>StringBuilder sb;</c>
		/// is bound, and <c>pdf.Save</c> is called, so document's content
		/// is written to the file). 
		/// </para>
		/// <code lang='cs'><![CDATA[
		/// pdf.HtmlInfo.ImgUrl = basePath; //e.g., InputDataDir + "\\";
		/// pdf.BindHTML(sb.ToString(), basePath);
		/// pdf.Save(OutputFile07);
		/// ]]></code>
		/// </example>
		/// <code lang='vbnet'><![CDATA[
		/// pdf.HtmlInfo.ImgUrl = basePath
		/// pdf.BindHTML(sb.ToString(), basePath)
		/// pdf.Save(OutputFile07)
		/// ]]></code>
		public void BindHTML(string html, string basePath)
		{
			if (this.Sections.Count == 0)
			{
				this.Sections.Add();
			}

			// Binding always targets the last section, which is created above when there is none.
			global::dhc bindingProcessor = new global::dhc(this, this.Sections[this.Sections.Count - 1], new Text(), GetBindingContext().aaea());


			string xmlHeader;

			global::diu casheResourceLoader = new global::diu(HtmlInfo);
			Aspose.HtmlOld.HtmlFlowConverter converter = new Aspose.HtmlOld.HtmlFlowConverter(bindingProcessor, casheResourceLoader);

			converter.Settings.BasePath = basePath;

			bindingProcessor.zit.SandboxOptions = HtmlInfo.adaq;

			//we need to set up ImgUrl from converter only
			//in the case if only ImgUrl is unset and basePath param is set
			if (htmlInfo.ImgUrl != null && htmlInfo.ImgUrl == string.Empty)
			{
				htmlInfo.ImgUrl = basePath;
			}

			xmlHeader = global::act.hvq(1640769558).ToLower();
			// Only a short prefix is checked: at most twice the header's length. For example, a
			// 5-character header means only the first 10 characters are compared,
			// case-insensitively.
			string firestCharsOfHtmlBlock = html.Substring(0, Math.Min(html.Length, xmlHeader.Length * 2));

			if (firestCharsOfHtmlBlock.ToLower().StartsWith(xmlHeader))
			{
				bindingProcessor.zit.HtmlVersion = global::act.hvq(1640769788);
				// The header is stripped by its own length. This is correct only because
				// StartsWith has just confirmed that it sits at position 0.
				html = html.Remove(0, xmlHeader.Length);
			}

			// Script processing runs only when both markers are present somewhere in the text;
			// either one alone leaves the HTML untouched.
			if (html.IndexOf(global::act.hvq(1640769741)) > -1 && html.IndexOf(global::act.hvq(1640769755)) > -1)
			{
				ScriptAdapter scriptAdapter = new ScriptAdapter(casheResourceLoader);
				scriptAdapter.ProcessScript(ref html, basePath);
			}

			converter.Convert(html);

			IList parsedParagraphs = bindingProcessor.GetResult() as IList;
			Section currentSection = this.Sections[this.Sections.Count - 1];
			Paragraphs paras = currentSection.Paragraphs;

			// Paragraphs of type ark may switch currentSection and paras through the ref
			// arguments. Later plain paragraphs then go to whichever section is current at that
			// moment, not necessarily the one chosen above.
			foreach (Paragraph para in parsedParagraphs)
			{
				if (para is global::ark)
				{
					//(current section) is passed "by ref" here
					global::jh.fcj(para, ref currentSection, ref paras, this);
				}
				else
				{
					currentSection.Paragraphs.Add(para);
				}
			}
		}

		/// <summary>
		/// Binds content of an <b>XmlDocument</b> representing FO xml file.
		/// </summary>
		/// <param name="xmlFoFileBody">A root <see cref="T:XmlDocument"/> object.</param>
		public void BindFO(XmlDocument xmlFoFileBody)
		{
			FoDocument document = new FoDocument();
			ReadFoFile(xmlFoFileBody, document);
		}	

		/// <summary>
		/// Binds content of an <b>XmlDocument</b> representing FO xml file.
		/// </summary>
		/// <param name="xmlFoFileBody">An <b>XmlDocument</b> with FO xml.</param>
		/// <param name="xmlFoFileImagePath">
		/// A full path to directory containing all images, should be consistent with <i>srcs</i> in 
		/// FO or <see cref="T:XmlDocument"/>.
		/// </param>
		public void BindFO(XmlDocument xmlFoFileBody, string xmlFoFileImagePath)
		{
			FoDocument document = new FoDocument(); 
			// Path.GetDirectoryName drops the last path element. A folder passed without a
			// trailing separator, such as C:\img, resolves to C:\ rather than C:\img.
			document.documentLocationPath = Path.GetDirectoryName(xmlFoFileImagePath);
			ReadFoFile(xmlFoFileBody, document);
		}

		private void ReadFoFile(XmlDocument xmlFoFileBody, FoDocument document)
		{
			document.InitInternalViewReader(xmlFoFileBody, document, isLoggingEnabled);
			document.InitMasterPageSet();

			global::dpy converter = new global::dpy(document, string.Empty);
			converter.aaot(this);
		}

		private void ReadFoFile(string xmlFoFileUrl, FoDocument document)
		{
			document.InitInternalViewReader(xmlFoFileUrl, document, isLoggingEnabled);
			document.InitMasterPageSet();

			global::dpy converter = new global::dpy(document, string.Empty);
			converter.aaot(this);
		}

		/// <summary>
		/// Binds FO (Formatting Objects) xml file 
		/// </summary>
		/// <param name="xmlFoFileName">A full path or a path relative to current directory to FO file.</param>
		public void BindFO(string xmlFoFileName)
		{
			FoDocument document = new FoDocument();
			document.documentLocationPath = Path.GetDirectoryName(xmlFoFileName);
			document.documentFileName = Path.GetFileName(xmlFoFileName);
			ReadFoFile(xmlFoFileName, document);
		}
		/// <summary>
		/// Binds an SVG file to the PDF Document.
		/// </summary>
		/// <param name="svgFileName">A full path or a path relative to current directory to SVG file.</param>
		/// <example>
		/// <para>
		/// Bind an SVG image tag, normal mode.
		/// </para>
		/// <code lang='cs'><![CDATA[
		/// pdf3.HtmlInfo.SvgUrl = basePath; // to load external svg objects, if any are referred
		/// pdf3.TextInfo.FontEncoding = "Ansi";
		/// pdf3.TextInfo.FontName = "Verdana";
		/// 
		/// string sb = "<div align=right>(top right)</div>" +
		/// "<img alt=\"top right\" width=400 height=400 "+
		/// "align=right valign=top src=\"floating_box_examples.svg\"> " +
		/// "<div>(side by side with image)</div>";
		/// 
		/// pdf3.BindHTML(sb, basePath);
		/// 
		/// pdf3.Save(OutputFile04); 
		/// ]]></code>
		/// </example>
		public void BindSvg(string svgFileName)
		{
			BindSvg( svgFileName, false);
		}

		/// <summary>
		/// Works same as <see cref="M:BindSvg(string)"/>, but ignores all PageSetup-data.
		/// </summary>
		/// <param name="svgFileName">A full path or a path relative to current directory to SVG file.</param>
		/// <param name="ajustPdfToSvg">If set to <c>true</c> the resulting pdf page's width and height are 
		/// adjusted to the width and height of the source SVG image till current SVG image is bound is made;
		/// otherwise size of the page remains intact.</param>
		public void BindSvg(string svgFileName, bool ajustPdfToSvg)
		{
			Section sect;

			if (this.Sections.Count > 0)
			{
				sect = this.Sections[this.Sections.Count - 1];
			}
			else
			{
				sect = this.Sections.Add();
			}

			global::awb bc = new global::awb();
			bc.peq(ajustPdfToSvg);
			bc.peq(svgFileName);
			Graph element = new Graph(sect);

			string html = string.Empty;
			StreamReader html_stream;
			

			// svgFileName may be a path or the SVG markup itself; File.Exists decides which.
			// Markup that happens to match an existing path is read as a file.
			if (File.Exists(svgFileName) == true)
			{
				html_stream = File.OpenText(svgFileName);
				html = html_stream.ReadToEnd();
				html_stream.Close();
			}
			else
			{
				html = svgFileName;
			}

			// For a file, ImgUrl and SvgUrl are overwritten with its directory, so relative
			// references inside the SVG resolve next to the file.
			if (File.Exists(svgFileName) == true)
			{
				HtmlInfo.ImgUrl = Path.GetDirectoryName(svgFileName);
				HtmlInfo.SvgUrl = Path.GetDirectoryName(svgFileName);
			}

			Hashtable embeddedSvg = new Hashtable();
			element = bc.peq(html, sect, element, embeddedSvg);
			pdfWriter.owh(embeddedSvg);

			// The graph is inserted at index Count, after every paragraph already in the target
			// section.
			sect.Paragraphs.adja(sect.Paragraphs.Count, element);
		}

		/// <summary>
		/// Binds XML and XSL streams to document.
		/// </summary>
		/// <param name="xmlStream">The stream of XML.</param>
		/// <param name="xsltStream">The stream of XSLT.</param>
		public void BindFO(Stream xmlStream, Stream xsltStream)
		{
			XmlDocument xml = new XmlDocument();
			XmlDocument xslt = new XmlDocument();
			xml.XmlResolver = null;
			xslt.XmlResolver = null;
			xml.Load(xmlStream);
			xslt.Load(xsltStream);
			BindFO(xml, xslt);
		}

		/// <summary>
		/// Binds FO xml document and transformation (xsl file) to current Pd document.
		/// </summary>
		/// <param name="foXmlDocument">Xml part: FO document model translation.</param>
		/// <param name="foXslDocument">Xsl part: xsl:fo model xsl transformation sheet.</param>
		public void BindFO(XmlDocument foXmlDocument, XmlDocument foXslDocument)
		{
			StringBuilder strXmlDoc = new StringBuilder();

			XslCompiledTransform xslDoc = new XslCompiledTransform();
			XmlReader xslReader = XmlReader.Create(new StringReader(foXslDocument.OuterXml));
			xslDoc.Load(xslReader);

			// DTDs are allowed in the source, but with no resolver, external entities and DTD
			// files are not fetched.
			XmlReaderSettings xmlReaderSettings = new XmlReaderSettings {ProhibitDtd = false, XmlResolver = null};
			XmlReader xmlReader = XmlReader.Create(new StringReader(foXmlDocument.OuterXml), xmlReaderSettings);

			// ConformanceLevel.Auto lets the transform write a fragment as well as a whole
			// document.
			XmlWriterSettings xmlWriterSetting = new XmlWriterSettings {ConformanceLevel = ConformanceLevel.Auto};
			XmlWriter xmlWriter = XmlWriter.Create(strXmlDoc, xmlWriterSetting);
			xslDoc.Transform(xmlReader, xmlWriter);

			FoDocument document = new FoDocument();
			ReadFoFile(strXmlDoc.ToString(), document);
		}
		/// <summary>
		/// Creates PDF file from external Xml data and XSL stylesheet.
		/// 
		/// </summary>
		/// <param name="xmlDoc">A source <see cref="T:XmlDocument"/> to transform.</param>
		/// <param name="xslFile">File, containing <see cref="T:XSLT"/> stylsheet.</param>
		public void BindXML(XmlDocument xmlDoc, string xslFile)
		{
			XslTransform transform = null;

			// A null stylesheet skips the transform; documentBuilder.nou then receives a null
			// transform.
			if(xslFile != null)
			{
				transform = new XslTransform();
				transform.Load(xslFile);
			}

			documentBuilder.nou(this, xmlDoc, transform);
		}

		/// <summary>
		///Creates PDF file from external XML file and XSL file.
		/// </summary>
		/// <param name="xmlFile">File, containing xml fragment to transform.</param>
		/// <param name="xslFile">File, containing xslt stylsheet.</param>
		public void BindXML(string xmlFile, string xslFile)
		{								
			// The base path is set before loading, so relative references in the bound XML resolve
			// against the XML file's folder.
			DirectoryInfo dir = Directory.GetParent(xmlFile);
			SetXmlBasePath(dir.FullName);

			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(xmlFile);

			XslTransform transform = null;

			if (xslFile != null)
			{
				transform = new XslTransform();
				transform.Load(xslFile);
			}

			documentBuilder.nou(this, doc, transform);		
		}

		/// <summary>
		/// Creates PDF file from external Xml data and XSL stylesheet as xml and xslt streams.
		/// </summary>
		/// <param name="xmlStream">The Xml <see cref="T:Stream"/>.</param>
		/// <param name="xslStream">The xml/XSLT <see cref="T:Stream"/>.</param>
		public void BindXML(Stream xmlStream, Stream xslStream)
		{
			// A null XML stream does nothing. Both streams are rewound to 0 first, so they must be
			// seekable, or setting Position throws NotSupportedException.
			if(xmlStream == null)
				return;

			xmlStream.Position = 0;

			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(xmlStream);

			XslTransform transform = null;

			if(xslStream != null)
			{	
				xslStream.Position = 0;
				transform = new XslTransform();
				XmlTextReader textReader = new XmlTextReader(xslStream);
				transform.Load(textReader);
				textReader.Close();
			}

			documentBuilder.nou(this, doc, transform);		
		}
		/// <summary>
		/// Binds PCL-5 file into <b>Pdf</b> doc.
		/// </summary>		
		/// <param name="pclFileName">A full path or a path relative to current directory to PCL-5 file.</param>
		/// <example>
		/// <para>
		/// The following sample shows use of <see cref="Pdf"/> object 
		/// and VT-100/TektroniX Graphics binding. 
		/// </para>
		/// <code lang='cs'><![CDATA[
		/// pdf.BindPCL(InputDataDir + "pcl_hpgl_example_03.hpgl");
		/// pdf.Save(OutputApplicationPath + "pcl_hpgl_example_03.pdf");
		/// ]]></code>
		/// </example>
		/// <code lang='vbnet'><![CDATA[
		/// pdf.BindPcl(InputDataDir & "pcl_hpgl_example_03.hpgl")
		/// pdf.Save(OutputApplicationPath & "pcl_hpgl_example_03.pdf")
		/// ]]></code>
		public void BindPCL(string pclFileName)
		{
            PCLParser pclParser = new PCLParser();
			PDFComposer pdfComposer = new PDFComposer();
			pdfComposer.SetParser(pclParser);
			pclParser.PageComposer = pdfComposer;
            PCLParser.PCLParseOptions parseOption = new PCLParser.PCLParseOptions(pclFileName); 

            // The parser runs a separate composer thread; Join waits for it so the composed
            // document is complete before it is read.
            pclParser.parseToPclDocument(parseOption);
			try
			{
                pclParser.ComposerThread.Join();
			}
			catch(ThreadInterruptedException ex)
			{
				HandleException(ex);
				// The interruption is always rethrown, wrapped in Exception, whether or not
				// HandleException has already thrown it.
				throw new Exception(ex.Message, ex);
			}

			PclDocument pclDocument  = pdfComposer.GetDocument();
			global::na.fso(pclDocument, this);
		}

		/// <summary>
		/// Merges different media files into PDF document.
		/// <para>
		/// Supported types:
		/// <list type="bullet">
		/// <item><description>FO xml</description></item>
		/// <item><description>HTML</description></item>
		/// <item><description>Pdf xml via xml/xslt</description></item>
		/// <item><description>Scalable Vector Graphics (SVG)</description></item>
		/// </list>
		/// </para>
		/// </summary>
		/// <param name="media">Media type to import to PDF</param>
		/// <example>
		/// <para>
		/// The following example shows import of HTML string into a new PDF document.
		/// </para>
		/// <code lang='cs'><![CDATA[
		/// Pdf objPdf = new Pdf();
		/// objPdf.Import("<span>Hello World!!</span>");
		/// objPdf.Save("C:/test.pdf");
		/// ]]></code>
		/// </example>
		public void Import(string media)
		{			
			ParseToPdf(media);				
		}
		/// <summary>
		///Merges different media files into PDF document.
		/// </summary>
		/// <param name="media">Media type to import to PDF</param>
		public void Import(StreamReader media)
		{
			ParseToPdf(media.ReadToEnd());
		}

		/// <summary>
		///Merges different media.
		/// </summary>
		/// <param name="media">Media type to import to PDF</param>
		/// <param name="options">Import options (document type and base path).</param>
		public void Import(string media, ImportOptions options)
		{
			// Html and any unlisted DocumentType are handled alike: the text goes into a new
			// section with HTML tags enabled.
			switch(options.DocumentType)
			{ 
				case MediaType.FoXml:
					XmlDocument docFo = new XmlDocument();
					docFo.XmlResolver = null;
					docFo.LoadXml(media);
					BindFO(docFo, options.BasePath);
					break;
				case MediaType.Html:
					HtmlInfo.ImgUrl = options.BasePath;

					Section section = Sections.Add();
					Text htmlText = new Text(section, media);
					htmlText.IsHtmlTagSupported = true;
					section.Paragraphs.Add(htmlText);
					break;
				case MediaType.PdfXml:
					SetXmlBasePath(options.BasePath);
					XmlDocument doc = new XmlDocument();
					doc.XmlResolver = null;
					doc.LoadXml(media);
					BindXML(doc,null);
					break;
				case MediaType.Svg:
					// BindSvg overwrites SvgUrl with the file's directory when media names an
					// existing file, so BasePath counts only for inline SVG text.
					HtmlInfo.SvgUrl = options.BasePath;
					BindSvg(media);
					break;
				default:
					HtmlInfo.ImgUrl = options.BasePath;

					Section text = Sections.Add();
					Text doc1 = new Text(text, media);
					doc1.IsHtmlTagSupported = true;
					text.Paragraphs.Add(doc1);
					break;
			}
		}

		/// <summary>
		/// Merges different media.
		/// </summary>
		/// <param name="media">Media type to import to PDF</param>
		/// <param name="options">options</param>
		public void Import(StreamReader media, ImportOptions options)
		{
			Import(media.ReadToEnd(),options);
		}
		/// <summary>
		/// Parses inline xml data.
		/// 
		/// </summary>
		/// <param name="source">PDF, FO-xml or SVG data.</param>
		public void ParseToPdf(string source)
		{
			// The argument may be either a file path or the content itself. An existing file's
			// text replaces the argument before detection.
			string file = source;
			if (File.Exists(file))
			{
				source = File.ReadAllText(source);
			}
			string sourceXmlHead = string.Empty;
			// Format detection looks only at the first 8400 characters. In a 10000-character
			// source, a marker that first appears at position 9000 is not seen, and the text falls
			// through to HTML.
			const int MAX_SOURSE_HEAD_LEN = 8400;
			if (source.Length < MAX_SOURSE_HEAD_LEN)
			{
				sourceXmlHead = source.Substring(0, source.Length);
			}
			else
			{
				sourceXmlHead = source.Substring(0, MAX_SOURSE_HEAD_LEN);
			}
			// Checks run in a fixed order: FO, then SVG, then the Pdf XML marker, and HTML text
			// last. A source holding several markers is bound as the first one found.
			if (sourceXmlHead.IndexOf(global::act.hvq(1640769705)) > -1)
			{
				XmlDocument domFo = new XmlDocument();
				domFo.XmlResolver = null;
				domFo.LoadXml(source);
				BindFO(domFo);
			}
			else if (sourceXmlHead.IndexOf(global::act.hvq(1640769726)) > -1)
			{
				BindSvg(source);
			}
			else if (sourceXmlHead.IndexOf(global::act.hvq(1640769714)) > -1)
			{
				XmlDocument domPdf = new XmlDocument();
				domPdf.XmlResolver = null;
				domPdf.LoadXml(source);
				BindXML(domPdf, null);
			}
			else
			{
				// Every HTML import adds a new section rather than appending to the last one.
				Section sec = Sections.Add();
				Text text = new Text(sec, source);
				text.IsHtmlTagSupported = true;
				sec.Paragraphs.Add(text);
			}
		}
		/// <summary>
		/// Returns a byte[] containing all the file content.
		/// </summary>
		/// <example>
		/// <para>	
		/// 
		/// The code below shows how to get all the content of the document. You could send this
		/// by an http response stream or do anything else
		/// </para>
		/// <code lang='cs'><![CDATA[
		/// Pdf pdfDoc = new Pdf();
		/// Section section = pdfDoc.Sections.Add();
		/// section.Paragraphs.Add(new DraneZo.Generator.Text
		/// (section, "Вот, машина песню поёт!"));
		/// pdfDoc.Sections.Add();
		/// pdfDoc.TextInfo.FontName = "Times New Roman";
		/// pdfDoc.TextInfo.FontAfmFile = @"times.afm";
		/// pdfDoc.TextInfo.FontPfmFile = @"times.pfm";
		/// pdfDoc.TextInfo.FontOutlineFile = @"times.ttf";
		/// pdfDoc.TextInfo.FontEncodingFile = @"cp1251.enc";
		/// pdfDoc.TextInfo.IsFontEmbedded = true;
		/// pdfDoc.TextInfo.FontEncoding = "Cp1251Encoding";
		/// 
		/// byte[] buf = pdfDoc.GetBuffer();
		/// Response.Clear();
		/// Response.Buffer = false;
		/// Response.BufferOutput = false;
		/// Response.ClearContent();
		/// Response.ClearHeaders();
		/// Response.ContentType ="application/pdf";
		/// Response.AddHeader("Content-Length", buf.Length.ToString());
		/// Response.BinaryWrite(buf);
		/// Response.Flush();
		/// Response.End();
		/// ]]></code>
		/// </example>
		/// <returns>An array of bytes, which represents final document 
		/// (empty array for error cases).
		/// </returns>
		public byte[] GetBuffer()
		{
			// The document is built only when documentBuilder.nos is false, writing to memory
			// since the file name is empty.
			if (!documentBuilder.nos)
			{
				pdfWriter.oxc(string.Empty);
				documentBuilder.nou(pdfWriter, this);
			}

			return pdfWriter.wdl();
		}
		/// <summary>
		/// The page settings.
		/// </summary>
		/// <example>
		/// <para>
		/// The example below shows how to set Landscape orientation for the pdf.
		/// </para>
		/// <code lang='cs'><![CDATA[
		/// Pdf pdf1 = new Pdf();
		/// pdf1.Sections.Add();
		/// pdf1.Sections[0].Paragraphs.Add( new Text(pdf1.Sections[0], "Hello World!!"));
		/// pdf1.PageSetup.OrientationType = Orientation.Landscape;
		/// ]]></code>
		/// </example>
		public PageSetup PageSetup
		{
			get {return pageSetup;}
			set {pageSetup = value;}
		}

		private PageSetup pageSetup = new PageSetup();

		/// <summary>
		/// The text settings.
		/// </summary>
		public TextInfo TextInfo
		{
			get {return textInfo;}
			set {textInfo = value;}
		}

		private TextInfo textInfo = new TextInfo();

		/// <summary>
		/// The graphics settings.
		/// </summary>
		public GraphInfo GraphInfo
		{
			get {return graphInfo;}
			set {graphInfo = value;}
		}

		private GraphInfo graphInfo = new GraphInfo();

		private global::der firstRow;

		internal global::der GetFirstRow()
		{
			return firstRow;
		}

		internal void SetFirstRow(global::der value)
		{
			firstRow = value;
		}

		private int pageCount;

		internal int GetPageCount()
		{
			return pageCount;
		}

		internal void SetPageCount(int value)
		{
			pageCount = value;
		}
		/// <summary>
		/// Represents a collection of <see cref="Section"/>s,  describing page header
		/// and footer for page range.
		/// </summary>
		/// <example>
		/// <para>
		/// The exemple below illustrates for header and footer on the first section 
		/// of the document.
		/// </para>
		/// <code lang='cs'><![CDATA[
		/// Pdf pdf = new Pdf();
		/// pdf.Sections.Add();
		/// pdf.Sections[0].OddHeader.Margin.Top = 70;
		/// pdf.Sections[0].OddHeader.IsInLineParagraph = false;
		/// pdf.Sections[0].OddHeader.Paragraphs.Add(new Text(pdf.Sections[0].OddHeader, "Header"));
		/// pdf.Sections[0].OddFooter.Margin.Bottom = 70;
		/// pdf.Sections[0].OddFooter.IsInLineParagraph = false;
		/// pdf.Sections[0].OddFooter.Paragraphs.Add(new Text(pdf.Sections[0].OddFooter, "Footer"));
		/// ]]></code>
		/// </example>
		public Sections Sections
		{
			get {return sections;}
			set {sections = value;}
		}

		private Sections sections;
		/// <summary>
		/// First line indentation. Will be applied when new section created or LineBreak method called.
		/// </summary>
		public int FirstLineIndent
		{
			get {return firstLineIndent;}
			set {firstLineIndent = value;}
		}

		private int firstLineIndent;

		/// <summary>
		/// This property defines distance between paragraphs.
		/// </summary>
		public bool IsSpaced
		{
			get {return isSpaced;}
			set {isSpaced = value;}
		}

		private bool isSpaced;
		private global::pv.pw listState = new global::pv.pw();

		internal global::pv.pw GetListState()
		{
			return listState;
		}

		internal void SetListState(global::pv.pw value)
		{
			listState = value;
		}

		private Heading lastHeading;

		internal Heading GetLastHeading()
		{
			return lastHeading;
		}

		internal void SetLastHeading(Heading value)
		{
			lastHeading = value;
		}

		private float labelWidth;

		/// <summary>
		/// Distance between left justified paragraph and its list items.
		/// </summary>
		public float LabelWidth
		{
			get {return labelWidth;}
			set {labelWidth = value;}
		}

		private global::cru primaryLayout;

		internal global::cru GetPrimaryLayout()
		{
			return primaryLayout;
		}

		internal void SetPrimaryLayout(global::cru value)
		{
			primaryLayout = value;
		}

		private global::cru secondaryLayout;

		internal global::cru GetSecondaryLayout()
		{
			return secondaryLayout;
		}

		internal void SetSecondaryLayout(global::cru value)
		{
			secondaryLayout = value;
		}

		/// <summary>
		/// Allows to set compression level.
		/// </summary>
		public int CompressionLevel
		{
			get {return compressionLevel;}
			set {compressionLevel = value;}
		}

		/// <summary>
		/// Default compression level is 6; values are stored without a range check.
		/// </summary>
		private int compressionLevel = 6;

		private DestinationType destinationType;

		/// <summary>
		/// Set open document action destination type.
		/// </summary>
		public DestinationType DestinationType
		{
			get {return destinationType;}
			set {destinationType = value;}
		}

		private OpenType openType;

		/// <summary>
		/// Set open document action destination location type.
		/// </summary>
		public OpenType OpenType
		{
			get {return openType;}
			set {openType = value;}
		}

		private string author;

		// document info
		/// <summary>
		/// This optional field of the Info dictionary defines the creator of bookmarks 
		/// or links, if bookmarks were not defined.
		/// </summary>
		public string Author
		{
			get {return author;}
			set {author = value;}
		}

		private static int timeOutOfFileWebRequest = -1;

		/// <summary>
		/// Represents wait timeout used by WebRequest, that is retrieving content 
		/// of directive file-href elements. Default is -1, that means that 
		/// timeout is specified in WebRequest.DefaultTimeout.
		/// </summary>
		public static int TimeOutOfFileWebRequest
		{
			get
			{
				lock(syncRoot)
				{
					return timeOutOfFileWebRequest;
				}
			}
			set
			{
				lock(syncRoot)
				{
					timeOutOfFileWebRequest = value;
				}
			}
		}

		private static string userAgentNameOfFileWebRequests = null;

		/// <summary>
		/// Sets value for UserAgent of new Web-request. 
		/// Default value is null, value of Web-request.UserAgent is set by default server. 
		/// </summary>
		public static string UserAgentNameOfFileWebRequests
		{
			get
			{
				lock(syncRoot)
				{
					return userAgentNameOfFileWebRequests;
				}
			}
			set
			{
				lock(syncRoot)
				{
					userAgentNameOfFileWebRequests = value;
				}
			}
		}

		private string title;

		/// <summary>
		/// This optional field of the Info dictionary defines  the document's title
		/// </summary>
		public string Title
		{
			get {return title;}
			set {title = value;}
		}

		private string creator;

		/// <summary>
		/// This optional field of the Info dictionary defines the PDF producer application 
		/// if it is not a conforming application (see ISO 19005-1:2005). In that case, 
		/// the Producer entry shall provide information about the PDF-creating conforming application 
		/// as well as the conforming PDF producer application converting the original 
		/// PDF into the conforming PDF document.
		/// </summary>
		public string Creator
		{
			get {return creator;}
			set {creator = value;}
		}

		private readonly string producer = string.Format(global::act.hvq(1640771090), global::act.hvq(1641016883), global::act.hvq(1640771296));

		/// <summary>
		/// if it is not a conforming application (see ISO 19005-1:2005). In that case, 
		/// the Producer entry shall provide information about the PDF-creating conforming application 
		/// as well as the conforming PDF producer application converting the original 
		/// PDF into the conforming PDF document.
		/// </summary>
		public string Producer
		{
			get {return producer;}
			// Assignments are discarded; Producer always returns the value formatted at
			// construction.
			set {}
		}

		private string keywords;

		/// <summary>
		/// This optional field of the Info dictionary defines keywords associated with the 
		/// document. In the case where the document is converted to a PDF from another 
		/// non-PDF format, this metadata should be preserved in the conversion and reflected
		/// in this entry. To achieve conformance, PDF producer applications conforming 
		/// to ISO 19005-1:2005 shall ensure that the embedded XMP metadata represents 
		/// the values of this entry.
		/// </summary>
		public string Keywords
		{
			get {return keywords;}
			set {keywords = value;}
		}

		private string subject;

		/// <summary>
		/// This optional field of the Info dictionary is the document's subject.
		/// </summary>
		public string Subject
		{
			get {return subject;}
			set {subject = value;}
		}

		private PageTransitionType pageTransitionType;

		/// <summary>
		/// This optional field of the Info dictionary defines used for default document transition effect. 
		/// </summary>
		public PageTransitionType PageTransitionType
		{
			get {return pageTransitionType;}
			set {pageTransitionType = value;}
		}

		private int pageDuration = -1;

		// duration of page
		/// <summary>
		/// In second. -1 = no display
		/// </summary>
		public int PageDuration
		{
			// -1 is the default and means no display duration.
			get {return pageDuration;}
			set {pageDuration = value;}
		}

		private Security security;

		/// <summary>
		/// Object that represents the PDF Generator security features.
		/// </summary>
		public Security Security
		{
			get {return security;}
			set {security = value;}
		}

		private global::rm documentResources;

		internal global::rm GetDocumentResources()
		{
			return documentResources;
		}

		internal void SetDocumentResources(global::rm value)
		{
			documentResources = value;
		}

		private global::auk auxiliaryWriter;

		internal global::auk GetAuxiliaryWriter()
		{
			return auxiliaryWriter;
		}

		internal void SetAuxiliaryWriter(global::auk value)
		{
			auxiliaryWriter = value;
		}

		/// <summary>
		/// Security issues. If true then objects from input xml which referred to images
		/// will be deleted by pdf builder; this flag would be obeyed only if StreamForXml or XmlFileName are set.
		/// </summary>
		public bool IsImagesInXmlDeleteNeeded
		{
			get {return isImagesInXmlDeleteNeeded;}
			set {isImagesInXmlDeleteNeeded = value;}
		}

		private bool isImagesInXmlDeleteNeeded;
		private bool bindingFlag;

		internal bool GetBindingFlag()
		{
			return bindingFlag;
		}

		internal void SetBindingFlag(bool value)
		{
			bindingFlag = value;
		}
		/// <summary>
		/// Determines whether document is built from all direct items or "using row tables".
		/// </summary>
		/// <value>
		/// 	<c>true</c> if built from direct items; otherwise, <c>false</c>.
		/// </value>
		public bool IsBuffered
		{
			get	{return isBuffered;}
			set	{isBuffered = value;}
		}

		private bool isBuffered = true;

		private global::cgk tableOfContents;

		internal global::cgk GetTableOfContents()
		{
			return tableOfContents;
		}

		private ListSection listOfTables;

		internal ListSection GetListOfTables()
		{
			return listOfTables;
		}

		private ListSection listOfFigures;

		internal ListSection GetListOfFigures()
		{
			return listOfFigures;
		}

		private Hashtable objectsById = new Hashtable();

		/// <summary>
		/// Gets or sets the object with specified ID.
		/// </summary>
		/// <param name="ID">Object ID.</param>
		/// <returns>
		/// An object desired.
		/// </returns>
		public object GetObjectByID(string ID)
		{
			// A null ID returns null without searching.
			if (ID == null)
			{
				return null;
			}

			object result = null;

			if (this.Sections != null)
			{
				foreach (Section section in this.Sections)
				{
					result = section.GetObjectByID(ID);
					if (result != null)
						break;
				}
			}

			// Sections are searched first. Built rows are searched only when no section holds the
			// ID and rows exist.
			if (result == null && GetFirstRow() != null)
				result = global::ex.ekg(this, ID);

			return result;
		}

		internal void CollectObjectsById()
		{
			// The table is filled only while empty. Once any object has been collected, rows added
			// later are not picked up.
			if (objectsById.Count == 0)
			{
				for (global::der row = GetFirstRow(); row != null; row = row.ajhe())
				{
					if (row.ajhd() != null)
					{
						row.ajhd().adja(objectsById);
					}
				}
			}
		}

		internal object GetCollectedObject(string id)
		{
			return objectsById[id];
		}

		internal object FindObjectById(string id)
		{
			CollectObjectsById();
			return GetCollectedObject(id);
		}

		internal void BuildLists()
		{
			if (RegisterListSections())
			{
				BuildListSections();
			}
		}

		private bool RegisterListSections()
		{
			bool hasLists = false;

			for (int i = 0; i < this.Sections.Count; i++)
			{
				if (this.Sections[i] is ListSection)
				{
					hasLists = true;
					ListSection listSection = this.Sections[i] as ListSection;
					// Each call inserts the title as the first paragraph of the list section.
					listSection.Paragraphs.adja(0, (Paragraph)listSection.Title);
					listSection.adtx(this);

					// Several table-of-contents sections are collected together, while for tables
					// and figures a later list section replaces an earlier one. An unlisted
					// ListType throws.
					switch (listSection.ListType)
					{
						case ListType.TableOfContents:
							if (tableOfContents == null)
								tableOfContents = new global::cgk();
							tableOfContents.vht(listSection);
							break;
						case ListType.ListOfTables:
							listOfTables = listSection;
							break;
						case ListType.ListOfFigures:
							listOfFigures = listSection;
							break;
						default:
							throw new ApplicationException(global::act.hvq(1640769670) + listSection.ListType.ToString());
					}
				}
			}

			return hasLists;
		}

		private void BuildListSections()
		{
			if (tableOfContents != null && tableOfContents.Count > 0)
			{
				foreach (ListSection listSection in tableOfContents)
				{
					// Each list gets its own writer on an A0-sized page. The writers must exist
					// before AddToList runs and are finished only after every paragraph has been
					// visited.
					listSection.adey = new global::auk(GetFontMapProvider(), this.GetUnderlyingDocument());
					listSection.adey.wdl(string.Empty);
					listSection.adey.wdl(PageSize.A0Width, PageSize.A0Height);
				}
			}

			if (listOfTables != null)
			{
				listOfTables.adey = new global::auk(GetFontMapProvider(), this.GetUnderlyingDocument());
				listOfTables.adey.wdl(string.Empty);
				listOfTables.adey.wdl(PageSize.A0Width, PageSize.A0Height);
			}

			if (listOfFigures != null)
			{
				listOfFigures.adey = new global::auk(GetFontMapProvider(), this.GetUnderlyingDocument());
				listOfFigures.adey.wdl(string.Empty);
				listOfFigures.adey.wdl(PageSize.A0Width, PageSize.A0Height);
			}

			for (int sectionIndex = 0; sectionIndex < this.Sections.Count; sectionIndex++)
			{
				Section section = this.Sections[sectionIndex];

				for (int paragraphIndex = 0; paragraphIndex < section.Paragraphs.Count; paragraphIndex++)
				{
					Paragraph paragraph = section.Paragraphs[paragraphIndex];
					AddToList(paragraph, sectionIndex, paragraphIndex, null);
				}
			}

			if (tableOfContents != null && tableOfContents.Count > 0)
			{
				foreach (ListSection listSection in tableOfContents)
				{
					listSection.adey.wdq();
					listSection.adey.wdl(this);
				}
			}

			if (listOfTables != null)
			{
				listOfTables.adey.wdq();
				listOfTables.adey.wdl(this);
			}

			if (listOfFigures != null)
			{
				listOfFigures.adey.wdq();
				listOfFigures.adey.wdl(this);
			}
		}

		private void AddToList(Paragraph paragraph, int sectionIndex, int paragraphIndex, Cell cell)
		{
			if (paragraph == null)
				return;

			if (paragraph.IsInList)
			{
				ListSection list = null;

				// The first table of contents is the default target list.
				if (tableOfContents != null && tableOfContents.Count > 0)
					list = tableOfContents[0];

				if (paragraph is Heading)
				{
					Heading heading = paragraph as Heading;
					// A heading without an explicit TOC is bound to the first table of contents.
					// The heading keeps that assignment afterwards.
					if (heading.TOC == null && list != null)
						heading.TOC = list;
				}
				else if (paragraph is Table)
				{
					// Tables, images and graphs go to their own list unless UseTOCasTargetList is
					// set, in which case they stay with the first table of contents.
					if (!((Table)paragraph).UseTOCasTargetList)
						list = listOfTables;
				}
				else if (paragraph is Image)
				{
					if (!((Image)paragraph).UseTOCasTargetList)
						list = listOfFigures;
				}
				else if (paragraph is Graph)
				{
					if (!((Graph)paragraph).UseTOCasTargetList)
						list = listOfFigures;
				}
				else
				{
					// Only headings, tables, images and graphs may be marked IsInList; any other
					// type throws.
					throw new ApplicationException(global::act.hvq(1640770427) + paragraph.GetType().ToString());
				}

				if (list != null)
				{
					list.adfg(paragraph, sectionIndex, paragraphIndex, cell);
				}
			}
			else if (paragraph is Table)
			{
				Table table = paragraph as Table;

				// A table that is not itself listed is searched cell by cell. Found entries keep
				// the outer paragraphIndex, so they point at the top-level paragraph.
				foreach (Row row in table.Rows)
				{
					foreach (Cell rowCell in row.Cells)
					{
						foreach (Paragraph child in rowCell.Paragraphs)
						{
							AddToList(child, sectionIndex, paragraphIndex, rowCell);
						}
					}
				}
			}
		}

		private bool isBookmarked;

		/// <summary>
		/// When set to true creates bookmarks from every heading in document and sets bookmarks tree
		/// expanded; only for headings with specified table of content.
		/// </summary>
		public bool IsBookmarked
		{
			get {return isBookmarked;}
			set {isBookmarked = value;}
		}

		private int bookmarkLevel;

		/// <summary>
		/// Deepness of bookmarks for bookmark building.
		/// </summary>
		public int BookmarkLevel
		{
			get {return bookmarkLevel;}
			set
			{
				// Negative levels are stored as 0. BookMarkLevel below writes the same field.
				if (value < 0)
					value = 0;
				bookmarkLevel = value;
			}
		}
		/// <summary>
		/// Deepness of bookmarks for bookmark building.
		/// </summary>
		[CLSCompliant(false)]
		[Obsolete("This property will be deleted in 12 months, 05/24/2012. Please use BookmarkLevel instead.")]
		public int BookMarkLevel
		{
			get {return bookmarkLevel;}
			set
			{
				if (value < 0)
					value = 0;
				bookmarkLevel = value;
			}
		}

		private float tabStopPosition = 36;

		/// <summary>
		/// Sets the default tab space.
		/// </summary>
		public float TabStopPosition
		{
			get {return tabStopPosition;}
			set {tabStopPosition = value;}
		}

		string xmlBasePath;

		internal string GetXmlBasePath()
		{
			return xmlBasePath;
		}

		internal void SetXmlBasePath(string value)
		{
			xmlBasePath = value;
		}
		private HtmlInfo htmlInfo;
		/// <summary>
		/// This property must be set directly before Pdf.BindHTML() method is called. Represents HtmlInfo object,
		/// which provides information about url source for html images if once presents, plus information about
		/// mapping relative fonts/sizes to escribed by PDF format ones.
		/// </summary>
		public HtmlInfo HtmlInfo
		{
			get {return htmlInfo;}
			set {htmlInfo = value;}
		}
		private bool isPageNumberRestarted;
		/// <summary>
		/// If set to true (default is false) then page numbering will be restarted from 1.
		/// </summary>
		public bool IsPageNumberRestarted
		{
			get {return isPageNumberRestarted;}
			set {isPageNumberRestarted = value;}
		}
		private bool isCoreFontUsed = true;
		/// <summary>
		/// This method returns boolean value indicating whether new Truetype-metrics printing algorithm is enabled. 
		/// You should call this method if you need to turn on a new more flexible algorithm of font matching 
		/// which is based only on information gained from truetype font files belonging to operating system. 
		/// Be aware that truetype font files have no information about character width for non-printable characters. 
		/// Therefore if you want to include a TrueTypeFont-metrics-decoded string not containing such characters 
		/// you should call this method as its' behavior will change.
		/// </summary>
		public bool IsCoreFontUsed
		{
			get {return isCoreFontUsed;}
			set {isCoreFontUsed = value;}
		}
		private bool isXmlSchemaCheckedOnBind = true;
		/// <summary>
		/// Checks incoming token Xml whether it matches schema requirements or not. Default value is true. In the case 
		/// where sporadic exceptions are thrown, user should set true to this field.
		/// </summary>
		public bool IsXmlSchemaCheckedOnBind
		{
			get {return isXmlSchemaCheckedOnBind;}
			set {isXmlSchemaCheckedOnBind = value;}
		}
		private bool isImageNotFoundErrorIgnored;
		/// <summary>
		/// This property indicates terminating behavior of generating PDF algorithm once non-existing image
		/// is referenced from source token (xml or html). If ture, then no exceptions will be thrown. False 
		/// is default.
		/// </summary>
		public bool IsImageNotFoundErrorIgnored
		{
			get {return isImageNotFoundErrorIgnored;}
			set {isImageNotFoundErrorIgnored = value;}
		}
		private bool isPageNumberForDocument;
        /// <summary>
        /// This method returns boolean value indicating whether a page number format text for 
        /// a container used for page number indicating is distributed over pagination for 
        /// all whole <see cref="P:Section.Paragraphs" /> or <see cref="P:HeaderFooter.Paragraphs" />.
        /// If a page number format contains  4-th or 8-th code representing total number of
        /// pages of document or number of pages for section, this inidicator must be set to
        /// <c>true</c>.
        /// </summary>
        public bool IsPageNumberForDocument
        {
            get { return isPageNumberForDocument; }
            set { isPageNumberForDocument = value; }
        }

		private bool isTruetypeFontMapCached;
        /// <summary>
        /// Sets value indicating whether a cache of Fonts Mapping file is used on binding. Can be somewhat expensive to have cache active on the first analisys
        /// of given font in the case things aren't configured to load such a file right from the start.
        /// </summary>
        public bool IsTruetypeFontMapCached
        {
            get { return isTruetypeFontMapCached; }
            set
            {
                isTruetypeFontMapCached = value;
                // The flag is always stored here, but it reaches the provider only when the
                // provider is dbr.
                if (this.GetFontMapProvider() is global::dbr)
                    (this.GetFontMapProvider() as global::dbr).yom = value;
            }
        }
        /// <summary>
        /// Gets/sets path to a font mapping Xml file. 
        /// </summary>
        public string TruetypeFontMapPath
        {
            get
            {
                // The font-map path, stream and TempFolder all require the provider to be dbr; for
                // any other provider both get and set throw.
                if (this.GetFontMapProvider() is global::dbr)
                    return (this.GetFontMapProvider() as global::dbr).yon;

                throw new ApplicationException(global::act.hvq(1640770363));
            }
            set
            {
                if (this.GetFontMapProvider() is global::dbr)
                    (this.GetFontMapProvider() as global::dbr).yon = value;
                else
                    throw new ApplicationException(global::act.hvq(1640770485));
            }
        }
        /// <summary>
        /// Gets/sets <see cref="T:MemoryStream"/> with font mapping Xml data. 
        /// </summary>
        public MemoryStream TruetypeFontMapStream
        {
            get
            {
                if (this.GetFontMapProvider() is global::dbr)
                    return (this.GetFontMapProvider() as global::dbr).yoq;

                throw new ApplicationException(global::act.hvq(1640770101));
            }
            set
            {
                if (this.GetFontMapProvider() is global::dbr)
                    (this.GetFontMapProvider() as global::dbr).yoq = value;
                else
                    throw new ApplicationException(global::act.hvq(1640770258));
            }
        }
        /// <summary>
        /// Creates all content in truetype file for programm engine consumption.
        /// </summary>
        /// <example>
        /// <para>
        /// The sample shows creation of Xml font mapping on the fly. 
        /// </para>
        /// <code lang="cs"><![CDATA[
        /// MemoryStream ms = Pdf.CreateTruetypeFontMapStream();
        /// FileStream fs = new FileStream(OutputApplicationPath + "fontmap.xml", FileMode.CreateNew);           
        /// ms.WriteTo(fs); 
        /// fs.Close();       
        /// ]]></code>
        /// </example>
        public static MemoryStream CreateTruetypeFontMapStream()
        {
            lock(syncRoot)
            {
                // Static and locked, so concurrent callers build the map one at a time.
                global::dbr nullReferenceMapping = new global::dbr(true, String.Empty, null, null);
                MemoryStream result = nullReferenceMapping.yot();
                return result;
            }
        }

        private bool customFontsLoaded;

        internal bool GetCustomFontsLoaded()
        {
            return customFontsLoaded;
        }

        internal void SetCustomFontsLoaded(bool value)
        {
            customFontsLoaded = value;
        }

		/// <summary>
		/// Returns number of built pages.
		/// </summary>
		public int PageCount
		{
			get	{return GetPageCount();}
		}

		private global::auk measureWriter;
        /// <summary>
        /// Returns width in points of a string with already assigned font parameters.
        /// </summary>
        /// <param name="str">A string whose width will be calculated.</param>
        /// <param name="info">Text info properties.</param>
        /// <returns>
        /// Width of the string in points.
        /// </returns>
        /// <example>
        /// <para>
        /// The sample below illustrates determining of string width with method <see cref="M:GetStringWidth(string, TextInfo)"/>. 
        /// </para>
        /// <code lang="cs"><![CDATA[
        /// hello.Sections.Add(); 
        ///           
        /// hello.TextInfo.FontName = "Arial";
        /// hello.TextInfo.IsFontEmbedded = false;
        /// hello.TextInfo.FontSize = 12;
        /// hello.TextInfo.FontStyle = FontStyle.Plain;
        /// Text t = new Text(hello.Sections[0], "Hello World");
        ///           
        /// float fWidth = hello.GetStringWidth("Hello World", t.TextInfo);
        /// ]]></code>
        /// </example>
        public float GetStringWidth( string str, TextInfo info )
        {
            // The measuring writer is created once. IsTruetypeFontMapCached and IsCoreFontUsed are
            // copied only at that moment, so later changes to them do not affect measurement.
            if (this.measureWriter == null)
            {
                this.measureWriter = new global::auk(GetFontMapProvider(), this.GetUnderlyingDocument());
                this.measureWriter.ovs = this.IsTruetypeFontMapCached;
                this.measureWriter.ovl = this.IsCoreFontUsed;
                this.measureWriter.wdl(String.Empty);
                this.measureWriter.wdl(PageSize.A0Width, PageSize.A0Height);
                // The measuring writer shares this data with pdfWriter at the time of creation.
                this.measureWriter.owh(pdfWriter.ahex());
            }

            return this.measureWriter.owi(str, info);
        }

		private Watermarks watermarks = new Watermarks();
		/// <summary>
		/// Represents collection of watermarks which will be added to each page of PDF Document.
		/// </summary>
		public Watermarks Watermarks
		{
			get {return watermarks;}
			set {watermarks = value;}
		}

		internal void ApplyWatermarks(Sections value)
		{
			if (watermarks.Count > 0)
			{
				HeaderFooter header = new HeaderFooter();
				Paragraphs paragraphs = new Paragraphs();

				// Every watermark must be a FloatingBox; any other item makes this foreach cast
				// throw InvalidCastException.
				foreach (FloatingBox box in watermarks)
				{
					paragraphs.adja(box);
				}

				header.Paragraphs = paragraphs;
				for (int i = 0; i < value.Count; i++)
				{
					Section section = value[i];
					// Each section receives its own complete clone of the header and its own
					// clones of the boxes, so no section shares watermark instances with another.
					section.adtx((HeaderFooter)header.CompleteClone());

					foreach (Paragraph paragraph in header.Paragraphs)
					{
						if (paragraph is FloatingBox)
						{
							FloatingBox floatingBox = (FloatingBox)paragraph;
							section.akdx().Paragraphs.Add(floatingBox.CompleteClone() as FloatingBox);
						}
					}
				}
			}
		}

		private DocumentAttachments documentAttachments = new DocumentAttachments();
		/// <summary>
		/// Represents collection of attachments which will be registered in PDF Document.
		/// </summary>
		public DocumentAttachments DocumentAttachments
		{
			get {return documentAttachments;}
			set {documentAttachments = value;}
		}

		private bool isFontNotFoundExceptionThrown;
		/// <summary>
		/// If set to true (default is false) then TrueType font fetchig mechanism will throw an exception in 
		/// the case of no font correspondence was found. Otherwise font names are replaced with default one.
		/// </summary>
		public bool IsFontNotFoundExceptionThrown
		{
			get {return isFontNotFoundExceptionThrown;}
			set {isFontNotFoundExceptionThrown = value;}
		}

		private bool isWatermarkOnTop = true;
        /// <summary>
        /// Gets/sets the position of <see cref="T:Watermarks"/>. <txt>True</txt> ("watermark on top")
		/// is default value</summary>
		/// <value>
		///  <c>true</c> if top; otherwise, <c>false</c>.
		/// </value>
		public bool IsWatermarkOnTop
		{
			get {return isWatermarkOnTop;}
			set {isWatermarkOnTop = value;}
		}

		private bool isLandscape;
        /// <summary>
        /// Gets/sets such property that the page orientation will be Landscape, if final false
        /// (higher priority than <see cref="P:PageSetup.OrientationType"/>)
        /// </summary>
        public bool IsLandscape
		{
			get {return isLandscape;}
			set
			{
				isLandscape = value;

				//update inner properties
				if (this.Sections != null)
				{
					// Only sections existing at the time of assignment are updated; sections added
					// later do not inherit the value.
					foreach (Section section in this.Sections)
					{
						section.IsLandscape = value;
					}
				}
			}
		}
        /// <summary>
        /// Allows to create a required object from a given xml file for a given xslt sheet.
        /// </summary>
        /// <param name="xmlFile">An expression; required; Variant; xml file</param>
        /// <param name="xslFile">An optional Expression; optional; Variant; xsl file</param>
        /// <returns>
        /// An instance of an object representing xml file passed on xslt transformation.
        /// </returns>
        public static object CreateObjFromXml(string xmlFile, string xslFile)
        {
            lock (syncRoot)
            {
                return global::btk.aich(xmlFile, xslFile);
            }
        }

        /// <summary>
        /// Allows to create a required object from a given xml stream for a given xslt sheet.
        /// </summary>
        /// <param name="xmlStream">An expression; required; Variant; xml file</param>
        /// <param name="xslStream">An optional Expression; optional; Variant; xsl file</param>
        /// <returns>
        /// An instance of an object representing xml file passed on xslt transformation.
        /// </returns>
        public static object CreateObjFromXml(Stream xmlStream, Stream xslStream)
        {
            lock (syncRoot)
            {
                return global::btk.aici(xmlStream, xslStream);
            }
        }

        /// <summary>
        /// Allows to create a required object from a given <see cref="T:XmlDocument"/> in the way of transforming it with xslt sheet.
        /// </summary>
        /// <param name="xmlDoc">A <see cref="T:XmlDocument"/> to be transformed.</param>
        /// <param name="xsl">An <see cref="T:XslTransform"/> object.</param>
        /// <returns>
        /// An instance of an object representing xml file passed on xslt transformation.
        /// </returns>
        public static object CreateObjFromXml(XmlDocument xmlDoc, XslTransform xsl)
        {
            lock (syncRoot)
            {
                return global::btk.aicj(xmlDoc, xsl);
            }
        }

        /// <summary>
        /// Returns number of page, on which the specified object was rendered.
        /// </summary>
        /// <param name="ID">A <see cref="T:String"/> Id for a target paragraph.</param>
        /// <returns>An <see cref="T:Integer"/>, corresponding to the page number 
		/// a represented paragraph is set on.</returns>
        /// <example>
		/// <para>
		/// The example below illustrates exploration of sections of document, then exploring paragraphs of each of them and
		/// detection of paragraphs with a given ID. If any have been found, appropriate page number, calculated after building
		/// is logged to Console.
		/// </para>
        /// <code lang="cs"><![CDATA[
        /// public static void ListPages(Pdf pdf, string id)
        /// {
        ///     Console.WriteLine("Locating paragraphs having id=" + id);
        ///     foreach (Section section in pdf.Sections)
        ///     {
        ///         foreach (Paragraph paragraph in section.Paragraphs)
        ///         {
        ///             if (paragraph.ID != null && paragraph.ID.Equals(id))
        ///             {
        ///                 Console.WriteLine("Page: " + (pdf.GetPageNumber(id) + 1));
        ///                 break;
        ///             }
        ///         }
        ///     }
        /// }
        /// ]]></code>
        /// </example>
        public int GetPageNumber(string ID)
        {
            // Null, empty and unknown IDs, and objects that are neither Paragraph nor Segment, all
            // return 0.
            if (ID == null || ID.Length == 0)
            {
                return 0;
            }

            object obj = this.GetObjectByID(ID);

            if (obj is Paragraph)
            {
                Paragraph paragraph = obj as Paragraph;
                return paragraph.akcb();
            }
            else if (obj is Segment)
            {
                Segment segment = obj as Segment;
                return segment.advh;
            }

            return 0;
        }

        private Index index;

		/// <summary>
		/// Represents the index to be built.
		/// </summary>
		public Index Index
		{
			get {return index;}
			set {index = value;}
		}

		private JavaScripts javaScripts;

		/// <summary>
		/// Represents collection of JavaScripts which will be added to PDF Document.
		/// </summary>
		public JavaScripts	JavaScripts
		{
			get {return javaScripts;}
			set {javaScripts = value;}
		}


		private XmpMetadata xmpMetadata;

		/// <summary>
		/// Represents XmpMetadata which will be added to PDF Document.
		/// </summary>
		public XmpMetadata XmpMetadata
		{
			get {return xmpMetadata;}
			set {xmpMetadata = value;}
		}

		/// <summary>
		/// Marks fonts of text segments in all sections, headers and footers as unicode.
		/// </summary>
		/// <example>
		/// <para>
		/// The example below shows conversion of fo file to pdf, widely used fonts are set to be unicode 
		/// so shorter run time can be achieved.
		/// </para>
		/// <code lang="cs"><![CDATA[
		/// public void PraiseFo()
		/// {
		///     Pdf doc = new Pdf();
		///     doc.BindFO("d:\\fo_example_02.xml");
		///     doc.SetUnicode();
		///     doc.Save("d:\\out.pdf");
		/// }
		/// ]]></code>
		/// </example>
		public void SetUnicode()
		{
			// Walks all eight header and footer slots and the body paragraphs. Only segments whose
			// font name is set are marked unicode.
			if (Sections == null || Sections.Count == 0)
				return;

			foreach (Section section in Sections)
			{
				if (section.OddFooter != null)
					SetUnicode(section.OddFooter);

				if (section.EvenFooter != null )
					SetUnicode(section.EvenFooter);

				if (section.OddHeader != null)
					SetUnicode(section.OddHeader);

				if (section.EvenHeader != null)
					SetUnicode(section.EvenHeader);

				if (section.AdditionalOddFooter != null)
					SetUnicode(section.AdditionalOddFooter);

				if (section.AdditionalEvenFooter != null)
					SetUnicode(section.AdditionalEvenFooter);

				if (section.AdditionalOddHeader != null)
					SetUnicode(section.AdditionalOddHeader);

				if (section.AdditionalEvenHeader != null)
					SetUnicode(section.AdditionalEvenHeader);

				if (section.Paragraphs == null || section.Paragraphs.Count == 0)
					continue;

				foreach (Paragraph para in section.Paragraphs)
				{
					if (para == null)
						continue;
					else if (para is Text || para is Heading)
						SetUnicode(para as Text);
					else if (para is Table)
						SetUnicode(para as Table);
					else if (para is FloatingBox)
						SetUnicode(para as FloatingBox);
				}
			}
		}

		private void SetUnicode(HeaderFooter hf)
		{
			if (hf.Paragraphs == null || hf.Paragraphs.Count == 0)
				return;

			foreach (Paragraph para in hf.Paragraphs)
			{
				if (para == null)
					continue;
				else if (para is Text || para is Heading)
					SetUnicode(para as Text);
				else if (para is Table)
					SetUnicode(para as Table);
				else if (para is FloatingBox)
					SetUnicode(para as FloatingBox);
			}
		}
		
		private void SetUnicode(FloatingBox box)
		{
			if (box.Paragraphs == null || box.Paragraphs.Count == 0)
				return;

			foreach (Paragraph para in box.Paragraphs)
			{
				if (para == null)
					continue;
				else if (para is Text || para is Heading)
					SetUnicode(para as Text);
				else if (para is Table)
					SetUnicode(para as Table);
			}
		}

		private void SetUnicode(Text obj)
		{
			if (obj.Segments == null)
				return;

			foreach (Segment segment in obj.Segments)
			{
				if (segment != null && segment.TextInfo.FontName != null)
					segment.TextInfo.IsUnicode = true;
			}

			// A heading's own TextInfo is also marked, in addition to its segments.
			if (obj is Heading)
				obj.TextInfo.IsUnicode = true;
		}

		private void SetUnicode(Table table)
		{
			if (table.Rows == null || table.Rows.Count == 0)
				return;

			// Nested tables and floating boxes inside cells are walked recursively.
			foreach (Row row in table.Rows)
			{
				if (row.Cells == null || row.Cells.Count == 0)
					continue;

				foreach (Cell cell in row.Cells)
				{
					if (cell.Paragraphs == null || cell.Paragraphs.Count == 0)
						continue;

					foreach (Paragraph para in cell.Paragraphs)
					{
						if (para is Text || para is Heading)
							SetUnicode(para as Text);
						else if (para is Table)
							SetUnicode(para as Table);
						else if (para is FloatingBox)
							SetUnicode(para as FloatingBox);
					}
				}
			}
		}

		private string defaultFontName = global::act.hvq(1640912656);
		/// <summary>
		/// Sets default font name of entire document. 
		/// </summary>
		public string DefaultFontName
		{
			get {return defaultFontName;}
			set {defaultFontName = value;}
		}

		private bool isRightToLeft;
		/// <summary>
		/// Table rending order is changed. The first column is placed in the right order.
		/// </summary>
		public bool IsRightToLeft
		{
			get
			{
				return isRightToLeft;
			}
			set
			{
				isRightToLeft = value;
			}
		}

		private bool isRtlInSegmentMode = true;

		/// <summary>
		/// Gets or sets a value indicating whether [is RTL in segment mode].
		/// </summary>
		/// <value>
		/// 	<c>true</c> if [is RTL in segment mode]; otherwise, <c>false</c>.
		/// </value>
		public bool IsRtlInSegmentMode
		{
			get {return isRtlInSegmentMode;}
			set {isRtlInSegmentMode = value;}
		}

		private bool isWidowOrphanControlEnabled = true;
		/// <summary>
		/// Determines whether [is widow orphan control enabled].
		/// </summary>
		/// <value>
		/// 	<c>true</c> if [is widow orphan control enabled]; otherwise, <c>false</c>.
		/// </value>
		public bool IsWidowOrphanControlEnabled
		{
			get {return isWidowOrphanControlEnabled;}
			set {isWidowOrphanControlEnabled = value;}
		}

		/// <summary>
		/// Sets/Gets Full path of temp folder.
		/// </summary>
		/// <example>
		/// <para>
		/// The example below illustrates how to reset temp folder for engine need in some custom manner.
		/// </para>
		/// <code lang="cs"><![CDATA[
        /// Pdf pdf = new Pdf();
        /// pdf.Sections.Add();
        /// pdf.TempFolder = @"c:/Temp/";
        /// 
        /// // add some text
        /// string alotOfText = string.Empty;
        /// for (int i = 0; i<1000; i++)
        /// alotOfText += " Some text";
        /// pdf.Sections[0].Paragraphs.Add(new Text(pdf.Sections[0], alotOfText));
        /// ]]></code>
		/// </example>
		public string TempFolder
		{
			get
			{
				if (this.GetFontMapProvider() is global::dbr)
					return (this.GetFontMapProvider() as global::dbr).yoo;

				throw new ApplicationException(global::act.hvq(1640764768));
			}
			set
			{
				if (this.GetFontMapProvider() is global::dbr)
					(this.GetFontMapProvider() as global::dbr).yoo = value;
				else
					throw new ApplicationException(global::act.hvq(1640764907));
			}
		}

		private bool isAutoFontAdjusted;

		/// <summary>
		/// Determines whether [is automatic font adjusted].
		/// </summary>
		/// <value>
		/// 	<c>true</c> if [is automatic font adjusted]; otherwise, <c>false</c>.
		/// </value>
		public bool IsAutoFontAdjusted
		{
			get {return isAutoFontAdjusted;}
			set {isAutoFontAdjusted = value;}
		}

		private Bookmarks bookmarks;

		/// <summary>
		/// Gets/Sets inserted object Bookmarks. 
		/// </summary>
		public Bookmarks Bookmarks
		{
			get
			{
				if(bookmarks == null)
				{
					bookmarks = new Bookmarks();
				}

				return bookmarks;
			}
			set {bookmarks = value;}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to write large PDF file into chunks of small size.
		/// <para>
		/// This method can be used to write generated PDF document in chunks of small size. A PDF file
		/// is largely divided into portion of PDF trail which contains information about individual 
		/// objects within the PDF document and the those actually honoring the objects. Each of the 
		/// trail and the objects are called page trail and object body. This method of linearization 
		/// writes the object body portion of the each individual page before the PDF trail portion 
		/// about the combined body. Therefore the PDF file could  be read faster on a Web browser, 
		/// even if access is through a slow Web connection.
		/// </para>
		/// </summary>
		/// <value>
		/// 	<c>true</c> if linearized; otherwise, <c>false</c>.
		/// </value>
		public bool Linearized
		{
			get
			{
				// Without a writer, the getter throws while the setter ignores the value.
				if (pdfWriter != null)
					return pdfWriter.ajrl();

				throw new Exception(global::act.hvq(1640764816));
			}
			set
			{
				if (pdfWriter != null)
					pdfWriter.aaoj(value);
			}
		}
		/// <summary>
		/// Get / Set PDF Conformance level (PDF/A-1a or PDF/A-1b).
		/// </summary>
		public PdfConformance Conformance
		{
			get
			{
				// As with Linearized, reading without a writer throws and setting is ignored.
				if (pdfWriter != null)
					return pdfWriter.ajrc();

				throw new Exception(global::act.hvq(1640764481));
			}
			set
			{
				if (pdfWriter != null)
					pdfWriter.aaoh(value);
			}
		}

		private DirectModeItemType directModeItemType;

		/// <summary>
		/// The type of item designating uniquely each <see cref="T:HtmlObject"/> instance and 
		/// all underlaying PDF objects: <see cref="T:Section"/>, <see cref="T:HeaderFooter"/>, <see cref="T:Paragraph"/> et c.
		/// </summary>
		public DirectModeItemType DirectModeItemType
		{
			get {return directModeItemType;}
			set {directModeItemType = value;}
		}

		private int directModeItemsCount;

		/// <summary>
		/// Property sets/returns number of PDF objects that could be flushed out of memory.
		/// </summary>
		public int DirectModeItemsCount
		{
			get {return directModeItemsCount;}
			set {directModeItemsCount = value;}
		}

		private int directModeItemIndex;

		internal int GetDirectModeItemIndex()
		{
			return directModeItemIndex;
		}

		internal void SetDirectModeItemIndex(int value)
		{
			directModeItemIndex = value;
		}

		private bool digitSubstitution;

		/// <summary>
		/// Gets or sets boolean value indcating that digit substitution must be used.
		/// Digit substitution means that when regular latin date/number is found on text, it will
		/// be inserted using the patterns for the chosen culture.
		/// <para>If this property is set to false (default option) then digit substitution
		/// feature is turned off.</para>
		/// </summary>
		public bool DigitSubstitution
		{
			get {return digitSubstitution;}
			set {digitSubstitution = value;}
		}
		/// <summary>
		/// This <see cref="T:WebFileRequestCreatedDelegate"/> occurs right before the 
		/// engine starts any Web-request for data. This may be used as  a handler to the event 
		/// to set up additional Web-request options or to override <see cref="T:WebRequest"/>, 
		/// automatically processed by the engine, yet avoid styline semantics, resulting 
		/// from overlapping <b>WebRequest.Create</b>.
		/// </summary>
		public static event WebFileRequestCreatedDelegate WebFileRequestCreated = null;

		/// <summary>
		/// Occurs when a chunk of the document content is flushed in direct mode.
		/// The flushed bytes are passed to the handler.
		/// </summary>
		public event OnFlushDelegate DirectModeFlush;

		/// <summary>
		/// This condition reflects necessity of additional call of 
		/// <c>AddBottomChunkForregularItemsToDirectModeStreamBefore</c>. The criteria are:
		/// (1) direct mode stream is set and
		/// (2) <c>DirectModeItemsCount != 0</c> and
		/// (3) undelaying stream is <c>MemoryStream</c>.
		/// </summary>
		internal bool DirectModeStreamBottomChunkRequired()
		{
			// All three must hold: a direct-mode stream, a non-zero DirectModeItemsCount, and a
			// MemoryStream. A FileStream never triggers the extra flush.
			return GetDirectModeStream() != null &&
				DirectModeItemsCount != 0 &&
				GetDirectModeStream() is MemoryStream;
		}

		#endregion

		internal void AddBottomChunkForregularItemsToDirectModeStreamBefore(MemoryStream destination)
		{
			if (DirectModeFlush != null)
			{
				// ToArray copies the whole stream from the start, not just bytes added since the
				// last flush. Without subscribers nothing is sent.
				DirectModeFlush(destination.ToArray());
			}
		}

		internal static WebRequest AddCredentialsAndTimeout(string url, int timeout)
		{
			// The result of Create is cast to HttpWebRequest, so a URL whose scheme yields another
			// request type throws InvalidCastException here. The Uri overload below has no such
			// cast.
			HttpWebRequest hacky = (HttpWebRequest)WebRequest.Create(url);
			return AddCredentialsAndTimeout(timeout, hacky);
		}

		/// <summary>
		/// Applies the shared settings to a new request in a fixed order, then raises
		/// WebFileRequestCreated so a handler sees the fully prepared request.
		/// </summary>
		private static WebRequest AddCredentialsAndTimeout(int timeout, WebRequest hacky)
		{
			hacky.Credentials = credentials;
			// A positive per-call timeout applies first. The static TimeOutOfFileWebRequest, when
			// 0 or more, then overrides it. Example: a call with 5000 and a static value of 10000
			// gives 10000; with the static value left at -1 it gives 5000; with 0 and -1 it keeps
			// WebRequest's default.
			if (timeout > 0) hacky.Timeout = timeout;
			if (timeOutOfFileWebRequest >= 0) hacky.Timeout = timeOutOfFileWebRequest;

			// The user agent is set only on HTTP requests and only when a non-empty name is
			// configured.
			if (hacky is HttpWebRequest && !string.IsNullOrEmpty(userAgentNameOfFileWebRequests))
			{
				((HttpWebRequest)hacky).UserAgent = userAgentNameOfFileWebRequests;
			}

			// The static event is raised after credentials, timeout and user agent are in place,
			// so a handler can still change any of them on PreparedRequest.
			if (WebFileRequestCreated != null)
			{
				WebFileRequestCreatedEventInfo handlerArgs = new WebFileRequestCreatedEventInfo();
				handlerArgs.PreparedRequest = hacky;

				WebFileRequestCreated(handlerArgs);
			}

			return hacky;
		}

		internal static WebRequest AddCredentialsAndTimeout(Uri requestUri, int timeout)
		{
			WebRequest hacky = WebRequest.Create(requestUri);
			return AddCredentialsAndTimeout(timeout, hacky);
		}

		internal bool RegisterCustomFont(TextInfo textInfo)
		{
			// Registration happens only when at least one font file is given. A font named only by
			// FontName returns false.
			if (textInfo.FontAfmFile != null || textInfo.FontPfmFile != null || textInfo.FontOutlineFile != null || textInfo.FontEncodingFile != null)
			{
				global::dqc fontDescription = new global::dqc();
				fontDescription.aapp(textInfo.FontName);
				fontDescription.aapr(textInfo.FontAfmFile);
				fontDescription.aaps(textInfo.FontPfmFile);
				fontDescription.aapt(textInfo.FontOutlineFile);
				fontDescription.aapu(textInfo.FontEncodingFile);
				fontDescription.aapp(textInfo.IsFontEmbedded);
				fontDescription.aapq(textInfo.FontEncoding);
				return global::an.dxe(this, fontDescription);
			}

			return false;
		}
	}
}
