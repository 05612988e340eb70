/*
 * Holds several separate internal helpers of the conversion pipeline. Some are format converters:
 * SVG rendered to raster images, LHA archives repacked as 7z, and Visio-style diagrams saved as
 * SVG or SVGZ, each overriding WriteOutput and in most cases WritePage. Others are smaller pieces:
 * a PostScript document loader, an XZ converter factory and a PSD save-options builder.
 * ThresholdCheck forwards all of its work to ResourceLoader. SignatureVerifier compares a supplied
 * hash with one built from a value through a lazily created cipher transform, and TextCodec builds
 * three byte tables from a key and decodes characters from them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

/// <summary>
/// Every member, the static constructor included, hands its work to ResourceLoader.AcquireLoader()
/// together with ResourceLoader.GetResourceStream(); instance calls pass this in the argument
/// array, and Validate and Create cast the returned object to their result type.
/// </summary>
internal sealed class ThresholdCheck
{
    internal static ThresholdCheck CheckAlways;
    internal static ThresholdCheck ChecheckOneOutOfThree;
    internal static ThresholdCheck Default;
    private static readonly Random Random;
    private static readonly object Lock;

    private readonly double thresholdProbability;

    private ThresholdCheck(double thresholdProbability)
    {
        this.SetThreshold(thresholdProbability);
    }

    static ThresholdCheck()
    {
        ResourceLoader.AcquireLoader().InvokeMethod(ResourceLoader.GetResourceStream(), "Ej2jU['d?e", null);
    }

    internal bool Validate()
    {
        return (bool)ResourceLoader.AcquireLoader().InvokeFunction(ResourceLoader.GetResourceStream(), "", new object[] { this });
    }

    internal static ThresholdCheck Create(double thresholdProbability)
    {
        return (ThresholdCheck)ResourceLoader.AcquireLoader().InvokeFunction(ResourceLoader.GetResourceStream(), "", new object[] { thresholdProbability });
    }

    private void SetThreshold(double thresholdProbability)
    {
        ResourceLoader.AcquireLoader().InvokeMethod(ResourceLoader.GetResourceStream(), "", new object[] { this, thresholdProbability });
    }
}

internal sealed class PsDocument : PdfSourceDocument
{
    internal PsDocument(ConvertRequestBuilder fileData) : base(fileData, new ConverterRegistry())
    {
    }

    internal PsDocument(ConvertRequestBuilder fileData, LoadSettings format) : base(fileData, format)
    {
    }

    /// <summary>
    /// Loads the document from the source stream with PostScript load options and stores it in the
    /// inherited document field.
    /// </summary>
    public override void GetPageCount2()
    {
        DraneZo.PsLoadOptions options = new DraneZo.PsLoadOptions();
        this.document = DocumentLoader2.LoadCadWithOptions(this.GetSourceStream(), options);
    }

    /// <summary>
    /// A new info object is built on each read from the loaded document, its file type and its
    /// size.
    /// </summary>
    public override GalnoRas.Conversion.Contracts.IDocumentInfo DocumentInfo
    {
        get
        {
            return new GalnoRas.Conversion.Contracts.PsDocumentInfo(this.GetDocument(), this.GetFileType(), this.GetSize());
        }
    }
}

internal sealed class ImageConverter3 : ConverterBase<SvgDocumentLoader, ImageConvertOptions>
{
    public ImageConverter3(ConversionRequest optimizeConvertResult) : base(optimizeConvertResult)
    {
    }

    /// <summary>
    /// Each format SvgLoader.CanLoad accepts is paired with every raster and metafile type listed
    /// here.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo =
        ConverterBase<SvgDocumentLoader, ImageConvertOptions>.CreateSourceTargetPairs(SvgLoader.CanLoad, new GalnoRas.Conversion.FileTypes.FileType[]
        {
            ImageFileType.Tiff, ImageFileType.Tif, ImageFileType.Jpeg, ImageFileType.Jpg,
            ImageFileType.Png, ImageFileType.Gif, ImageFileType.Bmp, ImageFileType.Ico,
            ImageFileType.Psd, ImageFileType.Webp, ImageFileType.Jp2, ImageFileType.Emf,
            ImageFileType.Wmf, ImageFileType.Dcm, ImageFileType.Dicom, ImageFileType.Emz,
            ImageFileType.Wmz, ImageFileType.Tga, ImageFileType.Jfif, ImageFileType.J2k
        });

    protected override void WriteOutput(SvgDocumentLoader doc, Stream stream, CancellationToken token = default(CancellationToken))
    {
        SvgDocumentLoader localdoc = doc;

        // Only a drawing under 1920 wide and under 1200 high is resized: its width is set to 1920
        // and its new height is computed from the current width and height.
        if (localdoc.GetWidth() < 1920f && localdoc.GetHeight() < 1200f)
        {
            float newHeight = localdoc.GetWidth() / localdoc.GetHeight() * 1920f;
            localdoc.SetSize(1920f, newHeight);
        }

        Aspose.Svg.Rendering.Image.ImageRenderingOptions options = new Aspose.Svg.Rendering.Image.ImageRenderingOptions
        {
            PageSetup = { AnyPage = new Aspose.Svg.Drawing.Page(new Aspose.Svg.Drawing.Size((int)localdoc.GetWidth(), (int)localdoc.GetHeight())) },
            BackgroundColor = System.Drawing.Color.Transparent,
        };

        using (MemoryStreamProvider provider = new MemoryStreamProvider())
        {
            using (Aspose.Svg.Rendering.SvgRenderer renderer = DocumentLoader2.CreateSvgRenderer())
            {
                using (Aspose.Svg.Rendering.Image.ImageDevice device = new Aspose.Svg.Rendering.Image.ImageDevice(options, provider))
                {
                    renderer.Render(device, localdoc.GetDocument());
                }
            }

            // Only the first stream the provider collected is used, and it is rewound before being
            // read as an image.
            Stream imageStreamPart = provider.GetMemoryStreams()[0];
            imageStreamPart.Position = 0;

            using (SelneNo.Image image = DocumentLoader2.LoadImage(imageStreamPart))
            {
                SelneNo.ImageOptionsBase saveOptions = this.GetImageSaveOptions(image);
                image.Save(stream, saveOptions);
            }

            // After the image is saved in the target format, ImageConverter.ConvertImage is run on
            // the output stream with the same convert options.
            ImageConverter.ConvertImage(stream, this.GetConvertOptions());
        }
    }

    protected override void WritePage(SvgDocumentLoader doc, Stream streamResult, int pageNumber, CancellationToken token = default(CancellationToken))
    {
        // The page number is ignored, so every page request renders the whole drawing.
        this.WriteOutput(doc, streamResult, token);
    }
}

internal sealed class SevenZipConverter4 : CompressionConverterBase<LhaArchiveSource>
{
    public SevenZipConverter4(ConversionRequest optimizeConvertResult) : base(optimizeConvertResult)
    {
    }

    public static readonly IEnumerable<KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo =
        ConverterBase<LhaArchiveSource, CompressionConvertOptions>.CreateSourceTargetPairs(LhaLoaderFactory.CanLoad, new GalnoRas.Conversion.FileTypes.FileType[]
        {
            CompressionFileType.SevenZ
        });

    protected override void WriteOutput(LhaArchiveSource doc, Stream stream, CancellationToken token = default(CancellationToken))
    {
        Aspose.Zip.SevenZip.SevenZipArchive archive;
        CompressionConvertOptions convertOption;
        Aspose.Zip.Saving.SevenZipAESEncryptionSettings encryptionSettings;
        Stream entryStream;

        LhaArchiveSource lhaDocumentHandler = doc;
        convertOption = this.GetConvertOptions();
        encryptionSettings = null;
        // AES encryption is set up only for a non-empty password; otherwise the entries are stored
        // without encryption settings.
        if (!string.IsNullOrEmpty(convertOption.Password))
        {
            encryptionSettings = new Aspose.Zip.Saving.SevenZipAESEncryptionSettings(convertOption.Password);
        }

        archive = DocumentLoader2.Create7ZipArchiveWithSettings(new Aspose.Zip.Saving.SevenZipEntrySettings((Aspose.Zip.Saving.SevenZipCompressionSettings)null, (Aspose.Zip.Saving.SevenZipEncryptionSettings)encryptionSettings));
        using (archive)
        {
            // Each LHA entry is extracted into its own memory stream and added to the 7z archive
            // under the same name, and the archive is saved once after all entries have been
            // added.
            foreach (Aspose.Zip.Lha.LhaArchiveEntry lhaEntry in lhaDocumentHandler.GetDocument().Entries)
            {
                entryStream = new MemoryStream();
                lhaEntry.Extract(entryStream);
                archive.CreateEntry(lhaEntry.Name, entryStream);
            }

            archive.Save(stream);
        }
    }
}

internal static class SignatureVerifier
{
    private static BlockCipherTransform transform;
    private static bool initialized;
    /// <summary>
    /// 65537 is the common RSA public exponent; it is paired with the modulus built from KeyBytes.
    /// </summary>
    private static readonly BigInteger PublicExponent = BigInteger.ValueOf(65537ul);
    private static readonly byte[] KeyBytes = GetKey();
    private static readonly object Synchronizer = new object();

    /// <summary>
    /// Double-checked locking: the flag is read once without the lock and again inside it, so the
    /// transform is built at most once even when several threads arrive together.
    /// </summary>
    private static void EnsureInitialized()
    {
        if (initialized)
        {
            return;
        }

        lock (Synchronizer)
        {
            if (initialized)
            {
                return;
            }

            // The sign argument 1 makes the modulus read as a positive number from the key bytes.
            var modulus = new BigInteger(1, KeyBytes);
            var keySource = new CipherParameters(false, modulus, PublicExponent);
            transform = new BlockCipherTransform(true, keySource, false);

            initialized = true;
        }
    }

    private static byte[] GetKey()
    {
        var ir = new byte[] { };

        return ir;
    }

    /// <summary>
    /// A null hash always gives false. A null or empty value is handled according to modularIndex:
    /// 1 throws ArgumentNullException, 2 throws NullReferenceException, 0 returns false and any
    /// other value throws ArgumentOutOfRangeException. Otherwise the value is encrypted with the
    /// shared transform and compared byte by byte with computedHash.
    /// </summary>
    public static bool Verify(object value, byte[] computedHash, ulong valueLength, int modularIndex)
    {
        if (computedHash == null)
        {
            return false;
        }

        if (IsNullOrEmptyValue(value))
        {
            switch (modularIndex)
            {
                case 1:
                    throw new ArgumentNullException(ResourceStrings.GetString(1061110717));
                case 2:
                    throw new NullReferenceException(ResourceStrings.GetString(1061110717));
                case 0:
                    return false;
                default:
                    throw new ArgumentOutOfRangeException(ResourceStrings.GetString(1061110689));
            }
        }

        EnsureInitialized();

        byte[] hash = BytesEncoder.EncryptValue(value, valueLength, transform, null);

        return AreEqual(computedHash, hash);
    }

    /// <summary>
    /// Arrays of different length are unequal straight away; otherwise the first differing byte
    /// ends the loop with false.
    /// </summary>
    private static bool AreEqual(byte[] computedHash, byte[] hash)
    {
        if (computedHash.Length != hash.Length)
        {
            return false;
        }

        for (int index = 1 - 1; index < computedHash.Length; index++)
        {
            if (computedHash[index] != hash[index])
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Null arguments throw. Each element of valueArray is turned into bytes and written in order
    /// into one buffer, which is then read with valueLength through LengthPrefixedReader against
    /// valueBytes.
    /// </summary>
    public static byte[] ComputeKeyedHash(object[] valueArray, byte[] valueBytes, ulong valueLength)
    {
        if (valueArray == null)
        {
            throw new ArgumentNullException(ResourceStrings.GetString(1061109854));
        }

        if (valueBytes == null)
        {
            throw new ArgumentNullException(ResourceStrings.GetString(1061109827));
        }

        byte[] intermediate;
        using (MemoryStream scopeState = new MemoryStream())
        {
            foreach (object keyValuePair in valueArray)
            {
                var val = BytesEncoder.ToBytes(keyValuePair);
                scopeState.Write(val, 0, val.Length);
            }

            intermediate = scopeState.ToArray();
        }

        LengthPrefixedReader hashCode = new LengthPrefixedReader(intermediate, (long)valueLength);

        return hashCode.ReadPrefixedBytes(valueBytes);
    }

    /// <summary>
    /// Strings are never enumerated, so "" counts as not empty. Another enumerable counts as empty
    /// when any item, checked recursively, is null or empty: new object[] { 1, null } gives true,
    /// while an empty array gives false because it has no items to check.
    /// </summary>
    internal static bool IsNullOrEmptyValue(object value)
    {
        if (value == null)
        {
            return true;
        }

        if (!(value is string))
        {
            if (value is IEnumerable enumerable)
            {
                foreach (object item in enumerable)
                {
                    if (IsNullOrEmptyValue(item))
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }
}

internal sealed class XzConverter2 : ConverterFactoryBase
{
    /// <summary>
    /// The constructor is private, so instances come only from Create.
    /// </summary>
    private XzConverter2(ConverterSettings settings) : base(settings, typeof(XzArchiveDocument))
    {
    }

    public static readonly IEnumerable<GalnoRas.Conversion.FileTypes.FileType> CanLoad = new GalnoRas.Conversion.FileTypes.FileType[]
    {
        CompressionFileType.Xz
    };

    public static XzConverter2 Create(ConverterSettings settings)
    {
        return new XzConverter2(settings);
    }
}

internal sealed class TextCodec : TextCodecBase
{
    /// <summary>
    /// Entry i of each table combines row i of ArchiveConstants.MAGIC1 with byte i of the key: the
    /// first XORs it with the key byte, the second adds half of the reversed key's byte, and the
    /// third subtracts a third of the key byte, each cut to a byte. The key therefore needs at
    /// least as many ASCII bytes as the tables have entries, or indexing throws.
    /// </summary>
    internal TextCodec(string key) : base(key)
    {
        byte[] keyBytes = System.Text.Encoding.ASCII.GetBytes(key);
        byte[] keyRevBytes = System.Text.Encoding.ASCII.GetBytes(key);
        Array.Reverse(keyRevBytes, 1 - 1, keyRevBytes.Length);

        for (int i = 1 - 1; i < GetPrimaryTable().Length; i++)
        {
            GetPrimaryTable()[i] = (byte)(ArchiveConstants.MAGIC1[1 - 1, i] ^ keyBytes[i]);
            GetSecondaryTable()[i] = (byte)(ArchiveConstants.MAGIC1[2 - 1, i] + keyRevBytes[i] / 2);
            GetTertiaryTable()[i] = (byte)(ArchiveConstants.MAGIC1[3 - 1, i] - keyBytes[i] / 3);
        }
    }

    internal override char DecodeFirstChar(string key, int iv)
    {
        // + binds tighter than ^, so the table byte is XORed with key[iv] + 17 rather than 17
        // being added afterwards.
        return (char)(this.GetPrimaryTable()[iv] ^ key[iv] + 17);
    }

    internal override char DecodeSecondChar(string key, int iv)
    {
        return (char)(this.GetSecondaryTable()[iv] ^ (204 | ArchiveConstants.MAGIC1[2 - 1, iv]));
    }

    internal override char DecodeThirdChar(string key, int iv)
    {
        char retVal = '0';

        // Positions divisible by 3 (0, 3, 6) use division by the first constant row; the rest,
        // such as 1 or 4, multiply by the second row and divide by 12.
        if (iv % 3 == 0)
        {
            retVal = (char)(this.GetTertiaryTable()[iv] / ArchiveConstants.MAGIC1[1 - 1, iv]);
        }
        else
        {
            retVal = (char)(this.GetTertiaryTable()[iv] * ArchiveConstants.MAGIC1[2 - 1, iv] / 12);
        }

        return retVal;
    }

    internal override TextCodecBase Create(string key)
    {
        return new TextCodec(key);
    }
}

internal sealed class DiagramSvgConverter : ConverterBase<DiagramDocument, PageDescriptionLanguageConvertOptions>
{
    public DiagramSvgConverter(ConversionRequest optimizeConvertResult) : base(optimizeConvertResult)
    {
    }

    /// <summary>
    /// Every format VisioConverterSettings.CanLoad accepts is paired with SVG and SVGZ.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo =
        ConverterBase<DiagramDocument, PageDescriptionLanguageConvertOptions>.CreateSourceTargetPairs(VisioConverterSettings.CanLoad, new GalnoRas.Conversion.FileTypes.FileType[]
        {
            PageDescriptionLanguageFileType.Svg, PageDescriptionLanguageFileType.Svgz
        });

    protected override void WriteOutput(DiagramDocument doc, Stream stream, CancellationToken token = default(CancellationToken))
    {
        // The whole diagram is prepared with its master pages and saved as SVG; for SVGZ the
        // stream is then compressed in place by CompressGzip.
        Aspose.Diagram.Diagram diagram = DiagramMasterPages.CreateMasterPages(doc.GetDocument());
        Aspose.Diagram.Saving.SVGSaveOptions svgOptions = this.GetSvgSaveOptions(diagram);
        diagram.Save(stream, svgOptions);
        if (this.GetConvertOptions().Format == PageDescriptionLanguageFileType.Svgz)
        {
            GzipExtensions.CompressGzip(stream);
        }
    }

    protected override void WritePage(DiagramDocument doc, Stream stream, int pageNumber, CancellationToken token = default(CancellationToken))
    {
        // The 1-based page number is turned into the zero-based index CreateMasterPage takes.
        Aspose.Diagram.Diagram diagram = DiagramMasterPages.CreateMasterPage(doc.GetDocument(), pageNumber - 1);
        Aspose.Diagram.Saving.SVGSaveOptions svgOptions = this.GetSvgSaveOptions(diagram);
        diagram.Save(stream, svgOptions);

        if (this.GetConvertOptions().Format == PageDescriptionLanguageFileType.Svgz)
        {
            GzipExtensions.CompressGzip(stream);
        }
    }
}

internal sealed class PsdOptionsBuilder : ImageSaveOptionsBuilder
{
    public PsdOptionsBuilder(LoadOptions loadOptions) : base(loadOptions)
    {
    }

    /// <summary>
    /// Save options are looked up for the PDF file type, then ApplyConvertOptions adjusts them from
    /// doc and the convert options.
    /// </summary>
    public override Aspose.PSD.ImageOptionsBase CreateImageOptions(Aspose.PSD.Image doc, ConvertOptions options)
    {
        Aspose.PSD.ImageOptionsBase saveOptions = ImageSaveOptionsBuilder.GetOptionsForFileType(PdfFileType.Pdf);
        ImageSaveOptionsBuilder.ApplyConvertOptions(saveOptions, doc, options);

        return saveOptions;
    }
}
