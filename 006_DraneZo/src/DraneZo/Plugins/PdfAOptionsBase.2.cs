using System.Collections.Generic;

namespace DraneZo.Plugins
{
	/// <summary>Base class for PDF/A conversion options.</summary>
	public abstract class PdfAOptionsBase : IPluginOptions, IPluginInputs
	{
		/// <summary>
		/// Kept apart from pdfaOptions because it may be Automatic, which can only be resolved once
		/// a document is available in BuildConversionOptions.
		/// </summary>
		private PdfAStandardVersion pdfAVersion;
		private IDataSource logFile;
		private readonly List<IDataSource> inputDataSources = new List<IDataSource>();
		/// <summary>
		/// Every pass-through property below reads and writes this one instance, and
		/// BuildConversionOptions returns this same field, so settings made here pile up on one
		/// object.
		/// </summary>
		private readonly PdfFormatConversionOptions pdfaOptions = PdfFormatConversionOptions.Default;

		/// <summary>Initializes a new instance of the <see cref="T:DraneZo.Plugins.PdfAOptionsBase" /> class.</summary>
		protected PdfAOptionsBase()
		{
		}

		/// <summary>Gets the input documents to be converted, as a list of <see cref="T:DraneZo.Plugins.IDataSource" /> objects.</summary>
		/// <value>The list of input data sources.</value>
		public List<IDataSource> Inputs => inputDataSources;

		/// <summary>Adds an input document to be converted.</summary>
		/// <param name="dataSource">The data source for the PDF document.</param>
		public void AddInput(IDataSource dataSource)
		{
			// The list takes nulls and duplicates as given.
			Inputs.Add(dataSource);
		}

		/// <summary>Gets or sets the PDF/A standard version that resulting PDF files should conform to.</summary>
		/// <value>The PDF/A standard version.</value>
		public PdfAStandardVersion PdfAVersion
		{
			get
			{
				return pdfAVersion;
			}
			set
			{
				pdfAVersion = value;
			}
		}

		/// <summary>Gets or sets a value indicating whether the conversion should be run in low memory mode.</summary>
		/// <value>
		///   <c>true</c> if the conversion should be run in low memory mode, otherwise <c>false</c>.</value>
		public bool IsLowMemoryMode
		{
			get
			{
				return pdfaOptions.IsLowMemoryMode;
			}
			set
			{
				pdfaOptions.IsLowMemoryMode = value;
			}
		}

		/// <summary>Gets or sets the log output source.</summary>
		/// <value>The log output source.</value>
		public IDataSource LogOutputSource
		{
			get
			{
				return logFile;
			}
			set
			{
				logFile = value;
			}
		}

		/// <summary>Gets or sets the error action to be performed in the case of a conversion error.</summary>
		/// <value>The error action.</value>
		public ConvertErrorAction ErrorAction
		{
			get
			{
				return pdfaOptions.ErrorAction;
			}
			set
			{
				pdfaOptions.ErrorAction = value;
			}
		}
		/// <summary>Gets or sets the strategy of handling soft masks. 
		/// </summary>
		/// <value>The soft mask action.</value>
		public ConvertSoftMaskAction SoftMaskAction
		{
			get
			{
				return pdfaOptions.ConvertSoftMaskAction;
			}
			set
			{
				pdfaOptions.ConvertSoftMaskAction = value;
			}
		}

		/// <summary>Gets the instructions for processing flags that do not follow the specifications.</summary>
		/// <value>The non-specification flags.</value>
		public PdfANonSpecificationFlags NonSpecificationFlags => pdfaOptions.NonSpecificationCases;

		/// <summary>Gets or sets the selector for the strategy associated with Symbolic font Encoding Strategy.</summary>
		/// <value>The symbolic font encoding strategy.</value>
		public PdfASymbolicFontEncodingStrategy SymbolicFontEncodingStrategy
		{
			get
			{
				return pdfaOptions.SymbolicFontEncodingStrategy;
			}
			set
			{
				pdfaOptions.SymbolicFontEncodingStrategy = value;
			}
		}

		/// <summary>Gets or sets a value indicating whether to align text.</summary>
		/// <value>
		///   <c>true</c> if the text need to be aligned, otherwise <c>false</c>.</value>
		public bool AlignText
		{
			get
			{
				return pdfaOptions.AlignText;
			}
			set
			{
				pdfaOptions.AlignText = value;
				// Setting AlignText also picks the align strategy: true selects
				// RestoreSegmentBounds and false selects None. The getter reports only AlignText,
				// not the strategy.
				pdfaOptions.AlignStrategy = (value ? PdfFormatConversionOptions.SegmentAlignStrategy.RestoreSegmentBounds : PdfFormatConversionOptions.SegmentAlignStrategy.None);
			}
		}

		/// <summary>Gets or sets the PUA symbols processing strategy.</summary>
		/// <value>The PUA symbols processing strategy.</value>
		public PdfFormatConversionOptions.PuaProcessingStrategy PuaSymbolsProcessingStrategy
		{
			get
			{
				return pdfaOptions.PuaTextProcessingStrategy;
			}
			set
			{
				pdfaOptions.PuaTextProcessingStrategy = value;
			}
		}

		/// <summary>Gets or sets a value indicating whether the conversion process should compress the converted file to minimize the file size.</summary>
		/// <value>
		///   <c>true</c> if the optimize file size; otherwise, <c>false</c>.</value>
		public bool OptimizeFileSize
		{
			get
			{
				return pdfaOptions.OptimizeFileSize;
			}
			set
			{
				pdfaOptions.OptimizeFileSize = value;
			}
		}

		/// <summary>Gets or sets the strategy for excluding fonts from a PDF document during PDF/A conversion.</summary>
		/// <value>The exclude fonts strategy.</value>
		public PdfFormatConversionOptions.RemoveFontsStrategy ExcludeFontsStrategy
		{
			get
			{
				return pdfaOptions.ExcludeFontsStrategy;
			}
			set
			{
				pdfaOptions.ExcludeFontsStrategy = value;
			}
		}

		/// <summary>Gets the options of embedding fonts during conversion.</summary>
		public FontEmbeddingOptions FontEmbeddingOptions => pdfaOptions.FontEmbeddingOptions;

		/// <summary>Gets or sets the unicode processing rules.</summary>
		public ToUnicodeProcessingRules UnicodeProcessingRules
		{
			get
			{
				return pdfaOptions.UnicodeProcessingRules;
			}
			set
			{
				pdfaOptions.UnicodeProcessingRules = value;
			}
		}

		/// <summary>Gets or sets the file name of the ICC profile.</summary>
		/// <value>The name of the ICC profile file.</value>
		public string IccProfileFileName
		{
			get
			{
				return pdfaOptions.IccProfileFileName;
			}
			set
			{
				pdfaOptions.IccProfileFileName = value;
			}
		}

		/// <summary>
		/// Maps the plugin version enum to the library format. Any value without a case, Automatic
		/// included, falls back to PDF_A_1B. BuildConversionOptions handles Automatic before
		/// calling this.
		/// </summary>
		private static PdfFormat ToPdfFormat(PdfAStandardVersion version)
		{
			switch (version)
			{
				case PdfAStandardVersion.PDF_A_1A:
					return PdfFormat.PDF_A_1A;
				case PdfAStandardVersion.PDF_A_1B:
					return PdfFormat.PDF_A_1B;
				case PdfAStandardVersion.PDF_A_2A:
					return PdfFormat.PDF_A_2A;
				case PdfAStandardVersion.PDF_A_2B:
					return PdfFormat.PDF_A_2B;
				case PdfAStandardVersion.PDF_A_2U:
					return PdfFormat.PDF_A_2U;
				case PdfAStandardVersion.PDF_A_3A:
					return PdfFormat.PDF_A_3A;
				case PdfAStandardVersion.PDF_A_3B:
					return PdfFormat.PDF_A_3B;
				case PdfAStandardVersion.PDF_A_3U:
					return PdfFormat.PDF_A_3U;
				case PdfAStandardVersion.PDF_A_4:
					return PdfFormat.PDF_A_4;
				case PdfAStandardVersion.PDF_A_4E:
					return PdfFormat.PDF_A_4E;
				case PdfAStandardVersion.PDF_A_4F:
					return PdfFormat.PDF_A_4F;
				default:
					return PdfFormat.PDF_A_1B;
			}
		}

		/// <summary>
		/// The inverse of ToPdfFormat. Any non-PDF/A format maps to PDF_A_1B, so the result cannot
		/// tell a real 1B document from an unmapped format.
		/// </summary>
		internal static PdfAStandardVersion ConvertToStandardVersion(PdfFormat version)
		{
			switch (version)
			{
				case PdfFormat.PDF_A_1A:
					return PdfAStandardVersion.PDF_A_1A;
				case PdfFormat.PDF_A_1B:
					return PdfAStandardVersion.PDF_A_1B;
				case PdfFormat.PDF_A_2A:
					return PdfAStandardVersion.PDF_A_2A;
				case PdfFormat.PDF_A_3A:
					return PdfAStandardVersion.PDF_A_3A;
				case PdfFormat.PDF_A_2B:
					return PdfAStandardVersion.PDF_A_2B;
				case PdfFormat.PDF_A_2U:
					return PdfAStandardVersion.PDF_A_2U;
				case PdfFormat.PDF_A_3B:
					return PdfAStandardVersion.PDF_A_3B;
				case PdfFormat.PDF_A_3U:
					return PdfAStandardVersion.PDF_A_3U;
				case PdfFormat.PDF_A_4:
					return PdfAStandardVersion.PDF_A_4;
				case PdfFormat.PDF_A_4E:
					return PdfAStandardVersion.PDF_A_4E;
				case PdfFormat.PDF_A_4F:
					return PdfAStandardVersion.PDF_A_4F;
				default:
					return PdfAStandardVersion.PDF_A_1B;
			}
		}

		/// <summary>
		/// Resolves the target format and the log destination for one document, and returns the
		/// shared options object. Both are overwritten on every call, so call it once per document
		/// just before use.
		/// </summary>
		internal PdfFormatConversionOptions BuildConversionOptions(Document document)
		{
			if (PdfAVersion == PdfAStandardVersion.Automatic)
			{
				// With Automatic, the format comes from the document. When that yields null,
				// PDF_A_1B is used.
				pdfaOptions.Format = document.gxnw() ?? PdfFormat.PDF_A_1B;
			}
			else
			{
				pdfaOptions.Format = ToPdfFormat(PdfAVersion);
			}
			// Both log targets are cleared first so a log source from an earlier call does not
			// carry over. At most one of them is set below.
			pdfaOptions.LogFileName = null;
			pdfaOptions.LogStream = null;
			if (LogOutputSource != null)
			{
				// Only File and Stream sources route the log, and any other data type leaves
				// logging off. The casts assume the DataType matches the concrete source class.
				switch (LogOutputSource.DataType)
				{
					case DataType.File:
						pdfaOptions.LogFileName = ((FileDataSource)LogOutputSource).Path;
						break;
					case DataType.Stream:
						pdfaOptions.LogStream = ((StreamDataSource)LogOutputSource).Data;
						break;
				}
			}
			return pdfaOptions;
		}
	}
}
