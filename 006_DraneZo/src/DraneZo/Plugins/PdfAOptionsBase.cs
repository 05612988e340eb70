using System.Collections.Generic;

namespace DraneZo.Plugins
{
	/// <summary>
	/// Base class for PDF/A operations and conversion.
	/// </summary>
	public abstract class PdfAOptionsBase : IPluginOptions, IOperationDataSource
	{
		/// <summary>
		/// None means the standard is taken from each document when options are built.
		/// </summary>
		private PdfAStandardVersion _pdfAStandardVersion;
		private readonly List<IDataSource> _inputSources = new List<IDataSource>();
		/// <summary>
		/// A single options instance is shared by every property below and is changed again on each
		/// GetConversionOptions call.
		/// </summary>
		private readonly PdfFormatConversionOptions _conversionOptions = PdfFormatConversionOptions.Default;

		private IDataSource _logDataSource = null;
		
		protected PdfAOptionsBase()
		{}

		/// <summary>
		/// An input data sources.
		/// </summary>
		public List<IDataSource> Inputs
		{
			get { return _inputSources; }
		}

		public void AddInput(IDataSource dataSource)
		{
			Inputs.Add(dataSource);
		}
		/// <summary>
		/// PDF/A version.
		/// </summary>
		public PdfAStandardVersion PdfAVersion
		{
			get { return _pdfAStandardVersion; }
			set { _pdfAStandardVersion = value; }
		}
		/// <summary>
		/// Low memory consumption mode for Convert method.
		/// Default value is false.
		/// </summary>
		public bool IsLowMemoryMode
		{
			get { return _conversionOptions.IsLowMemoryMode; }
			set { _conversionOptions.IsLowMemoryMode = value; }
		}
		/// <summary>
		/// Get or set output log data source.
		/// </summary>
		public IDataSource LogOutputSource
		{
			get { return _logDataSource; }
			set { _logDataSource = value; }
		}
		/// <summary>
		/// Error handling mode.
		/// Default value is Delete - object is removed from document.
		/// </summary>
		public ConvertErrorAction ErrorAction
		{
			get { return _conversionOptions.ErrorAction; }
			set { _conversionOptions.ErrorAction = value; }
		}
		/// <summary>
		/// Convert Soft mask mode.
		/// Default value is ConvertSoftMaskAction.DetectedAndRasterize.
		/// </summary>
		public ConvertSoftMaskAction SoftMaskAction
		{
			get { return _conversionOptions.ConvertSoftMaskAction; }
			set { _conversionOptions.ConvertSoftMaskAction = value; }
		}
		/// <summary>
		/// Flags for additional checks what is not required by the specifications.
		/// Default value is (PdfANonSpecificationFlags.IgnoreDocumentExceedLimit & PdfANonSpecificationFlags.IgnoreDocumentIsEncrypted &
		///                   PdfANonSpecificationFlags.IgnoreDocumentIsXfa).
		/// </summary>
		public PdfANonSpecificationFlags NonSpecificationFlags 
		{ 
			// Read-only; flags are changed on the returned value, not by replacing it.
			get { return _conversionOptions.NonSpecificationCases; }
		}
		/// <summary>
		/// Strategy for handling symbolic fonts.
		/// Default value is Remove.
		/// </summary>
		public PdfASymbolicFontEncodingStrategy SymbolicFontEncodingStrategy
		{
			get { return _conversionOptions.SymbolicFontEncodingStrategy; }
			set { _conversionOptions.SymbolicFontEncodingStrategy = value; }
		}
		/// <summary>
		/// Text alignment flag.
		/// Default value is false.
		/// </summary>
		public bool AlignText
		{
			get { return _conversionOptions.AlignText; }
			set
			{
				_conversionOptions.AlignText = value;
				// Setting AlignText also sets the segment strategy: true selects
				// RestoreSegmentBounds and false selects None, so the two always change together.
				_conversionOptions.AlignStrategy = value ? PdfFormatConversionOptions.SegmentAlignStrategy.RestoreSegmentBounds
					: PdfFormatConversionOptions.SegmentAlignStrategy.None;
			}
		}
		/// <summary>
		/// PUA sequences text processing strategy.
		/// Default value is Validate.
		/// </summary>
		public PdfFormatConversionOptions.PuaProcessingStrategy PuaSymbolsProcessingStrategy
		{
			get { return _conversionOptions.PuaTextProcessingStrategy; }
			set { _conversionOptions.PuaTextProcessingStrategy = value; }
		}
		/// <summary>
		/// File optimization option.
		/// Removes invisible objects on pages and unused fonts from resources.
		/// Default value is true.
		/// </summary>
		public bool OptimizeFileSize
		{
			get { return _conversionOptions.OptimizeFileSize; }
			set { _conversionOptions.OptimizeFileSize = value; }
		}
		/// <summary>
		/// Strategy for fonts removal duering conversion.
		/// Default value is PrintOnly.
		/// </summary>
		public PdfFormatConversionOptions.RemoveFontsStrategy ExcludeFontsStrategy
		{
			get { return _conversionOptions.ExcludeFontsStrategy; }
			set { _conversionOptions.ExcludeFontsStrategy = value; }
		}
		/// <summary>
		/// Font embedding options.
		/// </summary>
		public FontEmbeddingOptions FontEmbeddingOptions
		{
			// Read-only; embedding settings are changed on the returned object.
			get { return _conversionOptions.FontEmbeddingOptions; }
		}
		/// <summary>
		/// Rules for no embedded fonts processing.
		/// Default value is null - no processing.
		/// </summary>
		public ToUnicodeProcessingRules UnicodeProcessingRules
		{
			get { return _conversionOptions.UnicodeProcessingRules; }
			set { _conversionOptions.UnicodeProcessingRules = value; }
		}
		/// <summary>
		/// Specific icc color profile.
		/// Default value - embedded icc profile in document.
		/// </summary>
		public string IccProfileFileName
		{
			get { return _conversionOptions.IccProfileFileName; }
			set { _conversionOptions.IccProfileFileName = value; }
		}
		/// <summary>
		/// Any value without its own case, None included, falls back to PDF_A_1B.
		/// </summary>
		private static PdfFormat ConvertFormatType(PdfAStandardVersion pdfAStandardVersion)
		{
			switch (pdfAStandardVersion)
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
		/// Inverse of ConvertFormatType; a format without a PDF/A case comes back as PDF_A_1B.
		/// </summary>
		internal static PdfAStandardVersion ConvertFormatTypeBackward(PdfFormat format)
		{
			switch (format)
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
		/// Returns the shared options object, not a copy, so the format and log target are reset on
		/// every call for each document.
		/// </summary>
		internal PdfFormatConversionOptions GetConversionOptions(Document document)
		{
			if (PdfAVersion == PdfAStandardVersion.None)
			{
				// With no version chosen, the flavour the document declares is used, or PDF_A_1B
				// if it declares none.
				var flavour = document.FetchPdfaFlavour();
				_conversionOptions.Format = flavour != null ? (PdfFormat)flavour : PdfFormat.PDF_A_1B;
			}
			else
			{
				_conversionOptions.Format = ConvertFormatType(PdfAVersion);
			}

			// Both log targets are cleared first, so a log target from an earlier call never
			// carries over.
			_conversionOptions.LogFileName = null;
			_conversionOptions.LogStream = null;

			if (LogOutputSource != null)
			{
				// A log source of any other data type leaves logging off.
				switch (LogOutputSource.DataType)
				{
					case DataType.File:
						_conversionOptions.LogFileName = ((FileDataSource)LogOutputSource).Path;
						break;
					case DataType.Stream:
						_conversionOptions.LogStream = ((StreamDataSource)LogOutputSource).Data;
						break;
				}
			}

			return _conversionOptions;
		}
	}
}
