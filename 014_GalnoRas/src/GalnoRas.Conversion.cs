/*
 * Gathers several unrelated pieces of the conversion layer. Word-processing pages become image
 * save options, and a document type lazily loads its content from a request stream and later
 * disposes it. A pipeline step strips comments by file category, and barcode parameters are parsed
 * from strings. Converters export XBRL, repack archives as XZ, and reject unsupported pairs. Most
 * types are used through base-class hooks: a base converter or pipeline calls the overridden
 * WriteOutput, WritePage, CreateSaveOptions or Get*Steps methods, and documents are reached
 * through GetDocument.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using Words = ZenbeMex;
using Slides = Aspose.Slides;
using Generation = Aspose.BarCode.Generation;
using Drawing = System.Drawing;

internal sealed partial class ImageSaveConverter : ImageConverterBase<Words.Document, Words.Saving.ImageSaveOptions>
{
    public ImageSaveConverter(LoadOptions loadOptions) : base(loadOptions)
    {
    }

    /// <summary>
    /// Builds a format-to-factory map on every call, picks the factory for options.Format, then
    /// applies the shared background colour and resolution. A format missing from the map gets
    /// plain PNG options, so no format causes an error here.
    /// </summary>
    public override Words.Saving.ImageSaveOptions CreateSaveOptions(Words.Document document, ConvertOptions convertOptions)
    {
        // The cast throws InvalidCastException when the caller passes ConvertOptions that are not
        // ImageConvertOptions.
        var options = (ImageConvertOptions)convertOptions;
        var dictionary = new Dictionary<ImageFileType, Func<ImageConvertOptions, Words.Saving.ImageSaveOptions>>();
        dictionary.Add(ImageFileType.Bmp, CreateBmpOptions);
        dictionary.Add(ImageFileType.Jpg, CreateJpegOptions);
        // Jpg and Jpeg share one factory, as do Tif and Tiff, so both spellings give identical
        // output settings.
        dictionary.Add(ImageFileType.Jpeg, CreateJpegOptions);
        dictionary.Add(ImageFileType.Png, CreatePngOptions);
        dictionary.Add(ImageFileType.Tif, CreateTiffOptions);
        dictionary.Add(ImageFileType.Tiff, CreateTiffOptions);
        // The GIF factory delegate is created on the first call and kept in a static field, so
        // later calls reuse the same delegate instead of allocating a new one.
        dictionary.Add(ImageFileType.Gif, DelegateCache.GifFactory ?? (DelegateCache.GifFactory = DelegateCache.Instance.CreateGifOptions));
        dictionary.Add(ImageFileType.Webp, CreateWebpOptions);
        dictionary.Add(ImageFileType.Emf, CreateEmfOptions);
        // Emz gets the same EMF save options as Emf; this method sets nothing specific to the
        // compressed variant.
        dictionary.Add(ImageFileType.Emz, CreateEmfOptions);
        var imageSaveOptions = dictionary.ContainsKey(options.Format) ? dictionary[options.Format](options) : new Words.Saving.ImageSaveOptions(Words.SaveFormat.Png);
        if (options.BackgroundColor.HasValue)
        {
            imageSaveOptions.PaperColor = options.BackgroundColor.Value;
        }

        // The save options hold one resolution, so the larger of the two axes wins: 150 horizontal
        // and 300 vertical gives 300.
        imageSaveOptions.Resolution = (float)Math.Max(options.HorizontalResolution, options.VerticalResolution);
        return imageSaveOptions;
    }

    private Words.Saving.ImageSaveOptions CreateBmpOptions(ImageConvertOptions options)
    {
        // BMP output is always written as 32 bits per pixel RGB, whatever the source.
        return new Words.Saving.ImageSaveOptions(Words.SaveFormat.Bmp)
        {
            PixelFormat = Words.Saving.ImagePixelFormat.Format32BppRgb
        };
    }

    private Words.Saving.ImageSaveOptions CreateJpegOptions(ImageConvertOptions options)
    {
        // JPEG quality is copied straight from the caller's JPEG options, with no range check
        // here.
        return new Words.Saving.ImageSaveOptions(Words.SaveFormat.Jpeg)
        {
            JpegQuality = options.JpegOptions.Quality
        };
    }

    private Words.Saving.ImageSaveOptions CreatePngOptions(ImageConvertOptions options)
    {
        return new Words.Saving.ImageSaveOptions(Words.SaveFormat.Png);
    }

    private Words.Saving.ImageSaveOptions CreateTiffOptions(ImageConvertOptions options)
    {
        var imageSaveOptions = new Words.Saving.ImageSaveOptions(Words.SaveFormat.Tiff);
        // Maps the caller's TIFF compression choice onto the Words enum. Any value not matched
        // explicitly, including Lzw itself, ends in the final branch and gives LZW.
        if (options.TiffOptions.Compression == TiffCompressionMethods.None)
        {
            imageSaveOptions.TiffCompression = Words.Saving.TiffCompression.None;
        }
        else if (options.TiffOptions.Compression == TiffCompressionMethods.Ccitt3)
        {
            imageSaveOptions.TiffCompression = Words.Saving.TiffCompression.Ccitt3;
            // CCITT Group 3 and Group 4 compress only bilevel images, so a binarization method
            // must be chosen; Floyd-Steinberg dithering is used for both.
            imageSaveOptions.TiffBinarizationMethod = Words.Saving.ImageBinarizationMethod.FloydSteinbergDithering;
        }
        else if (options.TiffOptions.Compression == TiffCompressionMethods.Ccitt4)
        {
            imageSaveOptions.TiffCompression = Words.Saving.TiffCompression.Ccitt4;
            imageSaveOptions.TiffBinarizationMethod = Words.Saving.ImageBinarizationMethod.FloydSteinbergDithering;
        }
        else if (options.TiffOptions.Compression == TiffCompressionMethods.Rle)
        {
            imageSaveOptions.TiffCompression = Words.Saving.TiffCompression.Rle;
        }
        else
        {
            imageSaveOptions.TiffCompression = Words.Saving.TiffCompression.Lzw;
        }

        return imageSaveOptions;
    }

    private Words.Saving.ImageSaveOptions CreateWebpOptions(ImageConvertOptions options)
    {
        return new Words.Saving.ImageSaveOptions(Words.SaveFormat.WebP);
    }

    private Words.Saving.ImageSaveOptions CreateEmfOptions(ImageConvertOptions options)
    {
        return new Words.Saving.ImageSaveOptions(Words.SaveFormat.Emf);
    }
    [Serializable]
    private sealed partial class DelegateCache
    {
        /// <summary>
        /// Null until CreateSaveOptions first runs; after that it holds the delegate bound to
        /// Instance.
        /// </summary>
        public static Func<ImageConvertOptions, Words.Saving.ImageSaveOptions> GifFactory;
        public static readonly DelegateCache Instance = new DelegateCache();

        public DelegateCache()
        {
        }
    }
}

internal sealed partial class ScriptSource : ConversionPipeline2
{
    public ScriptSource(ConverterSettings settings) : base(settings)
    {
    }

    /// <summary>
    /// Declares every project-management file type as convertible to SVG and to SVGZ.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(FileType.GetAll<ProjectManagementFileType>(), new FileType[] { PageDescriptionLanguageFileType.Svg, PageDescriptionLanguageFileType.Svgz });

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        // Each call returns a new enumerator object, so repeated enumeration of the steps does not
        // share state.
        return new ScriptTailEnumerator(-2);
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new ScriptItemEnumerator(-2);
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return ExtensionMapProvider.CreateItems();
    }
}

/// <summary>
/// Wraps a ScanlineCodec behind the CryptoTransform interface. The codec is configured once in the
/// constructor for encryption or decryption, and its block and output sizes are read then and
/// cached.
/// </summary>
internal sealed class CryptoStreamProcessor : CryptoTransform
{
    private ScanlineCodec codec;
    private readonly int inputBlockSize;
    private readonly int digestSize;

    public CryptoStreamProcessor(bool forEncryption, CipherParameters parameters)
    {
        codec = new ScanlineCodec();
        codec.Configure(forEncryption, parameters);
        inputBlockSize = codec.GetInputBlockSize();
        digestSize = codec.GetByteCount();
    }

    public int InputBlockSize
    {
        get { return inputBlockSize; }
    }

    public int DigestSize
    {
        get { return digestSize; }
    }

    public int TransformBlock(byte[] input, int inputOffset, int length, byte[] output, int outputOffset, System.Security.Cryptography.RandomNumberGenerator random)
    {
        // One block passes through three codec calls: wrap the input slice, process it, then write
        // the result into output at outputOffset. The return value is whatever count FillRow
        // reports.
        var inputValue = codec.CreateBuffer(input, inputOffset, length);
        var outputValue = codec.ReadRow(inputValue);
        return codec.FillRow(outputValue, output, outputOffset);
    }
}

/// <summary>
/// Base for documents that hold a request stream and lazily loaded content of type T0. Content is
/// read on the first GetDocument call and cached in the document field. Converters are obtained
/// from the LoadSettings factory on every conversion, and disposal releases both the content and
/// the stream.
/// </summary>
internal abstract class LoadedDocument<T0> : IDocument, IDisposable, IDisposableDocument
{
    protected T0 document;
    private readonly ConvertRequestBuilder request;
    private readonly LoadSettings converterFactory;
    private FileType fileType;

    protected LoadedDocument(ConvertRequestBuilder request, LoadSettings converterFactory)
    {
        this.request = request;
        this.converterFactory = converterFactory;
        // The file type starts as the one the request reports; subclasses may replace it through
        // SetFileType.
        SetFileType(Request.FileType());
    }

    public T0 GetDocument()
    {
        // Equals with null handles both reference and value types for T0, so a loaded value is
        // returned without reloading.
        if (!Equals(document, null))
        {
            return document;
        }

        return LoadDocument();
    }

    private T0 LoadDocument()
    {
        try
        {
            // Reading DocumentInfo is the load trigger: the base property only builds a
            // FileDocumentInfo and never fills the document field. So a subclass that does not set
            // document while computing DocumentInfo reaches the InvalidOperationException below.
            _ = DocumentInfo;
            if (Equals(document, null))
            {
                throw new InvalidOperationException(ResourceStrings.Get(1061120152));
            }

            return document;
        }
        catch (GalnoRasConversionException)
        {
            // Conversion exceptions are rethrown unchanged so callers can still catch their
            // specific types.
            throw;
        }
        catch (Exception exception)
        {
            // Any other failure, including the InvalidOperationException above, is wrapped as
            // CorruptOrDamagedFileException with the inner message appended, so loading surfaces
            // one exception type.
            throw new CorruptOrDamagedFileException(string.Concat(ResourceStrings.Get(1061120176), exception.Message), exception);
        }
    }

    public ConvertRequestBuilder Request
    {
        get { return request; }
    }

    public MemoryStream Stream
    {
        // Each access asks the request for its stream. Size, DocumentInfo and disposal all read it
        // through this property.
        get { return Request.Stream(); }
    }

    public LoadOptions LoadOptions
    {
        get { return Request.LoadOptions(); }
    }

    protected LoadSettings GetConverterFactory()
    {
        return converterFactory;
    }

    public FileType FileType
    {
        get { return fileType; }
    }

    protected void SetFileType(FileType value)
    {
        fileType = value;
    }

    public long Size
    {
        get { return Stream.Length; }
    }

    public virtual IDocumentInfo DocumentInfo
    {
        get { return new FileDocumentInfo(FileType, Stream.Length); }
    }

    /// <summary>
    /// Whole-document conversion; a fresh converter is created from the factory for each call using
    /// the current request and options.
    /// </summary>
    public virtual void ConvertDocument(Func<SaveContext, Stream> save, Action<ConvertedContext> converted, ConvertOptions options, CancellationToken cancellationToken = default)
    {
        CreateConverter(Request, options).Convert(this, save, converted, cancellationToken);
    }

    /// <summary>
    /// Page-by-page overload; it builds its converter the same way as the whole-document form and
    /// only hands it page-level save and completion callbacks.
    /// </summary>
    public virtual void ConvertDocument(Func<SavePageContext, Stream> save, Action<ConvertedPageContext> converted, ConvertOptions options, CancellationToken cancellationToken = default)
    {
        CreateConverter(Request, options).Convert(this, save, converted, cancellationToken);
    }

    protected virtual Converter2 CreateConverter(ConvertRequestBuilder request, ConvertOptions options)
    {
        return GetConverterFactory().GetConverter(request, options);
    }

    /// <summary>
    /// Disposes the loaded content when it implements IDisposable, then closes and disposes the
    /// stream. Nothing is released when disposing is false. Any exception during release is
    /// swallowed, so Dispose never throws from these steps.
    /// </summary>
    protected virtual void ReleaseResources(bool disposing)
    {
        try
        {
            if (!disposing)
            {
                return;
            }

            (document as IDisposable)?.Dispose();
            Stream.Close();
            Stream.Dispose();
        }
        catch
        {
        }
    }

    public void Dispose()
    {
        ReleaseResources(true);
        // Suppresses finalization once resources have been released explicitly.
        GC.SuppressFinalize(this);
    }
}

/// <summary>
/// Pipeline step that removes comments before conversion when the load options ask for them to be
/// hidden. The document's extension is mapped to an integer category and dispatched to a handler.
/// Categories with no handler pass through untouched, and the same document instance is returned,
/// changed in place.
/// </summary>
internal sealed class CommentStripper : ConversionStep, IDocumentProcessor
{
    private readonly IDictionary<int, CommentHandler> handlers = new Dictionary<int, CommentHandler>();

    public CommentStripper()
    {
        // Category 4 routes to the spreadsheet handler, 3 to presentations and 1 to word
        // processing; no other category has a handler.
        handlers.Add(4, RemoveSpreadsheetComments);
        handlers.Add(3, RemovePresentationComments);
        handlers.Add(1, RemoveWordProcessingComments);
    }

    private void RemoveSpreadsheetComments(IDocument document)
    {
        // Without spreadsheet load options, defaults from LoadOptionsConverter decide. Comments
        // are cleared only when the setting is PrintNoComments; any other value keeps them.
        if ((document.LoadOptions is SpreadsheetLoadOptions spreadsheetLoadOptions ? spreadsheetLoadOptions : LoadOptionsConverter.CreateSpreadsheetOptions()).PrintComments != SpreadsheetPrintComments.PrintNoComments)
        {
            return;
        }

        // Only worksheet documents are changed; another document type in this category is left as
        // it is.
        if (document is WorksheetTransformerBase worksheetDocument)
        {
            foreach (Aspose.Cells.Worksheet worksheet in worksheetDocument.GetDocument().Worksheets)
            {
                worksheet.Comments.Clear();
            }
        }
    }

    private void RemovePresentationComments(IDocument document)
    {
        // Comments are removed only when their position is None; a missing options object falls
        // back to new PresentationLoadOptions defaults.
        if ((document.LoadOptions is PresentationLoadOptions presentationLoadOptions ? presentationLoadOptions : new PresentationLoadOptions()).CommentsPosition != PresentationCommentsPosition.None)
        {
            return;
        }

        // A direct cast: a document in this category that is not a ProtectedPresentationLoader
        // raises InvalidCastException.
        var presentation = ((ProtectedPresentationLoader)document).GetDocument();
        // Clears the comment list of each comment author, which removes every comment in the
        // presentation.
        for (int i = 0; i < presentation.CommentAuthors.Count; i++)
        {
            var commentAuthor = (Slides.CommentAuthor)presentation.CommentAuthors[i];
            for (int j = 0; j < commentAuthor.Comments.Count; j++)
            {
                commentAuthor.Comments.Clear();
            }
        }
    }

    private void RemoveWordProcessingComments(IDocument document)
    {
        // Comments are removed only in Hidden display mode; without word-processing options, a new
        // default instance decides.
        if ((document.LoadOptions is WordProcessingLoadOptions wordProcessingLoadOptions ? wordProcessingLoadOptions : new WordProcessingLoadOptions()).CommentDisplayMode != WordProcessingCommentDisplay.Hidden)
        {
            return;
        }

        ((ReaderSource)document).RemoveComments();
    }

    public IDocument Apply(IDocument document, ConvertOptions options, CancellationToken cancellationToken = default)
    {
        // A new FileCategoryMap is built on every call; the category comes from the extension
        // alone, not the file content.
        var categoryMap = new FileCategoryMap();
        var category = categoryMap.GetCategory(document.FileType.Extension);
        if (handlers.ContainsKey(category))
        {
            handlers[category](document);
        }

        return document;
    }
    private delegate void CommentHandler(IDocument document);
}

internal sealed class VisioConverterSettings : ConverterFactoryBase
{
    /// <summary>
    /// The constructor is private, so instances come only from Create; the factory is tied to
    /// DiagramDocument.
    /// </summary>
    private VisioConverterSettings(ConverterSettings settings) : base(settings, typeof(DiagramDocument))
    {
    }

    /// <summary>
    /// Only VSS and VSSX are listed as loadable through this factory.
    /// </summary>
    public static readonly IEnumerable<FileType> CanLoad = new FileType[] { DiagramFileType.Vss, DiagramFileType.Vssx };

    public static VisioConverterSettings Create(ConverterSettings settings)
    {
        return new VisioConverterSettings(settings);
    }
}

[DebuggerNonUserCode]
internal static class ConversionValueParser
{
    public const double DefaultQRXDimensionInPixels = 4d;
    public const double Default1DXDimensionInPixels = 1d;

    /// <summary>
    /// Twips are 1/1440 inch, so at 96 DPI "1440" gives 96 pixels and "720" gives 48.
    /// </summary>
    public static double ParseTwipsAsPixels(string value, double defaultValue)
    {
        return ParseTwipsWithDpi(value, 96d, defaultValue);
    }

    public static double ParseTwipsWithDpi(string value, double dpi, double defaultValue)
    {
        try
        {
            // int.Parse accepts only whole numbers, so "10.5", an empty string or null fall
            // through to defaultValue.
            return int.Parse(value) / 1440d * dpi;
        }
        catch
        {
            return defaultValue;
        }
    }

    /// <summary>
    /// Four resource-string keys map to 0, 270, 180 and 90 degrees; comparison is exact and
    /// case-sensitive, and anything else returns defaultValue.
    /// </summary>
    public static float ParseRotation(string value, float defaultValue)
    {
        if (value == ResourceStrings.Get(1061112396))
        {
            return 0f;
        }

        if (value == ResourceStrings.Get(1061109867))
        {
            return 270f;
        }

        if (value == ResourceStrings.Get(1061121354))
        {
            return 180f;
        }

        if (value == ResourceStrings.Get(1061121394))
        {
            return 90f;
        }

        return defaultValue;
    }

    /// <summary>
    /// The same four keys as ParseRotation are used here, giving error levels L, M, Q and H in that
    /// order.
    /// </summary>
    public static Generation.QRErrorLevel ParseQRErrorLevel(string value, Generation.QRErrorLevel defaultValue)
    {
        if (value == ResourceStrings.Get(1061112396))
        {
            return Generation.QRErrorLevel.LevelL;
        }

        if (value == ResourceStrings.Get(1061109867))
        {
            return Generation.QRErrorLevel.LevelM;
        }

        if (value == ResourceStrings.Get(1061121354))
        {
            return Generation.QRErrorLevel.LevelQ;
        }

        if (value == ResourceStrings.Get(1061121394))
        {
            return Generation.QRErrorLevel.LevelH;
        }

        return defaultValue;
    }

    /// <summary>
    /// Maps a type name to an encode type, with some types accepting two alternative keys. An
    /// unmatched value returns EncodeTypes.None rather than throwing.
    /// </summary>
    public static Generation.SymbologyEncodeType ParseEncodeType(string value)
    {
        if (value == ResourceStrings.Get(1061121402))
        {
            return Generation.EncodeTypes.QR;
        }

        if (value == ResourceStrings.Get(1061121389))
        {
            return Generation.EncodeTypes.Code128;
        }

        if (value == ResourceStrings.Get(1061121299))
        {
            return Generation.EncodeTypes.Code39;
        }

        if (value == ResourceStrings.Get(1061121286))
        {
            return Generation.EncodeTypes.RM4SCC;
        }

        if (value == ResourceStrings.Get(1061121333) || value == ResourceStrings.Get(1061121342))
        {
            return Generation.EncodeTypes.EAN8;
        }

        if (value == ResourceStrings.Get(1061121315) || value == ResourceStrings.Get(1061121495))
        {
            return Generation.EncodeTypes.EAN13;
        }

        if (value == ResourceStrings.Get(1061121499))
        {
            return Generation.EncodeTypes.UPCA;
        }

        if (value == ResourceStrings.Get(1061121484))
        {
            return Generation.EncodeTypes.UPCE;
        }

        if (value == ResourceStrings.Get(1061121521) || value == ResourceStrings.Get(1061121530))
        {
            return Generation.EncodeTypes.ITF14;
        }

        if (value == ResourceStrings.Get(1061121518))
        {
            return Generation.EncodeTypes.Codabar;
        }

        return Generation.EncodeTypes.None;
    }

    public static Drawing.Color ParseHexColor(string value, Drawing.Color defaultValue)
    {
        if (string.IsNullOrEmpty(value))
        {
            return defaultValue;
        }

        try
        {
            // Parses the string as base-16 and reads it low byte first as red, then green, then
            // blue. "FF0000" gives red 0, green 0, blue 255, and the result is always fully
            // opaque. Invalid hex or overflow returns defaultValue.
            var num = Convert.ToInt32(value, 16);
            return Drawing.Color.FromArgb(num & 255, num >> 8 & 255, num >> 16 & 255);
        }
        catch
        {
            return defaultValue;
        }
    }

    public static double ParseHundredths(string value, double defaultValue)
    {
        try
        {
            // Whole hundredths become a double, so "250" gives 2.5; non-integers return
            // defaultValue.
            return int.Parse(value) / 100d;
        }
        catch
        {
            return defaultValue;
        }
    }

    public static void ApplySupplement(Generation.BarcodeGenerator generator, string type, string codeText)
    {
        // For this key the last two characters become supplement data and the rest the main code
        // text, so "12345678901299" gives "123456789012" plus "99". Text shorter than two
        // characters makes Substring throw ArgumentOutOfRangeException.
        if (type == ResourceStrings.Get(1061121424))
        {
            generator.CodeText = codeText.Substring(0, codeText.Length - 2);
            generator.Parameters.Barcode.Supplement.SupplementData = codeText.Substring(codeText.Length - 2, 2);
            return;
        }

        if (type == ResourceStrings.Get(1061121413))
        {
            // Same split with a five-character supplement.
            generator.CodeText = codeText.Substring(0, codeText.Length - 5);
            generator.Parameters.Barcode.Supplement.SupplementData = codeText.Substring(codeText.Length - 5, 5);
            return;
        }

        // This key is one of the two that ParseEncodeType maps to ITF14. It draws a solid border
        // in the bar colour, five X dimensions wide, and leaves the code text unset. Any unmatched
        // type leaves the generator unchanged.
        if (type == ResourceStrings.Get(1061121521))
        {
            generator.Parameters.Border.Visible = true;
            generator.Parameters.Border.Color = generator.Parameters.Barcode.BarColor;
            generator.Parameters.Border.DashStyle = Generation.BorderDashStyle.Solid;
            generator.Parameters.Border.Width.Pixels = generator.Parameters.Barcode.XDimension.Pixels * 5f;
        }
    }

    public static Bitmap CreateErrorImage(Exception exception)
    {
        // The error image is a fixed 100 by 100 pixels, and the message is clipped to that
        // rectangle. The Font created here is disposed after drawing.
        var bitmap = DocumentLoader2.CreateBitmapWithSize(100, 100);
        using (var graphics = Graphics.FromImage(bitmap))
        using (var font = new Font(ResourceStrings.Get(1061121422), 8f))
        {
            // The Graphics object is disposed before the bitmap is returned; the caller owns the
            // bitmap and must dispose it.
            graphics.DrawString(exception.Message, font, Brushes.Red, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
        }

        return bitmap;
    }

    public static Image ToImage(Bitmap bitmap)
    {
        // Returns the same bitmap instance as an Image; no copy is made.
        return bitmap;
    }
}

internal sealed partial class XbrlConverter : ConverterBase<XbrlDocumentLoader, FinanceConvertOptions>
{
    public XbrlConverter(ConversionRequest request) : base(request)
    {
    }

    /// <summary>
    /// Any type XbrlLoader can load may be saved as iXBRL or XBRL.
    /// </summary>
    public static readonly IEnumerable<System.Collections.Generic.KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<XbrlDocumentLoader, FinanceConvertOptions>.CreateSourceTargetPairs(XbrlLoader.CanLoad, new FileType[] { FinanceFileType.IXbrl, FinanceFileType.Xbrl });

    protected override void WriteOutput(XbrlDocumentLoader source, Stream output, CancellationToken cancellationToken = default)
    {
        var loader = source;
        // Save options are derived from the loaded document itself before it is written to the
        // output stream.
        var saveOptions = GetSaveOptions(loader.GetDocument());
        loader.GetDocument().Save(output, saveOptions);
    }

    protected override void WritePage(XbrlDocumentLoader source, Stream output, int page, CancellationToken cancellationToken = default)
    {
        // Page-by-page output is not offered for XBRL, so this override always throws
        // NotSupportedException.
        throw new NotSupportedException(ResourceStrings.Get(1061106482));
    }
}

internal sealed class XzCompressionConverter : CompressionConverterBase<UueArchiveSource>
{
    public XzCompressionConverter(ConversionRequest request) : base(request)
    {
    }

    /// <summary>
    /// Every type DjVuSource can load is paired with XZ as its only target.
    /// </summary>
    public static readonly IEnumerable<System.Collections.Generic.KeyValuePair<FileType, FileType>> CanSaveTo =
        ConverterBase<UueArchiveSource, CompressionConvertOptions>.CreateSourceTargetPairs(DjVuSource.CanLoad, new FileType[] { CompressionFileType.Xz });

    protected override void WriteOutput(UueArchiveSource source, Stream output, CancellationToken cancellationToken = default)
    {
        var archiveSource = source;
        // The source is extracted fully into memory first, then compressed from that buffer into
        // the output stream.
        using (var xzArchive = DocumentLoader2.CreateXzArchive())
        {
            var memoryStream = new MemoryStream();
            try
            {
                archiveSource.GetDocument().Extract(memoryStream);
                // Rewinds the buffer after extraction; otherwise the archive would start reading
                // at the end and find no data.
                memoryStream.Position = 0L;
                xzArchive.SetSource(memoryStream);
                xzArchive.Save(output);
            }
            finally
            {
                // The buffer is disposed in finally even when extraction or saving fails; the
                // archive is released by the using block.
                memoryStream.Dispose();
            }
        }
    }
}

internal sealed class ConverterList : System.Collections.Generic.List<ConversionState3>
{
    public ConverterList()
    {
    }
}

/// <summary>
/// Converter for source and target pairs with no real implementation. Both output modes throw
/// FileTypeNotSupportedException naming the source extension and the requested format extension.
/// Each mode uses its own message template.
/// </summary>
internal sealed class UnsupportedConversion : ConverterBase<IDocument, ConvertOptionsForFormat>
{
    public UnsupportedConversion(ConversionRequest request) : base(request)
    {
    }

    protected override void WriteOutput(IDocument document, Stream output, CancellationToken cancellationToken = default)
    {
        throw new FileTypeNotSupportedException(string.Format(ResourceStrings.Get(1061108610), document.FileType.Extension, GetConvertOptions().Format.Extension));
    }

    protected override void WritePage(IDocument document, Stream output, int page, CancellationToken cancellationToken = default)
    {
        throw new FileTypeNotSupportedException(string.Format(ResourceStrings.Get(1061108640), document.FileType.Extension, GetConvertOptions().Format.Extension));
    }
}
