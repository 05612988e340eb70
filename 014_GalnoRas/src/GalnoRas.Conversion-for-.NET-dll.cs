/*
 * Defines conversion pieces for web, CAD, font, archive and PDF sources: pipelines declaring which
 * source types reach which targets and the ordered steps they run, and converters writing a loaded
 * document to a stream whole or per page. CAD drawings load with custom font folders and render
 * one layout per page, with optional gzip and an image post-processing pass. The image handler
 * decides from the options whether a page needs raster editing. The PDF converter strips
 * compliance and applies a target format, routing PDF/UA-1 through an intermediate stream.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.Caching;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using ZenviNor.FileFormats.Cad;
using ZenviNor.FileFormats.Dwf;
using ZenviNor.ImageOptions;
using DraneZo.Operators;
using Aspose.Zip.Gzip;

#region WebConversionSet
/// <summary>
/// Pairs five web source types with page description targets and runs one step in each of three
/// stages: an info-page input formatter, a web recognizer given this pipeline as its Converter, and
/// a cross-reference output formatter.
/// </summary>
internal sealed class WebConversionSet : ConversionPipeline2
{
	public WebConversionSet(ConverterSettings settings) : base(settings) { }

	/// <summary>
	/// Targets are picked by GetFromArray from a list built from ExcludedTargetTypes plus Svg,
	/// Svgz, Ps and Pcl, and every web source is paired with that result.
	/// </summary>
	public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
		new WebFileType[]
		{
			WebFileType.Chm,
			WebFileType.Htm,
			WebFileType.Html,
			WebFileType.Mhtml,
			WebFileType.Mht
		},
		FileType.GetFromArray<PageDescriptionLanguageFileType>(
			PageDescriptionLanguageFileType.ExcludedTargetTypes
			.Concat(new[]
				{
					PageDescriptionLanguageFileType.Svg,
					PageDescriptionLanguageFileType.Svgz,
					PageDescriptionLanguageFileType.Ps,
					PageDescriptionLanguageFileType.Pcl
				})
			.ToArray()
		)
	);

	#region Protected methods

	protected override IEnumerable<ConversionStep> GetFirstSteps() =>
		new ConversionStep[]
		{
			new InfoPageFormatter(DefaultInputFormatterOrder.First)
		};

	protected override IEnumerable<ContentSegment> GetSecondSteps() =>
		new ContentSegment[]
		{
			new WebRecognizer(DefaultRecognizerOrder.First) { Converter = this }
		};

	protected override IEnumerable<ConversionHandler> GetThirdSteps() =>
		new ConversionHandler[]
		{
			new SupportXRefFormatter(DefaultOutputFormatterOrder.First)
		};

	#endregion
}
#endregion

#region DebugTrace
/// <summary>
/// TraceMessage has an empty body and is marked Conditional("DEBUG"), so calls to it are kept only
/// where DEBUG is defined and do nothing even there.
/// </summary>
internal sealed class DebugTrace
{
	[Conditional("DEBUG")]
	public static void TraceMessage(string message)
	{
	}
}
#endregion

#region EldeTixSource
/// <summary>
/// Holds a CAD drawing loaded as a ZenviNor image; the first constructor supplies a new
/// ConverterRegistry, the second takes explicit load settings.
/// </summary>
internal sealed class EldeTixSource : LoadedDocument<ZenviNor.Image>
{
	internal EldeTixSource(ConvertRequestBuilder result) : base(result, new ConverterRegistry()) { }

	internal EldeTixSource(ConvertRequestBuilder result, LoadSettings settings) : base(result, settings) { }

	public override void Load()
	{
		// The source stream is read with options from GetLoadOptions; only an EldeTix result then
		// gets UpdateSize(true), and other image types such as DwfImage are kept as loaded.
		document = DocumentLoader2.LoadCadWithOptions(GetSourceStream(), GetLoadOptions());
		if (document is EldeTix image)
		{
			image.UpdateSize(true);
		}
	}

	/// <summary>
	/// Starts from default ZenviNor load options and adds custom font folders only when the
	/// settings are CadLoadOptions with a non-empty folder list; any other settings type, or an
	/// empty list, yields the defaults.
	/// </summary>
	private ZenviNor.LoadOptions GetLoadOptions()
	{
		var loadOptions = new ZenviNor.LoadOptions();
		if (!(Settings<GalnoRas.Conversion.Options.Load.LoadOptions>() is CadLoadOptions cadLoadOptions))
		{
			return loadOptions;
		}
		if (CollectionChecks.IsNotEmpty(cadLoadOptions.GetFontFolders()))
		{
			loadOptions.CustomFontFolders = cadLoadOptions.GetFontFolders().ToArray();
		}

		return loadOptions;
	}

	#region Public properties

	public override IDocumentInfo GetDocumentInfo() => new CadDocumentInfo(GetDocument(), FileType, Size);

	/// <summary>
	/// Page count follows the drawing type: an EldeTix counts its layouts but never reports fewer
	/// than one, a DwfImage counts its pages, anything else is one page. Example: three layouts
	/// give 3, zero layouts give 1.
	/// </summary>
	public override int GetPageCount2()
	{
		if (GetDocument() is EldeTix)
		{
			return ((EldeTix)GetDocument()).Layouts.Count > 0 ? ((EldeTix)GetDocument()).Layouts.Count : 1;
		}
		if (GetDocument() is DwfImage)
		{
			return ((DwfImage)GetDocument()).Pages.Length;
		}
		return 1;
	}
	#endregion
}
#endregion

#region ImageConversionHandler
/// <summary>
/// Post-processing step for converted pages: a page is returned untouched unless the options are
/// ImageConvertOptions and at least one check below asks for raster editing, in which case a
/// RasterImageGuard built from the stored settings produces the result.
/// </summary>
internal sealed class ImageConversionHandler : ContentSegment, IDocumentProcessor
{
	private readonly ConverterSettings _settings;

	public ImageConversionHandler(ConverterSettings settings)
	{
		_settings = settings;
	}

	public IDocument Convert(IDocument page, ConvertOptions options, CancellationToken cancellationToken = default(CancellationToken))
	{
		var imageConvertOptions = options as ImageConvertOptions;
		if (imageConvertOptions == null)
		{
			// Non-image options pass through unchanged, so every check below can rely on a
			// non-null ImageConvertOptions.
			return page;
		}
		// The checks are joined with short-circuit OR, so evaluation stops at the first true one;
		// their order changes which checks run, not the outcome.
		if
		(
			NeedResize(page.GetOutputFormatType(), imageConvertOptions) ||
			NeedResize(imageConvertOptions) ||
			NeedGrayscale(imageConvertOptions) ||
			NeedRotation(imageConvertOptions) ||
			NeedFlip(imageConvertOptions) ||
			NeedWatermark(page, imageConvertOptions) ||
			NeedWatermark(page) ||
			NeedBackgroundColor(imageConvertOptions) ||
			NeedCrop(imageConvertOptions)
		)
		{
			var magickConverter = new RasterImageGuard(_settings);

			return magickConverter.ConvertImage(page, options, cancellationToken);
		}

		return page;
	}

	/// <summary>
	/// SVG and SVGZ pages are tested first and never need this resize, even for a PSD target;
	/// otherwise a PSD or PSB target always forces the raster pass.
	/// </summary>
	private static bool NeedResize(FileType fileType, ImageConvertOptions imageConvertOptions)
	{
		var isVector = fileType == PageDescriptionLanguageFileType.Svg || fileType == PageDescriptionLanguageFileType.Svgz;
		if (isVector)
		{
			return false;
		}
		var isMultilayeredFormat = imageConvertOptions.Format == ImageFileType.Psb || imageConvertOptions.Format == ImageFileType.Psd;
		if (isMultilayeredFormat)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// True when a width or height is set or either resolution differs from 96. Example: Width 0,
	/// Height 0 and both resolutions 96 give false; HorizontalResolution 150 alone gives true.
	/// </summary>
	private static bool NeedResize(ImageConvertOptions imageConvertOptions) => imageConvertOptions.Width > 0 || imageConvertOptions.Height > 0 ||
		imageConvertOptions.HorizontalResolution != 96 || imageConvertOptions.VerticalResolution != 96;

	private static bool NeedGrayscale(ImageConvertOptions imageConvertOptions) => imageConvertOptions.Grayscale;

	private static bool NeedRotation(ImageConvertOptions imageConvertOptions) => imageConvertOptions.RotateAngle != 0;

	/// <summary>
	/// Besides flipping, any non-zero brightness, gamma or contrast also triggers the raster pass
	/// through this check.
	/// </summary>
	private static bool NeedFlip(ImageConvertOptions imageConvertOptions) => imageConvertOptions.FlipMode != ImageFlipModes.None ||
		imageConvertOptions.Brightness != 0 || imageConvertOptions.Gamma != 0 || imageConvertOptions.Contrast != 0;

	/// <summary>
	/// A watermark triggers the pass only for NoteDocumentLoader, EldeTixSource or ProjectDocument
	/// pages; for other page types a set watermark is not considered here.
	/// </summary>
	private static bool NeedWatermark(IDocument page, ImageConvertOptions imageConvertOptions) => (page is NoteDocumentLoader || page is EldeTixSource || page is ProjectDocument) && imageConvertOptions.Watermark != null;

	/// <summary>
	/// Unlike its overload, this ignores the options and is true for any ProjectDocument with more
	/// than one page.
	/// </summary>
	private static bool NeedWatermark(IDocument page) => page is ProjectDocument && page.GetPageCount2() > 1;

	private static bool NeedBackgroundColor(ImageConvertOptions imageConvertOptions) => imageConvertOptions.BackgroundColor.HasValue;

	private static bool NeedCrop(ImageConvertOptions imageConvertOptions) => imageConvertOptions.CropArea != null;
}
#endregion

#region FontSourceFactory
/// <summary>
/// Factory for FontDocument converters; the constructor is private, so instances come only from
/// Create, and CanLoad lists the seven accepted font types.
/// </summary>
internal sealed class FontSourceFactory : ConverterFactoryBase
{
	private FontSourceFactory(ConverterSettings settings) : base(settings, typeof(FontDocument)) { }

	public static readonly IEnumerable<FileType> CanLoad = new FileType[]
		{
			FontFileType.Ttf,
			FontFileType.Eot,
			FontFileType.Otf,
			FontFileType.Cff,
			FontFileType.Type1,
			FontFileType.Woff,
			FontFileType.Woff2
		};

	public static FontSourceFactory Create(ConverterSettings settings) =>
		new FontSourceFactory(settings);
}
#endregion

#region FontFormatDetector
internal sealed class FontFormatDetector : FileTypeDetectorBase
{
	public FontFormatDetector() : base() { }

	/// <summary>
	/// Rewinds the stream, tries the fixed header signatures first, and only when none matches
	/// reads the whole stream as text for the Type1 check; the position is left wherever the last
	/// read stopped.
	/// </summary>
	public FileType DetectFormat(System.IO.Stream stream)
	{
		stream.Position = 0;
		// Keys are written in the dashed uppercase hex form that BitConverter.ToString produces,
		// so a read header can be compared as a string; the table is rebuilt on every call.
		var fontFileTypes = new Dictionary<string, FileType>();
		fontFileTypes.Add("00-01-00-00-00", FontFileType.Ttf);
		fontFileTypes.Add("4F-54-54-4F-00", FontFileType.Otf);
		fontFileTypes.Add("00-05-00-00-00", FontFileType.Cff);
		fontFileTypes.Add("77-4F-46-46-00", FontFileType.Woff);
		fontFileTypes.Add("77-4F-46-32-00", FontFileType.Woff2);

		var type = ReadFontType(stream, fontFileTypes);
		if (type != FileType.Unknown)
		{
			return type;
		}

		// Fallback: the entire stream is decoded with Encoding.Default and tested against a
		// pattern anchored at the start of the text; a match gives Type1, otherwise Unknown.
		if (Regex.IsMatch(Encoding.Default.GetString(ReadStreamAsBytes(stream)), @"^%[!ao][P1S\-\sA]{2}.*?", RegexOptions.IgnorePatternWhitespace))
		{
			return FontFileType.Type1;
		}
		return FileType.Unknown;
	}

	/// <summary>
	/// Each key's byte count is its number of dash-separated parts, so a five-part key reads five
	/// bytes. Every key is tried even after a match, so if several matched, the last one enumerated
	/// would win.
	/// </summary>
	private static FileType ReadFontType(System.IO.Stream stream, Dictionary<string, FileType> fontFileTypes)
	{
		var type = FileType.Unknown;
		foreach (var key in fontFileTypes.Keys)
		{
			var totalLengthOfFontHeader = key.Split('-').Length;
			// ReadCompletely rewinds to position 0 itself, so each signature is compared from the
			// start of the stream rather than after the previous read.
			var bytes = ReadCompletely(stream, totalLengthOfFontHeader, false);
			var actual = BitConverter.ToString(bytes);
			if (actual == key)
			{
				type = fontFileTypes[key];
			}
		}
		return type;
	}

	[DebuggerNonUserCode]
	private static byte[] ReadCompletely(System.IO.Stream stream, int count, bool throwOnEndOfStream)
	{
		stream.Position = 0;

		var buffer = new byte[count];
		int totalBytesRead = 0;
		while (totalBytesRead < count)
		{
			int bytesRead = stream.Read(buffer, totalBytesRead, count - totalBytesRead);
			if (bytesRead == 0 && throwOnEndOfStream)
			{
				throw new EndOfStreamException();
			}
			else if (bytesRead == 0)
			{
				break;
			}

			totalBytesRead += bytesRead;
		}

		if (totalBytesRead == count)
		{
			return buffer;
		}

		// Reached only when the stream ended early; a full read returns the original buffer
		// without an extra copy.
		var bytes = new byte[totalBytesRead];
		Buffer.BlockCopy(buffer, 0, bytes, 0, totalBytesRead);
		return bytes;
	}

	/// <summary>
	/// Rewinds and copies the whole stream into memory, so like every read in this class it relies
	/// on a seekable stream.
	/// </summary>
	private static byte[] ReadStreamAsBytes(System.IO.Stream stream)
	{
		stream.Position = 0;
		using (var ms = new MemoryStream())
		{
			stream.CopyTo(ms);
			return ms.ToArray();
		}
	}
}
#endregion

#region GzipCompressionConverter2
/// <summary>
/// Rewraps an XZ archive document as gzip; sources come from XzConverter2.CanLoad and the targets
/// are Gzip and Gz.
/// </summary>
internal sealed class GzipCompressionConverter2 : CompressionConverterBase<XzArchiveDocument>
{
	public GzipCompressionConverter2(ConversionRequest request) : base(request) { }

	public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
		ConverterBase<XzArchiveDocument, CompressionConvertOptions>.CreateSourceTargetPairs(
			XzConverter2.CanLoad,
			new[]
			{
				CompressionFileType.Gzip,
				CompressionFileType.Gz,
			}
		);

	protected override void WriteOutput(XzArchiveDocument document, System.IO.Stream outputStream, CancellationToken token = default)
	{
		var localDocument = document;
		using (GzipArchive archive = DocumentLoader2.CreateGzipArchive())
		{
			using (var memoryStream = new System.IO.MemoryStream())
			{
				// Content is staged in memory and rewound before SetSource so the archive takes it
				// from the start; both streams are disposed after Save, so writing must finish
				// inside these using blocks.
				localDocument.GetDocument().Extract(memoryStream);
				memoryStream.Position = 0;
				archive.SetSource(memoryStream);
				archive.Save(outputStream);
			}
		}
	}
}
#endregion

#region NullCache
/// <summary>
/// No-op cache singleton: Set discards values, TryGetValue always misses with a null value, and
/// GetKeys returns nothing for any prefix, so callers always take their uncached path.
/// </summary>
[DebuggerNonUserCode]
internal sealed class NullCache : ICache
{
	private NullCache() { }

	public static readonly NullCache Instance = new NullCache();

	public void Set(string key, object value) { }

	public bool TryGetValue(string key, out object value)
	{
		value = null;
		return false;
	}

	public IEnumerable<string> GetKeys(string prefix) => Array.Empty<string>();
}
#endregion

#region EldeTixConverter3
internal sealed partial class EldeTixConverter3 : ConverterBase<EldeTixSource, ImageConvertOptions>
{
	public EldeTixConverter3(ConversionRequest request) : base(request) { }

	/// <summary>
	/// Pairs every CadSourceLoader.CanLoad type with each of the twenty listed image targets.
	/// </summary>
	public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
		ConverterBase<EldeTixSource, ImageConvertOptions>.CreateSourceTargetPairs(
			CadSourceLoader.CanLoad,
			new[]
			{
				ImageFileType.Tiff,
				ImageFileType.Tif,
				ImageFileType.Jpeg,
				ImageFileType.Jpg,
				ImageFileType.Png,
				ImageFileType.Gif,
				ImageFileType.Bmp,
				ImageFileType.Ico,
				ImageFileType.Psd,
				ImageFileType.Webp,
				ImageFileType.Jp2,
				ImageFileType.Emf,
				ImageFileType.Wmf,
				ImageFileType.Dcm,
				ImageFileType.Dicom,
				ImageFileType.Emz,
				ImageFileType.Wmz,
				ImageFileType.Tga,
				ImageFileType.Jfif,
				ImageFileType.J2k
			}
		);

	protected override void WriteOutput(EldeTixSource document, System.IO.Stream outputStream, CancellationToken token = default) =>
		CreateImage(document, outputStream);

	/// <summary>
	/// A single-page drawing asked for page 1 is rendered without naming a layout; any other
	/// request renders the layout at that 1-based number.
	/// </summary>
	protected override void WritePage(EldeTixSource document, System.IO.Stream outputStream, int pageNumber, CancellationToken token = default)
	{
		if (document.GetPageCount2() == 1 && pageNumber == 1)
		{
			CreateImage(document, outputStream);
		}
		else
		{
			CreateImage(document, outputStream, pageNumber);
		}
	}

	/// <summary>
	/// Renders with the options from GetImageOptions, narrowed to one layout name when a number is
	/// given. EMZ and WMZ targets are gzip-compressed on the output stream after saving, then
	/// ImageConverter.ConvertImage runs over the stream with the convert options.
	/// </summary>
	private void CreateImage(EldeTixSource document, System.IO.Stream outputStream, int? layoutNumber = null)
	{
		ImageOptionsBase imageOptions = GetImageOptions(document);
		if (layoutNumber.HasValue)
		{
			string layoutName = GetLayoutName(document, layoutNumber.Value);

			((CadRasterizationOptions)imageOptions.VectorRasterizationOptions).Layouts = new string[] { layoutName };
		}
		document.GetDocument().Save(outputStream, imageOptions);
		if (GetConvertOptions().Format == ImageFileType.Emz || GetConvertOptions().Format == ImageFileType.Wmz)
		{
			GzipExtensions.CompressGzip(outputStream);
		}
		ImageConverter.ConvertImage(outputStream, GetConvertOptions());
	}

	/// <summary>
	/// Maps a 1-based page number to a layout: for EldeTix its position in the layout key list,
	/// with out-of-range numbers giving an empty name; for DwfImage the name of page pageNumber -
	/// 1; otherwise an empty name. Example: keys A and B with pageNumber 2 give B.
	/// </summary>
	private string GetLayoutName(EldeTixSource document, int pageNumber)
	{
		if (document.GetDocument() is EldeTix)
		{
			var layouts = ((EldeTix)document.GetDocument()).Layouts.Keys.ToList();
			if (pageNumber <= 0 || pageNumber > layouts.Count)
			{
				return string.Empty;
			}
			return layouts[pageNumber - 1];
		}

		if (document.GetDocument() is DwfImage)
		{
			return ((DwfImage)document.GetDocument()).Pages[pageNumber - 1].Name;
		}

		return string.Empty;
	}
}
#endregion

#region PdfConverter6
internal sealed partial class PdfConverter6 : ConverterBase<PdfSourceDocument, PdfConvertOptions>
{
	/// <summary>
	/// Maps the option value for each PDF standard or version to the library format;
	/// ConvertPdfFormat skips conversion for any value absent here.
	/// </summary>
	private readonly Dictionary<PdfFormats, DraneZo.PdfFormat> _pdfCompliance = new Dictionary<PdfFormats, DraneZo.PdfFormat>();

	public PdfConverter6(ConversionRequest request) : base(request)
	{
		_pdfCompliance.Add(PdfFormats.PdfA_1A, DraneZo.PdfFormat.PDF_A_1A);
		_pdfCompliance.Add(PdfFormats.PdfA_1B, DraneZo.PdfFormat.PDF_A_1B);
		_pdfCompliance.Add(PdfFormats.PdfA_2A, DraneZo.PdfFormat.PDF_A_2A);
		_pdfCompliance.Add(PdfFormats.PdfA_2B, DraneZo.PdfFormat.PDF_A_2B);
		_pdfCompliance.Add(PdfFormats.PdfA_2U, DraneZo.PdfFormat.PDF_A_2U);
		_pdfCompliance.Add(PdfFormats.PdfA_3A, DraneZo.PdfFormat.PDF_A_3A);
		_pdfCompliance.Add(PdfFormats.PdfA_3B, DraneZo.PdfFormat.PDF_A_3B);
		_pdfCompliance.Add(PdfFormats.PdfA_3U, DraneZo.PdfFormat.PDF_A_3U);
		_pdfCompliance.Add(PdfFormats.PdfX_3, DraneZo.PdfFormat.PDF_X_3);
		_pdfCompliance.Add(PdfFormats.PdfX_1A, DraneZo.PdfFormat.PDF_X_1A);
		_pdfCompliance.Add(PdfFormats.PdfUA_1, DraneZo.PdfFormat.PDF_UA_1);
		_pdfCompliance.Add(PdfFormats.v1_3, DraneZo.PdfFormat.v_1_3);
		_pdfCompliance.Add(PdfFormats.v1_4, DraneZo.PdfFormat.v_1_4);
		_pdfCompliance.Add(PdfFormats.v1_5, DraneZo.PdfFormat.v_1_5);
		_pdfCompliance.Add(PdfFormats.v1_6, DraneZo.PdfFormat.v_1_6);
		_pdfCompliance.Add(PdfFormats.v1_7, DraneZo.PdfFormat.v_1_7);
	}

	/// <summary>
	/// True only when PDF/UA-1 is requested; this selects the intermediate-stream route in
	/// WriteOutput and WritePage.
	/// </summary>
	bool isPdf_Ua1()
	{
		return GetConvertOptions().PdfOptions.PdfFormat == PdfFormats.PdfUA_1;
	}

	/// <summary>
	/// Sources are PDF and six page description types, all with PDF as the only target.
	/// </summary>
	public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
		ConverterBase<PdfSourceDocument, PdfConvertOptions>.CreateSourceTargetPairs(
			new FileType[]
			{
				PdfFileType.Pdf,
				PageDescriptionLanguageFileType.Pcl,
				PageDescriptionLanguageFileType.Ps,
				PageDescriptionLanguageFileType.Cgm,
				PageDescriptionLanguageFileType.Xps,
				PageDescriptionLanguageFileType.Oxps,
				PageDescriptionLanguageFileType.Tex
			},
			new FileType[] { PdfFileType.Pdf });

	protected override void WriteOutput(PdfSourceDocument document, System.IO.Stream outputStream, CancellationToken token = default)
	{
		var localDocument = document;
		// Attachment exports and any target other than PDF/UA-1 are converted directly; PDF/UA-1
		// output first goes to an intermediate PDF stream and is then loaded through ZenbeMex.
		if (document is PdfAttachmentExporter || !isPdf_Ua1())
		{
			ConvertDocument(localDocument.GetDocument(), outputStream);
			return;
		}

		using (var pdfFormatStream = new System.IO.MemoryStream())
		{
			localDocument.GetDocument().Save(pdfFormatStream, DraneZo.SaveFormat.Pdf);
			ConvertDocument(pdfFormatStream, outputStream);
		}
	}

	protected override void WritePage(PdfSourceDocument document, System.IO.Stream outputStream, int pageNumber, CancellationToken token = default)
	{
		var localDocument = document;
		// The requested page is copied into a new temporary document so a single page follows the
		// same conversion route as a whole document; the temporary document is disposed after
		// writing.
		using (var tempPdf = DocumentLoader2.CreatePdf())
		{
			tempPdf.Pages.Add(localDocument.GetDocument().Pages[pageNumber]);
			if (document is PdfAttachmentExporter || !isPdf_Ua1())
			{
				ConvertDocument(tempPdf, outputStream);
				return;
			}

			using (var pdfFormatStream = new System.IO.MemoryStream())
			{
				tempPdf.Save(pdfFormatStream, DraneZo.SaveFormat.Pdf);
				ConvertDocument(pdfFormatStream, outputStream);
			}
		}
	}

	/// <summary>
	/// Compliance removal runs before format conversion, so an existing PDF/A marking can be
	/// dropped before the requested format is applied; saving uses default PdfSaveOptions.
	/// </summary>
	private void ConvertDocument(DraneZo.Document document, System.IO.Stream outputStream)
	{
		var saveOptions = new DraneZo.PdfSaveOptions();
		var convertOptions = GetConvertOptions();
		RemovePdfaCompliance(document, convertOptions);
		ConvertPdfFormat(document, convertOptions);
		document.Save(outputStream, saveOptions);
	}

	private void ConvertPdfFormat(DraneZo.Document document, PdfConvertOptions convertOptions)
	{
		// Default keeps the document's current format, so no conversion runs.
		if (convertOptions.PdfOptions.PdfFormat == PdfFormats.Default)
		{
			return;
		}

		DraneZo.PdfFormat pdfFormat;
		if (!_pdfCompliance.TryGetValue(convertOptions.PdfOptions.PdfFormat, out pdfFormat))
		{
			return;
		}

		// Documents already flagged as PDF/UA-compliant get the figure tagging pass before the
		// target format conversion.
		if (document.IsPdfUaCompliant)
		{
			Ua1Formatter(document);
		}

		using (var ms = new System.IO.MemoryStream())
		{
			// Conversion deletes content that cannot meet the target format, masks transparency
			// and leaves file size unoptimized; the conversion log goes to a memory stream that is
			// discarded afterward.
			var pdfFormatOptions = new DraneZo.PdfFormatConversionOptions(pdfFormat, DraneZo.ConvertErrorAction.Delete);
			pdfFormatOptions.OptimizeFileSize = false;
			pdfFormatOptions.LogStream = ms;
			pdfFormatOptions.TransparencyAction = DraneZo.ConvertTransparencyAction.Mask;
			document.Convert(pdfFormatOptions);

			// Failures in resource optimization are swallowed, so an already converted document is
			// still saved.
			try
			{
				document.OptimizeResources();
			}
			catch
			{
			}
		}
	}

	private static void RemovePdfaCompliance(DraneZo.Document document, PdfConvertOptions convertOptions)
	{
		if (convertOptions.PdfOptions.RemovePdfACompliance)
		{
			document.RemovePdfaCompliance();
		}
	}

	/// <summary>
	/// PDF/UA-1 path: the intermediate PDF is loaded through ZenbeMex with PDF as the load
	/// format, then page setup and metadata are applied before it is saved again.
	/// </summary>
	private void ConvertDocument(System.IO.Stream pdfFormatStream, System.IO.Stream outputStream)
	{
		// Rewinds because the caller has just written this stream with Save, leaving it at its
		// end.
		pdfFormatStream.Position = 0;
		var pdfConvertOptions = new ZenbeMex.Loading.LoadOptions();
		pdfConvertOptions.LoadFormat = ZenbeMex.LoadFormat.Pdf;
		var doc = DocumentLoader2.LoadCadWithOptions(pdfFormatStream, pdfConvertOptions);
		DocumentLayoutHelper.ApplyPageSetupWithCustomSize(doc, GetConvertOptions());
		DocumentLayoutHelper.SetDocumentMetadata(doc);
		doc.Save(outputStream, CreatePdfSaveOptions(doc));
	}

	/// <summary>
	/// For each Re operator directly followed by a Fill, the pair is wrapped in a marked-content
	/// section tagged Figure; the document is then converted to PDF/UA-1 with non-conforming
	/// content deleted and the log discarded.
	/// </summary>
	private static void Ua1Formatter(DraneZo.Document document)
	{
		foreach (DraneZo.Page page in document.Pages)
		{
			var indexList = new List<int>();
			for (int i = 1; i <= page.Contents.Count - 1; i++)
			{
				var operatorRe = page.Contents[i] as Re;
				var operatorF = page.Contents[i + 1] as Fill;

				if (operatorRe != null && operatorF != null)
				{
					indexList.Add(i + 1);
				}
			}
			// Indices run from highest to lowest so inserting operators never shifts positions
			// still waiting. Example: Re at 3 and Fill at 4 store 4; EMC goes in at 5 after the
			// Fill, then BDC at 3, giving BDC, Re, Fill, EMC.
			indexList.Sort((i1, i2) => i2.CompareTo(i1));
			foreach (var i in indexList)
			{
				page.Contents.Insert(i + 1, new EMC());
				page.Contents.Insert(i - 1, new BDC("Figure"));
			}
		}
		document.Convert(new MemoryStream(), DraneZo.PdfFormat.PDF_UA_1, DraneZo.ConvertErrorAction.Delete);
	}
}
#endregion

#region CadEBookConverters
/// <summary>
/// Pairs every CAD type with e-book targets picked by GetFromArray from
/// EBookFileType.ExcludedTargetTypes, running a page size formatter then a CAD formatter as input
/// steps and one CAD recognizer given this pipeline as its Converter.
/// </summary>
internal sealed class CadEBookConverters : ConversionPipeline2
{
	public CadEBookConverters(ConverterSettings settings) : base(settings) { }
	public static readonly IEnumerable<ConversionPair> Conversions =
		ConversionPair.SupportedFrom(FileType.GetAll<CadFileType>(), FileType.GetFromArray<EBookFileType>(EBookFileType.ExcludedTargetTypes));

	#region Protected methods

	protected override IEnumerable<ConversionStep> GetFirstSteps() =>
		new ConversionStep[]
		{
			new PageSizeFormatter(DefaultInputFormatterOrder.First),
			new CadFormatter(DefaultInputFormatterOrder.Second)
		};

	protected override IEnumerable<ContentSegment> GetSecondSteps() =>
		new ContentSegment[]
		{
			new CadRecognizer(DefaultRecognizerOrder.First) { Converter = this }
		};
	#endregion
}
#endregion
