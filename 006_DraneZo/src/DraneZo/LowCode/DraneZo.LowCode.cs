/*
 * Collects input and output data sources (file paths or streams) and turns public settings into
 * internal option objects for PDF conversion and extraction. PdfAOptionsBase forwards most of its
 * properties to one PdfFormatConversionOptions instance, and BuildConversionOptions then fills in
 * that instance's target format and log target. PdfToDocOptions maps its save format and
 * conversion mode onto a DocSaveOptions. PdfExtractor.Process picks text or image extraction by
 * the runtime type of the options, loads each input as a Document, and adds string, stream or file
 * results to a ResultContainer. Everywhere, a data source is told apart by its DataType and then
 * cast to FileDataSource or StreamDataSource.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using DraneZo.Text;

namespace DraneZo.LowCode
{
	public abstract class PdfAOptionsBase : IPluginOptions, IConversionOptions
	{
		private PdfAStandardVersion pdfAVersion;

		private IDataSource logOutputSource;

		private readonly List<IDataSource> inputs = new List<IDataSource>();

		/// <summary>
		/// The single options object behind most properties below. Setters write into it straight
		/// away, and BuildConversionOptions returns this same instance rather than a new one.
		/// </summary>
		private readonly PdfFormatConversionOptions conversionOptions = PdfFormatConversionOptions.Default;

		public List<IDataSource> Inputs
		{
			get
			{
				return this.inputs;
			}
		}

		public void AddInput(IDataSource dataSource)
		{
			this.Inputs.Add(dataSource);
		}

		public PdfAStandardVersion PdfAVersion
		{
			get
			{
				return this.pdfAVersion;
			}
			set
			{
				this.pdfAVersion = value;
			}
		}

		public bool IsLowMemoryMode
		{
			get
			{
				return this.conversionOptions.IsLowMemoryMode;
			}
			set
			{
				this.conversionOptions.IsLowMemoryMode = value;
			}
		}

		public IDataSource LogOutputSource
		{
			get
			{
				return this.logOutputSource;
			}
			set
			{
				this.logOutputSource = value;
			}
		}

		public ConvertErrorAction ErrorAction
		{
			get
			{
				return this.conversionOptions.ErrorAction;
			}
			set
			{
				this.conversionOptions.ErrorAction = value;
			}
		}

		public ConvertSoftMaskAction SoftMaskAction
		{
			get
			{
				return this.conversionOptions.ConvertSoftMaskAction;
			}
			set
			{
				this.conversionOptions.ConvertSoftMaskAction = value;
			}
		}

		public PdfANonSpecificationFlags NonSpecificationFlags
		{
			get
			{
				return this.conversionOptions.NonSpecificationCases;
			}
		}

		public PdfASymbolicFontEncodingStrategy SymbolicFontEncodingStrategy
		{
			get
			{
				return this.conversionOptions.SymbolicFontEncodingStrategy;
			}
			set
			{
				this.conversionOptions.SymbolicFontEncodingStrategy = value;
			}
		}

		/// <summary>
		/// The getter reads only AlignText, but the setter also keeps AlignStrategy in step: true
		/// selects RestoreSegmentBounds and false selects None.
		/// </summary>
		public bool AlignText
		{
			get
			{
				return this.conversionOptions.AlignText;
			}
			set
			{
				this.conversionOptions.AlignText = value;
				this.conversionOptions.AlignStrategy = (value ? PdfFormatConversionOptions.SegmentAlignStrategy.RestoreSegmentBounds : PdfFormatConversionOptions.SegmentAlignStrategy.None);
			}
		}

		public PdfFormatConversionOptions.PuaProcessingStrategy PuaSymbolsProcessingStrategy
		{
			get
			{
				return this.conversionOptions.PuaTextProcessingStrategy;
			}
			set
			{
				this.conversionOptions.PuaTextProcessingStrategy = value;
			}
		}

		public bool OptimizeFileSize
		{
			get
			{
				return this.conversionOptions.OptimizeFileSize;
			}
			set
			{
				this.conversionOptions.OptimizeFileSize = value;
			}
		}

		public PdfFormatConversionOptions.RemoveFontsStrategy ExcludeFontsStrategy
		{
			get
			{
				return this.conversionOptions.ExcludeFontsStrategy;
			}
			set
			{
				this.conversionOptions.ExcludeFontsStrategy = value;
			}
		}

		public FontEmbeddingOptions FontEmbeddingOptions
		{
			get
			{
				return this.conversionOptions.FontEmbeddingOptions;
			}
		}

		public ToUnicodeProcessingRules UnicodeProcessingRules
		{
			get
			{
				return this.conversionOptions.UnicodeProcessingRules;
			}
			set
			{
				this.conversionOptions.UnicodeProcessingRules = value;
			}
		}

		public string IccProfileFileName
		{
			get
			{
				return this.conversionOptions.IccProfileFileName;
			}
			set
			{
				this.conversionOptions.IccProfileFileName = value;
			}
		}

		/// <summary>
		/// Maps each named PDF/A version to the matching PdfFormat. Any value without a case,
		/// SameAsDocument included, falls back to PDF_A_1B.
		/// </summary>
		private static PdfFormat ToPdfFormat(PdfAStandardVersion versionParam)
		{
			switch (versionParam)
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
			}
			return PdfFormat.PDF_A_1B;
		}

		/// <summary>
		/// Inverse of ToPdfFormat. A format that is not one of the PDF/A variants listed, for
		/// example a plain PDF format, comes back as PDF_A_1B.
		/// </summary>
		internal static PdfAStandardVersion ToStandardVersion(PdfFormat format)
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
			}
			return PdfAStandardVersion.PDF_A_1B;
		}

		/// <summary>
		/// Must run after all properties are set, because it writes Format and the log target into
		/// the shared options and returns that object. SameAsDocument takes the format from
		/// documentParam.hbyk(); when that returns null, PDF_A_1B is used.
		/// </summary>
		internal PdfFormatConversionOptions BuildConversionOptions(Document documentParam)
		{
			if (this.PdfAVersion == PdfAStandardVersion.SameAsDocument)
			{
				PdfFormat? actDocumentFormat = documentParam.hbyk();
				this.conversionOptions.Format = ((actDocumentFormat != null) ? actDocumentFormat.Value : PdfFormat.PDF_A_1B);
			}
			else
			{
				this.conversionOptions.Format = ToPdfFormat(this.PdfAVersion);
			}
			// Both log targets are cleared first so that a file or stream from an earlier build
			// does not carry over when LogOutputSource has since been set to null or changed type.
			this.conversionOptions.LogFileName = null;
			this.conversionOptions.LogStream = null;
			if (this.LogOutputSource != null)
			{
				// A source whose DataType is neither File nor Stream matches no case, so both log
				// targets stay null.
				switch (this.LogOutputSource.DataType)
				{
					case DataType.File:
						this.conversionOptions.LogFileName = ((FileDataSource)((object)this.LogOutputSource)).Path;
						break;
					case DataType.Stream:
						this.conversionOptions.LogStream = ((StreamDataSource)((object)this.LogOutputSource)).Data;
						break;
				}
			}
			return this.conversionOptions;
		}
	}
	/// <summary>
	/// Immutable result record. The constructor is internal, so only this assembly creates
	/// instances, while callers only read the three fields.
	/// </summary>
	public sealed class PdfAValidationResult
	{
		public readonly IDataSource DataSource;

		public readonly PdfAStandardVersion StandardVersion;

		public readonly bool IsValid;

		internal PdfAValidationResult(IDataSource dataSourceParam, PdfAStandardVersion standardVersionParam, bool isValidParam)
		{
			this.DataSource = dataSourceParam;
			this.StandardVersion = standardVersionParam;
			this.IsValid = isValidParam;
		}
	}
	public abstract class PdfConverterOptions : IPluginOptions, IConversionOptions, IOutputProvider
	{
		private List<IDataSource> inputs;

		private List<IDataSource> outputs;

		public abstract string OperationName { get; }

		internal PdfConverterOptions()
		{
			this.inputs = new List<IDataSource>();
			this.outputs = new List<IDataSource>();
		}

		public List<IDataSource> Inputs
		{
			get
			{
				return this.inputs;
			}
		}

		public void AddInput(IDataSource dataSource)
		{
			this.Inputs.Add(dataSource);
		}

		public List<IDataSource> Outputs
		{
			get
			{
				return this.outputs;
			}
		}

		public void AddOutput(IDataSource saveDataSource)
		{
			this.Outputs.Add(saveDataSource);
		}

		/// <summary>
		/// For a file input, opens a new read stream that the caller must dispose. For a stream
		/// input, returns the caller's own stream as given, without rewinding it. Any other
		/// DataType throws ArgumentException.
		/// </summary>
		internal Stream OpenInputStream(int index)
		{
			switch (this.Inputs[index].DataType)
			{
				case DataType.File:
					return File.OpenRead(((FileDataSource)this.Inputs[index]).Path);
				case DataType.Stream:
					return ((StreamDataSource)this.Inputs[index]).Data;
			}
			throw new ArgumentException("Input data");
		}

		/// <summary>
		/// File.Create creates the target file or truncates an existing one. A stream output is
		/// handed back unchanged, so writes go wherever its current position is.
		/// </summary>
		internal Stream OpenOutputStream(int index)
		{
			switch (this.Outputs[index].DataType)
			{
				case DataType.File:
					return File.Create(((FileDataSource)this.Outputs[index]).Path);
				case DataType.Stream:
					return ((StreamDataSource)this.Outputs[index]).Data;
			}
			throw new ArgumentException("Input data");
		}
	}
	public abstract class PdfExtractor : IPlugin, IDisposable
	{
		/// <summary>
		/// TextExtractorOptions is checked before ImageExtractorOptions. Any other options type
		/// throws InvalidOperationException rather than returning an empty container.
		/// </summary>
		public ResultContainer Process(IPluginOptions pdfExtractorOptions)
		{
			ResultContainer result = new ResultContainer();
			TextExtractorOptions textExtractOptions;
			if ((textExtractOptions = (pdfExtractorOptions as TextExtractorOptions)) != null)
			{
				this.ExtractText(((IConversionOptions)pdfExtractorOptions).Inputs, textExtractOptions, result);
				return result;
			}
			if (pdfExtractorOptions is ImageExtractorOptions)
			{
				this.ExtractImages(((IConversionOptions)pdfExtractorOptions).Inputs, result);
				return result;
			}
			throw new InvalidOperationException("This feature is not supported");
		}

		/// <summary>
		/// Returns null when the DataType is neither File nor Stream. ExtractText silently skips
		/// such sources, while ExtractImages throws.
		/// </summary>
		private Document LoadDocument(IDataSource dataSource)
		{
			Document result = null;
			switch (dataSource.DataType)
			{
				case DataType.File:
					result = new Document(((FileDataSource)dataSource).Path);
					break;
				case DataType.Stream:
					result = new Document(((StreamDataSource)dataSource).Data);
					break;
			}
			return result;
		}

		/// <summary>
		/// Produces one StringResult per loadable source, in input order. The using block disposes
		/// each Document before the next one is loaded.
		/// </summary>
		private void ExtractText(List<IDataSource> sources, TextExtractorOptions textOptions, ResultContainer results)
		{
			foreach (IDataSource source in sources)
			{
				Document actDocument = this.LoadDocument(source);
				if (actDocument != null)
				{
					using (Document document = actDocument)
					{
						document.hbxu(DocumentAction.ExtractText);
						// The formatting mode from the low-code options is cast numerically to the
						// Text namespace enum, so the two enums must keep matching values.
						TextAbsorber textAbsorber = new TextAbsorber(new TextExtractionOptions((Text.TextExtractionOptions.TextFormattingMode)textOptions.FormattingMode));
						textAbsorber.Visit(document);
						results.ResultCollection.Add(new StringResult(textAbsorber.Text));
					}
				}
			}
		}

		/// <summary>
		/// Zero-pads the number to at least three digits: 7 gives "007", 42 gives "042", 123 stays
		/// "123", and 1000 gives "1000". The prefix and the resource string come before the number,
		/// and the extension comes after it.
		/// </summary>
		private string BuildFileName(string prefix, int number, string extension)
		{
			return prefix + ResourceStrings.amnu(-292990248) + ((number < 10) ? "00" : ((number < 100) ? "0" : string.Empty)) + number.ToString() + extension;
		}

		private void ExtractImages(List<IDataSource> sources, ResultContainer results)
		{
			// Accepts one or two sources. The first is the PDF. An optional second must be a
			// FileDataSource naming an output directory, which is created if it does not exist.
			if (sources.Count < 1 || sources.Count > 2)
			{
				throw new ArgumentException("Sources", "args");
			}
			FileDataSource FileOption;
			if (sources.Count == 2)
			{
				if (sources[1].DataType != DataType.File || (FileOption = (sources[1] as FileDataSource)) == null)
				{
					throw new ArgumentException("Invalid second option", "args");
				}
				if (!Directory.Exists(FileOption.Path))
				{
					Directory.CreateDirectory(FileOption.Path);
				}
			}
			// With a single source, images go out as in-memory streams. With two sources, they are
			// written to files in the given directory.
			bool firstPolicy = sources.Count == 1;
			Document actDocument = this.LoadDocument(sources[0]);
			if (actDocument == null)
			{
				throw new ArgumentException("Invalid data source");
			}
			using (Document document = actDocument)
			{
				document.hbxu(DocumentAction.ExtractImages);
				ImagePlacementAbsorber imagePlacementAbsorber = new ImagePlacementAbsorber();
				document.Pages.Accept(imagePlacementAbsorber);
				// When no images are found, the container gets one StringResult message instead of
				// staying empty, so callers cannot assume every result is an image.
				if (imagePlacementAbsorber.ImagePlacements.Count == 0)
				{
					results.ResultCollection.Add(new StringResult("No images found"));
				}
				else if (firstPolicy)
				{
					foreach (ImagePlacement imagePlacement in imagePlacementAbsorber.ImagePlacements)
					{
						MemoryStream stream = new MemoryStream();
						imagePlacement.Image.Save(stream, ImageFormat.Png);
						// The stream is rewound after Save so that the consumer reads the PNG from
						// its first byte. The stream is left open for the consumer to own.
						stream.Position = 0;
						results.ResultCollection.Add(new StreamResult(stream));
					}
				}
				else
				{
					// Each file name begins with the directory plus the document's file name
					// without its extension. If that name is null, only the directory remains as
					// the prefix.
					string OutputPrefix = Path.Combine(((FileDataSource)sources[1]).Path, Path.GetFileNameWithoutExtension(document.FileName) ?? string.Empty);
					// The counter starts at 0, so the first image is numbered "000", and it
					// follows the order of ImagePlacements. FileMode.Create overwrites any earlier
					// files with the same names.
					int ImageCounter = 0;
					foreach (ImagePlacement imagePlacement2 in imagePlacementAbsorber.ImagePlacements)
					{
						string name = this.BuildFileName(OutputPrefix, ImageCounter, ".png");
						using (FileStream stream2 = new FileStream(name, FileMode.Create))
						{
							imagePlacement2.Image.Save(stream2, ImageFormat.Png);
						}
						results.ResultCollection.Add(new FileResult(name));
						ImageCounter++;
					}
				}
			}
		}

		public void Dispose()
		{
		}
	}
	public abstract class PdfExtractorOptions : IPluginOptions, IConversionOptions
	{
		private readonly List<IDataSource> inputs;

		private readonly string operationName;

		internal PdfExtractorOptions()
		{
			this.inputs = new List<IDataSource>();
		}

		public List<IDataSource> Inputs
		{
			get
			{
				return this.inputs;
			}
		}

		public void AddInput(IDataSource dataSource)
		{
			this.Inputs.Add(dataSource);
		}

		public virtual string OperationName
		{
			get
			{
				return this.operationName;
			}
		}
	}
	public abstract class PdfGeneratorOptions : IPluginOptions, IConversionOptions, IOutputProvider
	{
		private List<IDataSource> inputs;

		private List<IDataSource> outputs;

		internal PdfGeneratorOptions()
		{
			this.inputs = new List<IDataSource>();
			this.outputs = new List<IDataSource>();
		}

		/// <summary>
		/// Only the first input is checked. GetInputFilePath relies on this check: without it, an
		/// empty list or a stream input would make it throw on the index or the cast.
		/// </summary>
		internal bool HasFileInput()
		{
			return this.Inputs.Count >= 1 && this.Inputs[0] is FileDataSource;
		}

		internal string GetInputFilePath()
		{
			return ((FileDataSource)this.Inputs[0]).Path;
		}

		public List<IDataSource> Inputs
		{
			get
			{
				return this.inputs;
			}
		}

		public void AddInput(IDataSource dataSource)
		{
			this.Inputs.Add(dataSource);
		}

		public List<IDataSource> Outputs
		{
			get
			{
				return this.outputs;
			}
		}

		public void AddOutput(IDataSource saveDataSource)
		{
			this.Outputs.Add(saveDataSource);
		}
	}
	public sealed class PdfToDocOptions : PdfConverterOptions
	{
		private DocSaveOptions docSaveOptions;
		private DraneZo.LowCode.SaveFormat saveFormat;
		private DraneZo.LowCode.ConversionMode conversionMode;

		/// <summary>
		/// The fields are assigned directly here without calling the setters, so docSaveOptions
		/// keeps whatever Format and Mode a new DocSaveOptions starts with.
		/// </summary>
		public PdfToDocOptions()
		{
			this.docSaveOptions = new DocSaveOptions();
			this.saveFormat = SaveFormat.Doc;
			this.conversionMode = DraneZo.LowCode.ConversionMode.TextBox;
		}

		/// <summary>
		/// Unlike the parameterless constructor, this one goes through the setters, so
		/// docSaveOptions reflects the given format and mode.
		/// </summary>
		public PdfToDocOptions(SaveFormat format, DraneZo.LowCode.ConversionMode mode)
		{
			this.docSaveOptions = new DocSaveOptions();
			this.setSaveFormat(format);
			this.SetConversionMode(mode);
		}

		/// <summary>
		/// Returns the live instance. Later changes to SaveFormat or ConversionMode still show
		/// through a reference obtained earlier.
		/// </summary>
		internal DocSaveOptions GetDocSaveOptions()
		{
			return this.docSaveOptions;
		}

		public DraneZo.LowCode.SaveFormat SaveFormat
		{
			get
			{
				return this.saveFormat;
			}
			set
			{
				this.setSaveFormat(value);
			}
		}

		public DraneZo.LowCode.ConversionMode ConversionMode
		{
			get
			{
				return this.conversionMode;
			}
			set
			{
				this.SetConversionMode(value);
			}
		}

		public override string OperationName
		{
			get
			{
				return "Convert/PdfToDoc";
			}
		}

		/// <summary>
		/// The public value is stored before the switch, so an unmapped SaveFormat is still
		/// reported by the getter while docSaveOptions.Format stays as it was.
		/// </summary>
		private void setSaveFormat(DraneZo.LowCode.SaveFormat formatParam)
		{
			this.saveFormat = formatParam;
			switch (formatParam)
			{
				case SaveFormat.Doc:
					this.docSaveOptions.Format = DocSaveOptions.DocFormat.Doc;
					return;
				case SaveFormat.DocX:
					this.docSaveOptions.Format = DocSaveOptions.DocFormat.DocX;
					break;
				default:
					return;
			}
		}

		/// <summary>
		/// Works the same way as setSaveFormat: the mode is always stored, but docSaveOptions.Mode
		/// changes only for TextBox, Flow and EnhancedFlow.
		/// </summary>
		private void SetConversionMode(DraneZo.LowCode.ConversionMode conversionModeParam)
		{
			this.conversionMode = conversionModeParam;
			switch (conversionModeParam)
			{
				case DraneZo.LowCode.ConversionMode.TextBox:
					this.docSaveOptions.Mode = DocSaveOptions.RecognitionMode.Textbox;
					return;
				case DraneZo.LowCode.ConversionMode.Flow:
					this.docSaveOptions.Mode = DocSaveOptions.RecognitionMode.Flow;
					return;
				case DraneZo.LowCode.ConversionMode.EnhancedFlow:
					this.docSaveOptions.Mode = DocSaveOptions.RecognitionMode.EnhancedFlow;
					return;
				default:
					return;
			}
		}
	}
}
