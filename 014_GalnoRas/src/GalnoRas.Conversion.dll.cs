/*
 * Registers conversion routes and supplies the pieces that carry them out. Pipeline classes list
 * supported or unsupported source-to-target pairs and return their three stages as enumerators.
 * Factory classes choose a loader type, and savers rebuild archive entries or render project
 * pages. A loader for Aspose.Note documents sets up fonts before loading, and small helpers map
 * strings and pick a tar compression. FontAwareConverter and NoteDocumentLoader change
 * process-wide font state under a lock before loading. BitStreamWriter keeps byte buffers and
 * counters that its methods update one after another, and SetTarget has to be called before Flush.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Exceptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

internal sealed partial class CadConversionSet : ConversionPipeline2
{
    public CadConversionSet(ConverterSettings converterSettings) : base(converterSettings) {}
    /// <summary>
    /// Pairs every CAD file type with the target set that GetFromArray computes from the excluded
    /// target types plus Svg, Svgz, Ps and Pcl. It is built once, when the class is first used.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(FileType.GetAll<CadFileType>(), FileType.GetFromArray<PageDescriptionLanguageFileType>(PageDescriptionLanguageFileType.ExcludedTargetTypes.Concat<FileType>(new FileType[] { PageDescriptionLanguageFileType.Svg, PageDescriptionLanguageFileType.Svgz, PageDescriptionLanguageFileType.Ps, PageDescriptionLanguageFileType.Pcl }).ToArray()));
    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        // Each stage builds a fresh enumerator. This first one gets no link to the pipeline, while
        // the second and third get it through owner.
        return new EmptyItemsEnumerator(-2);
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new NineBlockEnumerator(-2) { owner = this };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new NineStepEnumerator(-2) { owner = this };
    }
}
/// <summary>
/// Factory for PCL input that loads through PclDocumentLoader. It registers fonts for the whole
/// process before it creates the first instance.
/// </summary>
internal sealed class FontAwareConverter : ConverterFactoryBase
{
    /// <summary>
    /// Becomes true only after a registration succeeds, so a failed attempt is tried again on the
    /// next Create.
    /// </summary>
    private static bool _fontsSet;
    private FontAwareConverter(ConverterSettings converterSettings) : base(converterSettings, typeof(PclDocumentLoader)) {}
    public static readonly IEnumerable<FileType> CanLoad = new FileType[] { PageDescriptionLanguageFileType.Pcl };
    private static readonly object FontsSetLock = new object();
    /// <summary>
    /// This will set fonts which pcl converters.
    /// </summary>
    /// <param name="fonts">
    /// fonts to be used during conversion.
    /// </param>
    private static void SetFontsSecurely(List<string> fonts)
    {
        // Concurrent Create calls queue here, so at most one thread registers fonts, and only once
        // per process.
        lock (FontsSetLock)
        {
            if (!_fontsSet)
            {
                try
                {
                    // Union joins the caller's directories with FontManager's, and a path listed
                    // in both is kept only once. Any exception from merging or registering is
                    // swallowed and leaves _fontsSet false.
                    FontLoader.RegisterPdfFonts(fonts.Union(FontManager.GetFontDirectories()).ToList());
                    _fontsSet = true;
                }
                catch { /* ignored */ }
            }
        }
    }
    public static FontAwareConverter Create(ConverterSettings converterSettings)
    {
        // Fonts are registered before the converter exists, so the loader it names already sees
        // them.
        SetFontsSecurely(converterSettings.FontDirectories);
        return new FontAwareConverter(converterSettings);
    }
}
/// <summary>
/// Extension that looks up a MIME-type string in a fixed table of resource-string pairs and returns
/// the paired text.
/// </summary>
internal static class TextMappings
{
    public static string TranslateName(this string mimeType)
    {
        // The table is rebuilt on every call. Keys match without regard to case, so differently
        // cased inputs find the same entry. If two keys resolved to the same text ignoring case,
        // the initializer's Add would throw ArgumentException.
        var map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ResourceStrings.GetString(1061120447), ResourceStrings.GetString(1061093428) },
            { ResourceStrings.GetString(1061093433), ResourceStrings.GetString(1061093417) },
            { ResourceStrings.GetString(1061093597), ResourceStrings.GetString(1061093570) },
            { ResourceStrings.GetString(1061093623), ResourceStrings.GetString(1061093613) },
            { ResourceStrings.GetString(1061093527), ResourceStrings.GetString(1061093510) },
            { ResourceStrings.GetString(1061093515), ResourceStrings.GetString(1061093563) },
            { ResourceStrings.GetString(1061093548), ResourceStrings.GetString(1061093724) },
            { ResourceStrings.GetString(1061093697), ResourceStrings.GetString(1061093745) },
            { ResourceStrings.GetString(1061093754), ResourceStrings.GetString(1061093653) },
            { ResourceStrings.GetString(1061093657), ResourceStrings.GetString(1061093640) },
            { ResourceStrings.GetString(1061093692), ResourceStrings.GetString(1061093672) },
            { ResourceStrings.GetString(1061093853), ResourceStrings.GetString(1061093836) },
            { ResourceStrings.GetString(1061093873), ResourceStrings.GetString(1061093857) },
            { ResourceStrings.GetString(1061093866), ResourceStrings.GetString(1061093786) },
            { ResourceStrings.GetString(1061093775), ResourceStrings.GetString(1061093822) },
            { ResourceStrings.GetString(1061093794), ResourceStrings.GetString(1061094994) },
            { ResourceStrings.GetString(1061094983), ResourceStrings.GetString(1061095037) },
            { ResourceStrings.GetString(1061095014), ResourceStrings.GetString(1061094943) },
            { ResourceStrings.GetString(1061109801), ResourceStrings.GetString(1061094912) },
            { ResourceStrings.GetString(1061109811), ResourceStrings.GetString(1061094964) },
            { ResourceStrings.GetString(1061094969), ResourceStrings.GetString(1061095127) },
            { ResourceStrings.GetString(1061095128), ResourceStrings.GetString(1061095158) },
            { ResourceStrings.GetString(1061095163), ResourceStrings.GetString(1061095045) },
            { ResourceStrings.GetString(1061095055), ResourceStrings.GetString(1061095080) },
            { ResourceStrings.GetString(1061095261), ResourceStrings.GetString(1061095285) },
            { ResourceStrings.GetString(1061095294), ResourceStrings.GetString(1061095199) },
            { ResourceStrings.GetString(1061095168), ResourceStrings.GetString(1061095368) },
            { ResourceStrings.GetString(1061095420), ResourceStrings.GetString(1061095320) },
            { ResourceStrings.GetString(1061095309), ResourceStrings.GetString(1061094525) },
            { ResourceStrings.GetString(1061094497), ResourceStrings.GetString(1061094424) },
            { ResourceStrings.GetString(1061094413), ResourceStrings.GetString(1061094643) },
            { ResourceStrings.GetString(1061094631), ResourceStrings.GetString(1061094581) },
            { ResourceStrings.GetString(1061094590), ResourceStrings.GetString(1061094773) },
            { ResourceStrings.GetString(1061094782), ResourceStrings.GetString(1061094708) },
            { ResourceStrings.GetString(1061094713), ResourceStrings.GetString(1061094859) },
            { ResourceStrings.GetString(1061094908), ResourceStrings.GetString(1061094785) },
            { ResourceStrings.GetString(1061094794), ResourceStrings.GetString(1061100115) },
            { ResourceStrings.GetString(1061121626), ResourceStrings.GetString(1061120329) },
            { ResourceStrings.GetString(1061100100), ResourceStrings.GetString(1061120370) }
        };
        // Dictionary lookup throws ArgumentNullException when mimeType is null.
        if (map.TryGetValue(mimeType, out var extension))
        {
            return extension;
        }
        else
        {
            // An unknown type gives an empty string, not null, so callers test for empty.
            return string.Empty;
        }
    }
}
/// <summary>
/// Holds the raw input bytes, a UTF-16 text buffer, a source and a target ChecksumState, and byte
/// counters that its methods change step by step.
/// </summary>
internal sealed class BitStreamWriter
{
    private readonly MemoryStream _body = new MemoryStream();
    private byte _tpduNumber, _requestedIpVersion = 0xFF;
    private byte[] _byteArray;
    private int _wspReplyLength;
    private readonly ChecksumState _sp;
    private readonly MemoryStream _dataHeaderBody = new MemoryStream();
    private ChecksumState _target;
    internal BitStreamWriter(ChecksumState sp, byte[] data, bool isFirstTsdu, bool tpduIsLast)
    {
        // This runs only when exactly one of the two flags is true. In that case data needs at
        // least two bytes. Otherwise _tpduNumber stays 0 and _requestedIpVersion stays 0xFF.
        if (isFirstTsdu != tpduIsLast)
        {
            _tpduNumber = data[0];
            _requestedIpVersion = data[1];
        }
        // The whole input is copied into _body, which Flush later walks backwards.
        _body.Write(data, 0, data.Length);
        if (EncodeBits(data))
        {
            // Setting the counter to 10 stops Advance from adding to it.
            _wspReplyLength = 10;
        }
        if (!sp.GetFlag())
        {
            ChecksumState.ComputeValue(0);
        }
        _sp = sp;
    }
    /// <summary>
    /// Rebuilds _byteArray from the input: each byte keeps only bit 0x80 and then gets 0x02. For
    /// example 0xC5 becomes 0x82 and 0x41 becomes 0x02. An empty array throws
    /// IndexOutOfRangeException when element 0 is read.
    /// </summary>
    internal bool EncodeBits(byte[] dataHeaderBytes)
    {
        _byteArray = new byte[dataHeaderBytes.Length];
        for (var i = 0; i < dataHeaderBytes.Length; i++)
        {
            _byteArray[i] = (byte)(dataHeaderBytes[i] & 0x80);
            _byteArray[i] |= 0x02;
        }
        return (_byteArray[0] & 0x08) == 0x08;
    }
    internal bool AppendText(byte[] dataHeaderBytes, string responseHeader)
    {
        // The incoming array is replaced, so the bytes written come only from responseHeader,
        // encoded as UTF-16LE at two bytes per character. A null header throws
        // ArgumentNullException.
        dataHeaderBytes = Encoding.Unicode.GetBytes(responseHeader);
        _dataHeaderBody.Write(dataHeaderBytes, 0, dataHeaderBytes.Length);
        Advance();
        // Returns true while the text buffer holds fewer than 16 bytes. Seven characters in total
        // (14 bytes) gives true, and eight (16 bytes) gives false.
        return _dataHeaderBody.Length < 16;
    }
    /// <summary>
    /// Stores sp as the comparison target for Flush and hands back the ChecksumState given to the
    /// constructor.
    /// </summary>
    internal ChecksumState SetTarget(int[] headerBytes, ChecksumState sp)
    {
        _target = sp;
        return _sp;
    }
    /// <summary>
    /// Checks the last half of _body, plus one byte, against the target's values. It must come
    /// after SetTarget whenever _body is not empty.
    /// </summary>
    internal void Flush(bool finalTsdu)
    {
        if (finalTsdu)
        {
            _tpduNumber = 0;
        }
        if (_body.Length <= 0) return;
        // With 6 bytes, len is 4, so indexes 5, 4, 3 and 2 are checked. With 1 byte, len is 1 and
        // only index 0 is checked, so index never drops below zero.
        var len = (int)_body.Length / 2 + 1;
        var bytes = _body.ToArray();
        // Lowers a shared flag from 255 to 0x80 before the comparison loop runs.
        if (FlagStore.GetMethodCalledFlag1() == 255)
        {
           FlagStore.SetMethodCalledFlag1(0x80);
        }
        var index = bytes.Length - 1;
        for (var i = 0; i < len; i++)
        {
            if (bytes[index] == 255)
            {
                _wspReplyLength++;
            }
            // _target.GetValues() needs an element at each checked index. Any byte that differs
            // from the truncated value sets the shared invalid flag to 0x80, and later bytes are
            // still checked.
            if (bytes[index] != (byte)_target.GetValues()[index])
            {
                FlagStore.SetSignatureInvalidFlag(0x80);
            }
            index--;
        }
    }
    internal void ApplyLayout(string dataHeaders, bool last)
    {
        var mp = new SignatureChecker(this);
        // If the checker's result has at least ten elements, its tenth element replaces the flag
        // byte. A shorter result leaves the byte unchanged.
        var bytes = mp.ComputeChecksum(5, 5);
        if (bytes.Length >= 10)
        {
            _requestedIpVersion = (byte)bytes[9];
        }
    }
    /// <summary>
    /// Adds 5 unless the counter is exactly 10, so 0 goes to 5, then 10, and stays there. A value
    /// such as 11 (after Flush counts a 0xFF byte) keeps growing by 5. _tpduNumber wraps from 0 to
    /// 255 when it is decremented.
    /// </summary>
    private void Advance()
    {
        if (_wspReplyLength != 10)
        {
            _wspReplyLength += 5;
        }
        _tpduNumber--;
    }
    /// <summary>
    /// Returns the live stream itself, so writing through it changes _body.
    /// </summary>
    internal MemoryStream GetWrittenData()
    {
        return _body;
    }
    internal byte GetLastByte()
    {
        return _tpduNumber;
    }
    internal byte GetFlagByte()
    {
        return _requestedIpVersion;
    }
    internal MemoryStream GetTextData()
    {
        return _dataHeaderBody;
    }
    internal ChecksumState GetSource()
    {
        return _sp;
    }
    internal ChecksumState GetTarget()
    {
        return _target;
    }
}
/// <summary>
/// Copies every entry of a loaded archive into a new 7z archive, with AES encryption when a
/// password is set.
/// </summary>
internal sealed class SevenZipSaver : CompressionConverterBase<ArchiveEntryExporter>
{
    public SevenZipSaver(ConversionRequest converterSettings) : base(converterSettings) {}
    /// <summary>
    /// Available converters and their available convert mode.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<ArchiveEntryExporter, CompressionConvertOptions>.CreateSourceTargetPairs(IsoLoader.CanLoad, new FileType[] { CompressionFileType.SevenZ });
    protected override void WriteOutput(ArchiveEntryExporter file, Stream outputStream, CancellationToken token = default)
    {
        var options = GetConvertOptions();
        Aspose.Zip.Saving.SevenZipAESEncryptionSettings saveOptions = null;
        // A null or empty password leaves the encryption settings null, so entries are written
        // unencrypted.
        if (!string.IsNullOrEmpty(options.Password))
        {
            saveOptions = new Aspose.Zip.Saving.SevenZipAESEncryptionSettings(options.Password);
        }
        var sevenZipArchive = DocumentLoader2.Create7ZipArchiveWithSettings(new Aspose.Zip.Saving.SevenZipEntrySettings(null, saveOptions));
        try
        {
            foreach (Aspose.Zip.ArchiveEntry archiveEntry in file.GetDocument().Entries)
            {
                if (!archiveEntry.IsDirectory)
                {
                    // Each file is read fully into memory before it is added to the new archive.
                    var ms = new MemoryStream();
                    archiveEntry.Extract(ms);
                    sevenZipArchive.CreateEntry(archiveEntry.Name, ms);
                }
                else
                {
                    // Directories become entries with a trailing slash and no content, so empty
                    // folders are kept.
                    sevenZipArchive.CreateEntry(archiveEntry.Name + '/', Stream.Null);
                }
            }

            // The archive is written to the output only after all entries have been added.
            sevenZipArchive.Save(outputStream);
        }
        finally
        {
            (sevenZipArchive as IDisposable)?.Dispose();
        }
    }
}
internal sealed class XbrlSaveOptionsBuilder : ImageConverterBase<Aspose.Finance.Xbrl.Inline.InlineXbrlDocument, Aspose.Finance.Xbrl.SaveOptions>
{
    public XbrlSaveOptionsBuilder(LoadOptions saveOptions) : base(saveOptions) {}
    /// <summary>
    /// Chooses the Finance save format from the kind of convert options and then runs the Finance
    /// licenser over the result.
    /// </summary>
    public override Aspose.Finance.Xbrl.SaveOptions BuildSaveOptions(Aspose.Finance.Xbrl.Inline.InlineXbrlDocument outputFile, ConvertOptions convertOptions)
    {
        var saveOptions = new Aspose.Finance.Xbrl.SaveOptions();
        if (convertOptions is FinanceConvertOptions t)
        {
            var saveFormats = new Dictionary<FinanceFileType, Aspose.Finance.Xbrl.SaveFormat>();
            saveFormats.Add(FinanceFileType.IXbrl, Aspose.Finance.Xbrl.SaveFormat.IXBRL);
            saveFormats.Add(FinanceFileType.Xbrl, Aspose.Finance.Xbrl.SaveFormat.XBRL);
            // Only IXbrl and Xbrl are mapped. Any other Format throws KeyNotFoundException.
            saveOptions.SaveFormat = saveFormats[t.Format];
        }

        if (convertOptions is SpreadsheetConvertOptions)
        {
            // Spreadsheet options always give XLSX. Options of neither kind keep the library's
            // default SaveFormat.
            saveOptions.SaveFormat = Aspose.Finance.Xbrl.SaveFormat.XLSX;
        }

        LicenserRegistry.GetFinanceLicenser().ProcessReference(saveOptions, License.HasValidLicense, ProductInfo.Instance());
        return saveOptions;
    }
}
/// <summary>
/// Copies every CAB entry into a cpio archive, saved in the old ASCII cpio format.
/// </summary>
internal sealed class CpioSaver : CompressionConverterBase<CabArchiveSource>
{
    public CpioSaver(ConversionRequest converterSettings) : base(converterSettings) {}
    /// <summary>
    /// Available converters and their available convert mode.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<CabArchiveSource, CompressionConvertOptions>.CreateSourceTargetPairs(IsoLoadFormats.CanLoad, new FileType[] { CompressionFileType.Cpio });
    protected override void WriteOutput(CabArchiveSource fileEx, Stream outputStream, CancellationToken token = default)
    {
        var cpioArchive = DocumentLoader2.CreateCpioArchive();
        try
        {
            foreach (Aspose.Zip.Cab.CabEntry cabEntry in fileEx.GetDocument().Entries)
            {
                // Cancellation is checked before each entry, so a cancelled request stops between
                // entries and the finally block still releases the archive.
                token.ThrowIfCancellationRequested();
                // Each entry is read fully into memory before it is added.
                var entryStream = new MemoryStream();
                cabEntry.Extract(entryStream);
                cpioArchive.CreateEntry(cabEntry.Name, entryStream);
            }

            cpioArchive.Save(outputStream, Aspose.Zip.Cpio.CpioFormat.OldAscii);
        }
        finally
        {
            (cpioArchive as IDisposable)?.Dispose();
        }
    }
}
internal sealed partial class TiffImageSaver : ConverterBase<ProjectDocument, ImageConvertOptions>
{
    public TiffImageSaver(ConversionRequest converterSettings) : base(converterSettings) {}
    /// <summary>
    /// Available converters and their available convert mode.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<ProjectDocument, ImageConvertOptions>.CreateSourceTargetPairs(ProjectManagementLoader.CanLoad, new FileType[] { ImageFileType.Tiff, ImageFileType.Tif, ImageFileType.Jpeg, ImageFileType.Jpg, ImageFileType.Png, ImageFileType.Gif, ImageFileType.Bmp, ImageFileType.Ico, ImageFileType.Psd, ImageFileType.Webp, ImageFileType.Jp2, ImageFileType.Emf, ImageFileType.Wmf, ImageFileType.Jfif, ImageFileType.J2k });
    /// <summary>
    /// Renders every page of a project document into one multi-frame TIFF.
    /// </summary>
    protected override void WriteOutput(ProjectDocument fileEx, Stream outputStream, CancellationToken token = default)
    {
        var state = new TiffSaveState();
        state.document = fileEx;
        // Only Tif and Tiff pass. Any other format throws here, before the page buffer is created.
        if (GetConvertOptions().Format != ImageFileType.Tif && GetConvertOptions().Format != ImageFileType.Tiff) throw new NotSupportedException("multiple output is not supported for this format!");
        state.buffer = new PageStreamCollector();
        var options = GetConvertOptions();
        try
        {
            // Frames come through a delegate bound to the state object, so the document and buffer
            // stored above stay reachable while the frames are built.
            ImageConverter.SaveTiffFromFrames(state.document, outputStream, options, new ImageConverter.FrameStreamsFactory(state.CreateFrameStreams));
        }
        finally
        {
            // The page buffer is disposed after SaveTiffFromFrames, whether it returns or throws.
            state.buffer.Dispose();
        }
    }
    /// <summary>
    /// Renders one page and then passes the stream that holds it to ConvertImage with the same
    /// convert options. The save has to come first so that the stream holds the page.
    /// </summary>
    protected override void WritePage(ProjectDocument fileEx, Stream outputStream, int pageNumber, CancellationToken token = default)
    {
        var project = fileEx;
        var saveOptions = GetSaveOptions(project.GetDocument());
        saveOptions.Pages.Add(pageNumber);
        project.GetDocument().Save(outputStream, saveOptions);
        ImageConverter.ConvertImage(outputStream, GetConvertOptions());
    }
    private sealed partial class TiffSaveState
    {
        public ProjectDocument document;
        public PageStreamCollector buffer;
    }
}
internal sealed partial class EmailConversionSet : ConversionPipeline2
{
    public EmailConversionSet(ConverterSettings converterSettings) : base(converterSettings) {}
    /// <summary>
    /// Lists conversions among Eml, Emlx and Msg in every direction, same-type pairs included.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(new List<FileType>() { EmailFileType.Eml, EmailFileType.Emlx, EmailFileType.Msg }, new List<FileType>() { EmailFileType.Eml, EmailFileType.Emlx, EmailFileType.Msg });
    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new EmptyPartsEnumerator(-2);
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new EmptyBlocksEnumerator(-2);
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new EmptyNodesEnumerator(-2);
    }
}
internal sealed partial class PairStepSource : ConversionPipeline2
{
    public PairStepSource(ConverterSettings converterSettings) : base(converterSettings) {}
    /// <summary>
    /// Marks XML and JSON to presentation targets as unsupported. The target set is computed from
    /// the presentation excluded target types.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.UnsupportedFrom(new FileType[] { WebFileType.Xml, WebFileType.Json }, FileType.GetFromArray<PresentationFileType>(PresentationFileType.ExcludedTargetTypes));
    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new PairStepEnumerator(-2) { owner = this };
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new PairBlockStepEnumerator(-2) { owner = this };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        // The third stage comes from the settings, not from an enumerator tied to this pipeline.
        return SourceExtensions.GetHandlers(GetSettings());
    }
}
/// <summary>
/// Plain holder for a selection, a label and an enabled flag. Its kind is always 1.
/// </summary>
internal sealed class ConversionState : Descriptor
{
    private StateHolder selection;
    private string label;
    private bool enabled;
    public ConversionState() {}
    public StateHolder GetSelection()
    {
        return selection;
    }

    public void SetSelection(StateHolder value)
    {
        selection = value;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public bool IsEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    public override byte GetKind()
    {
        return 1;
    }
}
internal sealed class NoteDocumentLoader : LoadedDocument<Aspose.Note.Document>, IDocumentLoader2
{
    private readonly List<string> fontDirectories;
    private bool? encrypted;
    /// <summary>
    /// Uses a new ConverterRegistry to map load errors when the caller gives no mapper.
    /// </summary>
    internal NoteDocumentLoader(ConvertRequestBuilder loadOptions, List<string> fontDirs) : this(loadOptions, fontDirs, new ConverterRegistry())
    {
    }

    internal NoteDocumentLoader(ConvertRequestBuilder loadOptions, List<string> fontDirs, LoadSettings exceptionMapper) : base(loadOptions, exceptionMapper)
    {
        fontDirectories = fontDirs;
    }

    private static readonly object LockObject = new object();
    /// <summary>
    /// Loads the document.
    /// </summary>
    public override void Load()
    {
        // The cast throws InvalidCastException if the load options are not NoteLoadOptions.
        var loadOptions = (NoteLoadOptions)GetLoadOptions();
        var noteLoadOptions = new Aspose.Note.LoadOptions();
        if (!string.IsNullOrEmpty(loadOptions.Password))
        {
            noteLoadOptions.DocumentPassword = loadOptions.Password;
        }

        // Fonts are set up before loading, so the document is read with the substitutions already
        // in place.
        SetupSubsystem(loadOptions);
        try
        {
            document = DocumentLoader2.LoadCadWithOptions(GetSourceStream(), noteLoadOptions);
        }
        catch (Aspose.Note.IncorrectPasswordException)
        {
            // With no password given, the caller is asked for one. A wrong password gives
            // IncorrectPasswordException instead. Other exceptions pass through unchanged.
            if (string.IsNullOrEmpty(loadOptions.Password))
            {
                throw new PasswordRequiredException(NoteFileType.One);
            }

            throw new IncorrectPasswordException();
        }
    }

    /// <summary>
    /// Gets loaded document information.
    /// </summary>
    public override IDocumentInfo GetDocumentInfo()
    {
        return new NoteDocumentInfo(GetDocument(), GetPageCount2(), GetSize());
    }

    /// <summary>
    /// Checks if document encrypted.
    /// </summary>
    public bool IsEncrypted()
    {
        // The result is cached, so the source stream is examined only on the first call.
        if (encrypted.HasValue)
        {
            return encrypted.Value;
        }

        Aspose.Note.Document document;
        encrypted = Aspose.Note.Document.IsEncrypted(GetSourceStream(), out document);
        return encrypted.Value;
    }

    /// <summary>
    /// Pages count property value.
    /// </summary>
    public override int GetPageCount2()
    {
        // Counts only the Page child nodes of the loaded document, and needs Load to have run.
        return GetDocument().GetChildNodes<Aspose.Note.Page>().Count;
    }

    private void SetupSubsystem(NoteLoadOptions loadOptions)
    {
        // Returns early only when there is no default font and the substitute list exists but is
        // empty. With a null list, the lifted null <= 0 comparison is false, so the subsystem is
        // still replaced with an empty map.
        if (string.IsNullOrEmpty(loadOptions.DefaultFont) && loadOptions.FontSubstitutes?.Count <= 0) return;
        var dictionary = new Dictionary<string, string>();
        if (loadOptions.FontSubstitutes != null)
        {
            foreach (var fontSubstitute in loadOptions.FontSubstitutes)
            {
                // A repeated OriginalFontName makes Dictionary.Add throw ArgumentException.
                dictionary.Add(fontSubstitute.OriginalFontName, fontSubstitute.SubstituteFontName);
            }
        }

        // DocumentFontsSubsystem.Default is shared across the process, so setting it and loading
        // folders happen under one lock, and parallel loads cannot swap it halfway.
        lock (LockObject)
        {
            // Without a default font, the plain subsystem is built from the substitution map.
            // Otherwise the default font is added on top of the same map.
            Aspose.Note.Fonts.DocumentFontsSubsystem.Default = string.IsNullOrEmpty(loadOptions.DefaultFont) ? new Aspose.Note.Fonts.DocumentFontsSubsystem(dictionary) : Aspose.Note.Fonts.DocumentFontsSubsystem.UsingDefaultFont(loadOptions.DefaultFont, dictionary);
            foreach (var directory in GetFontDirectories())
            {
                try
                {
                    Aspose.Note.Fonts.DocumentFontsSubsystem.Default.LoadFontsFromFolder(directory);
                }
                catch
                {
                    // If the library cannot load the folder as a whole, fonts are added one file
                    // at a time.
                    TryLoadFontsFromFolder(directory);
                }
            }
        }
    }

    private static void TryLoadFontsFromFolder(string fontDirectory)
    {
        // Directory.GetFiles can throw, for example when the folder is missing. That exception is
        // not caught here and propagates out of Load.
        foreach (var file in Directory.GetFiles(fontDirectory))
        {
            try
            {
                // C# lock is re-entrant, so taking LockObject again while SetupSubsystem holds it
                // does not deadlock.
                lock (LockObject)
                {
                    // A file that cannot be added is skipped, and the rest of the folder is still
                    // tried.
                    Aspose.Note.Fonts.DocumentFontsSubsystem.Default.AddFont(file);
                }
            }
            catch
            {
                //ignore, load next font
            }
        }
    }

    private string[] GetFontDirectories()
    {
        // Returns a copy, so changes to the returned array do not affect the stored list. A null
        // list makes the List constructor throw ArgumentNullException.
        var list = new List<string>(fontDirectories);
        return list.ToArray();
    }
}
internal sealed partial class EmailFormatConversionSet : ConversionPipeline2
{
    public static readonly IEnumerable<ConversionPair> Conversions;
    public EmailFormatConversionSet(ConverterSettings converterSettings) : base(converterSettings) {}
    /// <summary>
    /// Runs once, before Conversions is first read, and pairs Pst, Ost and Olm with Svg and Svgz.
    /// </summary>
    static EmailFormatConversionSet()
    {
        FileType[] list = new EmailFileType[] { EmailFileType.Pst, EmailFileType.Ost, EmailFileType.Olm };
        Conversions = ConversionPair.SupportedFrom(FileType.GetFromArray<EmailFileType>(list), new FileType[] { PageDescriptionLanguageFileType.Svg, PageDescriptionLanguageFileType.Svgz });
    }

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new RecordTailEnumerator(-2);
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new RecordItemEnumerator(-2) { owner = this };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new RecordStepEnumerator(-2) { owner = this };
    }
}
/// <summary>
/// Factory for Txt, Log and Sql input through TxtDocumentLoader. Unlike FontAwareConverter, it does
/// no font setup.
/// </summary>
internal sealed class TextLogConverter : ConverterFactoryBase
{
    private TextLogConverter(ConverterSettings converterSettings) : base(converterSettings, typeof(TxtDocumentLoader)) {}
    public static readonly IEnumerable<FileType> CanLoad = new FileType[] { WordProcessingFileType.Txt, DatabaseFileType.Log, DatabaseFileType.Sql };
    public static TextLogConverter Create(ConverterSettings converterSettings)
    {
        return new TextLogConverter(converterSettings);
    }
}
internal static class TarArchiveSaveExtensions
{
    /// <summary>
    /// Picks the compression from the requested format, so Gzip and Gz both give SaveGzipped. Any
    /// format not tested here writes an uncompressed tar.
    /// </summary>
    public static void SaveTarArchive(this Aspose.Zip.Tar.TarArchive archive, ConvertOptions options, Stream output)
    {
        if (options.Format == CompressionFileType.Lz)
        {
            archive.SaveLzipped(output);
            return;
        }

        if (options.Format == CompressionFileType.Gz || options.Format == CompressionFileType.Gzip)
        {
            archive.SaveGzipped(output);
            return;
        }

        if (options.Format == CompressionFileType.Xz)
        {
            archive.SaveXzCompressed(output);
            return;
        }

        if (options.Format == CompressionFileType.Z)
        {
            archive.SaveZCompressed(output);
            return;
        }

        if (options.Format == CompressionFileType.Bz2)
        {
            // Bz2 wraps the tar in a bzip2 archive using the UsTar format, and the wrapper is
            // disposed after it is saved.
            using (var bzip2Archive = DocumentLoader2.CreateBzip2Archive())
            {
                bzip2Archive.SetSource(archive, Aspose.Zip.Tar.TarFormat.UsTar);
                bzip2Archive.Save(output);
            }
        }
        else
        {
            archive.Save(output);
        }
    }
}
internal sealed class WordsVersionGuard : InstanceCreatorBase<WordsVersionGuard>
{
    private const long KeyPlaceholder = 0L;

    public WordsVersionGuard()
    {
        // Constructing the guard resolves an instance of the document type.
        ResolveInstance<ZenbeMex.Document>();
    }

    protected override long[] GetKeyParts()
    {
        var a = typeof(ZenbeMex.Document).Assembly.GetName().Version;
        // Version 23.4 gives 2304 and three key parts, and 24.1 gives 2401 and also three. 23.3
        // gives 2303, which falls through to four parts.
        if (a.Major * 100 + a.Minor >= 2304)
        {
            return new[] { KeyPlaceholder, KeyPlaceholder, KeyPlaceholder };
        }

        return new[] { KeyPlaceholder, KeyPlaceholder, KeyPlaceholder, KeyPlaceholder };
    }
}
