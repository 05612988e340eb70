using System;
using System.Collections.Generic;
using System.IO;

sealed class PageRangeSelector : PageSelection {
    public Int32 startPage;
    public Int32 endPage;
    public RangeKind pageFilter;

    public PageRangeSelector(Int32 first, Int32 second, RangeKind option) {
        startPage = first;
        endPage = second;
        pageFilter = option;
    }

    /// <summary>
    /// The range is inclusive at both ends. If startPage is greater than endPage the list is empty,
    /// and an unknown filter then throws nothing. For 3 to 8, Odd gives 3, 5, 7 and Even gives 4,
    /// 6, 8.
    /// </summary>
    internal List<Int32> SelectPages() {
        var pageNumbers = new List<Int32>();
        for (var i = startPage; i <= endPage; i++) {
            switch (pageFilter) {
                case RangeKind.All:
                    pageNumbers.Add(i);
                    break;
                case RangeKind.Odd:
                    // A negative odd number has remainder -1 and is never selected.
                    if (i % 2 == 1)
                        pageNumbers.Add(i);
                    break;
                case RangeKind.Even:
                    if (i % 2 == 0)
                        pageNumbers.Add(i);
                    break;
                default:
                    throw new NotImplementedException(ResourceStrings.GetString(-1934670008));
            }
        }
        return pageNumbers;
    }

    /// <summary>
    /// Builds a new list on every read, so it reflects the current fields and callers may modify
    /// it.
    /// </summary>
    public List<Int32> PageNumbers {
        get { return SelectPages(); }
    }
}

/// <summary>
/// Every format gets its own handler instance. Txt and Csv go to the text handler rather than Words
/// or Cells. Add throws on a duplicate key, so each format may be listed only once.
/// </summary>
sealed class FileTypeHandlerMap : FormatRegistryBase {
    readonly IDictionary<FileFormat2, IStreamTransformer> handlers = new Dictionary<FileFormat2, IStreamTransformer>();

    public FileTypeHandlerMap() {
        Initialize();
    }

    protected override void Initialize() {
        handlers.Add(FileFormat2.Pdf, CreatePdfHandler());
        handlers.Add(FileFormat2.Epub, CreatePdfHandler());
        handlers.Add(FileFormat2.Xps, CreatePdfHandler());
        handlers.Add(FileFormat2.Tex, CreatePdfHandler());
        handlers.Add(FileFormat2.Doc, CreateWordsHandler());
        handlers.Add(FileFormat2.Docm, CreateWordsHandler());
        handlers.Add(FileFormat2.Docx, CreateWordsHandler());
        handlers.Add(FileFormat2.Dot, CreateWordsHandler());
        handlers.Add(FileFormat2.Dotm, CreateWordsHandler());
        handlers.Add(FileFormat2.Dotx, CreateWordsHandler());
        handlers.Add(FileFormat2.Rtf, CreateWordsHandler());
        handlers.Add(FileFormat2.Txt, CreateTextHandler());
        handlers.Add(FileFormat2.Odt, CreateWordsHandler());
        handlers.Add(FileFormat2.Ott, CreateWordsHandler());
        handlers.Add(FileFormat2.Html, CreateWordsHandler());
        handlers.Add(FileFormat2.Mht, CreateWordsHandler());
        handlers.Add(FileFormat2.Xls, CreateCellsHandler());
        handlers.Add(FileFormat2.Xlsx, CreateCellsHandler());
        handlers.Add(FileFormat2.Xlsm, CreateCellsHandler());
        handlers.Add(FileFormat2.Xlsb, CreateCellsHandler());
        handlers.Add(FileFormat2.Csv, CreateTextHandler());
        handlers.Add(FileFormat2.Ods, CreateCellsHandler());
        handlers.Add(FileFormat2.Xltm, CreateCellsHandler());
        handlers.Add(FileFormat2.Xltx, CreateCellsHandler());
        handlers.Add(FileFormat2.Xlt, CreateCellsHandler());
        handlers.Add(FileFormat2.Ppt, CreateSlidesHandler());
        handlers.Add(FileFormat2.Pptx, CreateSlidesHandler());
        handlers.Add(FileFormat2.Pps, CreateSlidesHandler());
        handlers.Add(FileFormat2.Ppsx, CreateSlidesHandler());
        handlers.Add(FileFormat2.Odp, CreateSlidesHandler());
        handlers.Add(FileFormat2.Otp, CreateSlidesHandler());
        handlers.Add(FileFormat2.Vsdx, CreateDiagramHandler());
        handlers.Add(FileFormat2.Vsdm, CreateDiagramHandler());
        handlers.Add(FileFormat2.Vssx, CreateDiagramHandler());
        handlers.Add(FileFormat2.Vssm, CreateDiagramHandler());
        handlers.Add(FileFormat2.Vtx, CreateDiagramHandler());
        handlers.Add(FileFormat2.Vstm, CreateDiagramHandler());
        handlers.Add(FileFormat2.Vdx, CreateDiagramHandler());
        handlers.Add(FileFormat2.Vstx, CreateDiagramHandler());
        handlers.Add(FileFormat2.Vsx, CreateDiagramHandler());
        handlers.Add(FileFormat2.One, CreateNoteHandler());
    }

    /// <summary>
    /// An unmapped format throws FileTypeNotSupportedException rather than KeyNotFoundException.
    /// </summary>
    public IStreamTransformer GetHandler(FileFormat2 type) {
        if (!handlers.ContainsKey(type))
            throw new GalnoRas.Merger.Exceptions.FileTypeNotSupportedException(String.Format(ResourceStrings.GetString(-1934668619), type));
        return handlers[type];
    }

    IStreamTransformer CreatePdfHandler() {
        return new StreamTransformer();
    }

    IStreamTransformer CreateWordsHandler() {
        return new StreamProcessor2();
    }

    IStreamTransformer CreateSlidesHandler() {
        return new StreamTransform();
    }

    IStreamTransformer CreateCellsHandler() {
        return new StreamSaver();
    }

    IStreamTransformer CreateTextHandler() {
        return new TextFormatHandler();
    }

    IStreamTransformer CreateDiagramHandler() {
        return new StreamProcessor();
    }

    IStreamTransformer CreateNoteHandler() {
        return new NoteFormatHandler();
    }
}

sealed class UIntPtrValue : ValueBase {
    UIntPtr pointer;

    public UIntPtrValue() {
    }

    public UIntPtr Value {
        get { return pointer; }
        set { pointer = value; }
    }

    public override ValueBase Clone() {
        var result = new UIntPtrValue();
        result.Value = pointer;
        result.SetValueType(GetValueType());
        return result;
    }

    public override Object BoxedValue {
        get { return Value; }
        // The unboxing cast accepts only a boxed UIntPtr. Any other type throws
        // InvalidCastException.
        set { Value = (UIntPtr)value; }
    }

    public override Int32 Kind {
        get { return 9; }
    }

    /// <summary>
    /// SetValueType runs before the switch, so an unsupported kind still leaves the new value type
    /// set when ArgumentOutOfRangeException is thrown.
    /// </summary>
    public override ValueBase Assign(ValueBase value) {
        SetValueType(value.GetValueType());
        switch (value.Kind) {
            case 9:
                Value = ((UIntPtrValue)value).Value;
                break;
            case 20:
                // An explicit decimal-to-uint cast truncates the fraction and throws
                // OverflowException outside the uint range.
                Value = (UIntPtr)(uint)((DecimalValue)value).Value;
                break;
            case 17:
                Value = (UIntPtr)(ulong)((ShortValue)value).Value;
                break;
            case 7:
                Value = (UIntPtr)(uint)((UShortVariant)value).GetUShortValue();
                break;
            case 5:
                Value = (UIntPtr)((ByteValue)value).Value;
                break;
            case 23:
                Value = (UIntPtr)(ulong)((Int64Variant)value).Value;
                break;
            case 13:
                Value = (UIntPtr)((UInt64Value)value).GetValue();
                break;
            case 14:
                Value = (UIntPtr)((ObjectValue)value).Content;
                break;
            case 0:
                Value = (UIntPtr)(ulong)((FloatValue)value).Value;
                break;
            case 16:
                Value = new UIntPtr(Convert.ToUInt64(((EnumValue)value).GetEnum()));
                break;
            case 1:
                Value = (UIntPtr)(ulong)((NumericValue)value).GetValue();
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        return this;
    }
}

sealed class LicenseValidator {
    Boolean encrypted;

    public LicenseValidator() {
    }

    static readonly Object locker = new Object();
    public Boolean IsEncrypted() {
        return encrypted;
    }

    void SetEncrypted(Boolean e) {
        encrypted = e;
    }

    /// <summary>
    /// The lock object is static, so file-based calls are serialized across all instances. The file
    /// is opened read-only and closed once validation finishes.
    /// </summary>
    public void SetLicense(String value0, ProductInfo value1) {
        lock (locker) {
            using (var stream = new FileStream(value0, FileMode.Open, FileAccess.Read))
                SetLicense(new ReadOnlyStreamWrapper(stream), value1);
        }
    }

    /// <summary>
    /// Any validation exception is swallowed and simply leaves the flag false.
    /// </summary>
    public void SetLicense(ReadOnlyStreamWrapper value0, ProductInfo value1) {
        ProtectedResourceLoader loader = new ProtectedResourceLoader();
        try {
            SetEncrypted(loader.ValidateLicense(value0, value1));
        }
        catch {
            SetEncrypted(false);
        }
    }

    /// <summary>
    /// The flag becomes true only if loading does not throw. Exceptions propagate to the caller.
    /// </summary>
    public void ProcessEmpty() {
        ProtectedResourceLoader loader = new ProtectedResourceLoader();
        loader.LoadProtectedResource();
        SetEncrypted(true);
    }

    public void SetLicense(ProductInfo product) {
        ProtectedResourceLoader loader = new ProtectedResourceLoader();
        loader.ApplyLicense(product);
        SetEncrypted(true);
    }
}

sealed class SpreadsheetFormatHandler : FormatHandler2 {
    public SpreadsheetFormatHandler() {
    }

    /// <summary>
    /// Orientation is validated before any sheet changes. Page numbers are 1-based, and a page
    /// outside the sheet count throws from the Worksheets indexer. The password is cleared before
    /// saving.
    /// </summary>
    public System.IO.Stream ChangeOrientation(System.IO.Stream stream, RangedDocumentSource option) {
        var loadOptions = new CellsWorkbookLoader(option.GetFormat(), option.GetName());
        using (var wb = new WorkbookLoader(stream, loadOptions).Document) {
            var orientation = option.GetSource();
            Aspose.Cells.PageOrientationType t;
            switch (orientation) {
                case PageOrientation.Portrait:
                    t = Aspose.Cells.PageOrientationType.Portrait;
                    break;
                case PageOrientation.Landscape:
                    t = Aspose.Cells.PageOrientationType.Landscape;
                    break;
                default:
                    throw new GalnoRas.Merger.Exceptions.GalnoRasMergerException(String.Format(ResourceStrings.GetString(-1934671576), option.GetSource()));
            }
            foreach (var p in option.GetPages())
                wb.Worksheets[p - 1].PageSetup.Orientation = t;
            wb.Settings.Password = String.Empty;
            WorkbookHelper.RemoveExtraSheets(wb);
            return WorkbookHelper.SaveToStream(wb, option.GetFormat());
        }
    }
}

sealed class WorkbookMergePipeline : IDiagramMerger {
    public WorkbookMergePipeline() {
    }

    /// <summary>
    /// Sheets are appended in file order, then in page-range order within each file. The output is
    /// disposed even on failure, and the returned stream starts at position 0.
    /// </summary>
    public System.IO.Stream Merge(System.Collections.Generic.List<DocumentSource> files, FileFormat2 destType) {
        var ms = new MemoryStream();
        var output = new WorkbookLoader().Document;
        try {
            // Drops any sheets the new workbook starts with, so the output holds only copied
            // sheets.
            output.Worksheets.Clear();
            foreach (var file in files) {
                // Rewinds streams that may have been read earlier. Non-seekable streams are read
                // from their current position.
                if (file.GetStream().CanSeek)
                    file.GetStream().Seek(0, SeekOrigin.Begin);
                var opts = new CellsWorkbookLoader(file.GetFileFormat(), file.GetFileName());
                opts.isPrimary = false;
                using (var workbook = new WorkbookLoader(file.GetStream(), opts).Document) {
                    foreach (var page in file.GetPageRange(((System.Collections.CollectionBase)workbook.Worksheets).Count)) {
                        var sheet = workbook.Worksheets[page - 1];
                        // The new sheet is created with the source sheet's type before the copy.
                        var index = output.Worksheets.Add(sheet.Type);
                        output.Worksheets[index].Copy(sheet);
                    }
                }
            }
            WorkbookHelper.RemoveExtraSheets(output);
            var saveFormat = FormatMapper3.GetCellsSaveFormat(destType);
            output.Save(ms, saveFormat);
        }
        finally {
            output?.Dispose();
        }
        ms.Position = 0;
        return ms;
    }
}

static class FormatHelper {
    static MessageStrings instance;

    static FormatHelper() {
    }

    public static MessageStrings GetInstance() {
        if (instance == null)
            instance = new MessageStrings();
        return instance;
    }
}

abstract class CopyableBase : ValueBase {
    protected CopyableBase() {
    }

    public override Object BoxedValue {
        get { throw new InvalidOperationException(); }
        set { throw new InvalidOperationException(); }
    }
}

static class EmptyLock {
    public static readonly Object syncRoot = new Object();
}

sealed class ByteArrayTrimmer {
    public ByteArrayTrimmer() {
    }

    /// <summary>
    /// Always keeps the last byte, so {0,0,0} becomes {0} and {0,0,5,1} becomes {5,1}. An empty
    /// array throws IndexOutOfRangeException. The input array is returned as-is when it has no
    /// leading zero.
    /// </summary>
    public static Byte[] TrimLeadingZeros(Byte[] bytes) {
        var start = 0;
        while (bytes[start] == 0 && start + 1 < bytes.Length)
            start++;
        if (start > 0) {
            var result = new Byte[bytes.Length - start];
            Buffer.BlockCopy(bytes, start, result, 0, result.Length);
            return result;
        }
        return bytes;
    }

    /// <summary>
    /// Right-aligns the bytes, so {5,1} with size 4 gives {0,0,5,1}. A size below the input length
    /// makes BlockCopy throw ArgumentOutOfRangeException.
    /// </summary>
    public static Byte[] PadLeft(Byte[] bytes, Int32 size) {
        var result = new Byte[size];
        Buffer.BlockCopy(bytes, 0, result, result.Length - bytes.Length, bytes.Length);
        return result;
    }

    public static Byte[] ConvertBytes(KeyedTransformPair pair, Byte[] value) {
        return pair.Transform(value);
    }
}

sealed class PresentationFormatHandler : FormatHandler2 {
    public PresentationFormatHandler() {
    }

    /// <summary>
    /// Orientation is set on the slide size, so it covers the whole presentation. Encryption is
    /// removed before saving.
    /// </summary>
    public System.IO.Stream ChangeOrientation(System.IO.Stream stream, RangedDocumentSource option) {
        var loadOptions = new PresentationLoader3(option.GetFormat(), option.GetName());
        using (var presentation = new PresentationLoader(stream, loadOptions).Document) {
            var rotation = option.GetSource();
            Aspose.Slides.SlideOrienation t;
            switch (rotation) {
                case PageOrientation.Portrait:
                    t = Aspose.Slides.SlideOrienation.Portrait;
                    break;
                case PageOrientation.Landscape:
                    t = Aspose.Slides.SlideOrienation.Landscape;
                    break;
                default:
                    throw new GalnoRas.Merger.Exceptions.GalnoRasMergerException(String.Format(ResourceStrings.GetString(-1934671576), option.GetSource()));
            }
            presentation.SlideSize.Orientation = t;
            SlidesHelper.RemoveExtraSlides(presentation);
            presentation.ProtectionManager.RemoveEncryption();
            return SlidesHelper.SaveToStream(presentation, option.GetFormat());
        }
    }
}

sealed class NotePageMergePipeline : DocumentWriter, IDiagramMerger {
    public NotePageMergePipeline() {
    }

    public System.IO.Stream Merge(System.Collections.Generic.List<DocumentSource> files, FileFormat2 destType) {
        var document = new Aspose.Note.Document();
        foreach (var file in files) {
            var option = new LoadConfig(destType, file.GetFileName());
            var pages = ((Aspose.Note.CompositeNodeBase)new OneNoteDocument(file.GetStream(), option).Document).GetChildNodes<Aspose.Note.Page>();
            foreach (var i in file.GetPageRange(pages.Count))
                ((Aspose.Note.CompositeNode<Aspose.Note.Page>)document).AppendChildLast(pages[i - 1].Clone(true));
        }
        DocumentWriter.TrimPages(document);
        return DocumentWriter.WriteToStream(document, destType);
    }
}

sealed class UnknownFileTypeDetector : IFileTypeDetector {
    public UnknownFileTypeDetector() {
    }

    /// <summary>
    /// Always returns Unknown. The stream and options are not read.
    /// </summary>
    public GalnoRas.Merger.Domain.FileType DetectType(System.IO.Stream value0, GalnoRas.Merger.Domain.Options.ILoadOptions value1) {
        return GalnoRas.Merger.Domain.FileType.Unknown;
    }
}

sealed class MergerException : LoaderException {
    public MergerException() {
    }

    public MergerException(String message) : base(message) {
    }

    public MergerException(String message, Exception innerException) : base(message, innerException) {
    }
}

sealed class RuntimeSettings {
    static Int32 version;
    static Boolean flag;
    static Boolean secondFlag;
    static Int32 counter;

    static RuntimeSettings() {
        Reset();
    }

    public RuntimeSettings() {
    }

    /// <summary>
    /// Reset leaves secondFlag unchanged. All of this state is static and shared by the whole
    /// process.
    /// </summary>
    internal static void Reset() {
        version = 48;
        flag = true;
        counter = 0;
    }

    /// <summary>
    /// Returns 256 only when version is 128 and flag is false. After Reset (48, true) it returns
    /// 4096.
    /// </summary>
    internal static Int32 GetBufferSize() {
        if (version == 128 && !flag)
            return 256;
        return 4096;
    }

    internal static Int32 GetCounter() {
        return counter;
    }

    internal static void SetCounter(Int32 value) {
        counter = value;
    }

    internal static Int32 GetVersion() {
        return version;
    }

    internal static void SetVersion(Int32 value) {
        version = value;
    }

    internal static Boolean GetFlag() {
        return flag;
    }

    internal static void SetFlag(Boolean value) {
        flag = value;
    }

    internal static Boolean GetSecondFlag() {
        return secondFlag;
    }

    internal static void SetSecondFlag(Boolean value) {
        secondFlag = value;
    }
}
