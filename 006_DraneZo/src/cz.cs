/*
 * Maps page information and enum values onto rendering settings, reads streams to the end, checks
 * whether image bytes already have an accepted layout, and re-encodes them when they do not. It
 * also holds page parts, header fields, sizes, loader components, an HTTP responder and image
 * attributes. ImageBytes.ConvertToSupportedFormat is the main image path: it detects the format
 * and runs the matching structural check. Only when that check fails does it decode through
 * RasterCanvas and re-encode through WriteToBytes. ImageAttributeSet2 relies on VisitNode having
 * filled its fields before ApplyEntry or its emit method reads them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using Aspose.Pcl.Creader.Attr;

internal static class DocumentMappers
{
    /// <summary>
    /// Builds a fresh settings object from pageInfo. The filter, image settings and buffer are
    /// always attached, while the bold, italic and color parts are attached only when pageInfo
    /// supplies them.
    /// </summary>
    internal static DocumentSettings3 CreateDocumentSettings(PageInfo2 pageInfo)
    {
        DocumentSettings3 settings = new DocumentSettings3();
        _ = CultureHolder2.evro.TwoLetterISOLanguageName;
        NameFilter filter = new NameFilter();
        filter.avtt(StringTable5.Lookup(-844749351));
        settings.gbrt(filter);
        ImageSettings imageSettings = new ImageSettings();
        // The same pageInfo.edzt() value goes to all four image setters, so they always start out
        // equal.
        imageSettings.bsgt(pageInfo.edzt());
        imageSettings.bsgv(pageInfo.edzt());
        imageSettings.bsgz(pageInfo.edzt());
        imageSettings.bsgx(pageInfo.edzt());
        PageLayout7 layout = new PageLayout7(PageSizeKind.Point, pageInfo.edzu());
        // The buffer size is the layout value rounded up to a whole number, so 12.2 gives 13. A
        // value of exactly 12.0 stays 12.
        ImageBuffer buffer = new ImageBuffer((uint)Math.Ceiling(layout.fmwn()));
        FontStyle3 style = pageInfo.edzv();
        // Each style bit is tested on its own, so Bold|Italic sets both flags, and a style with
        // neither bit leaves both flags unset.
        if ((style & FontStyle3.Bold) == FontStyle3.Bold)
        {
            OptionFlag boldFlag = new OptionFlag(true);
            settings.gbqp(boldFlag);
        }
        if ((style & FontStyle3.Italic) == FontStyle3.Italic)
        {
            OptionFlag italicFlag = new OptionFlag(true);
            settings.gbqr(italicFlag);
        }
        // The `as` cast yields null when edzw() returns an object that does not implement
        // IColorSource2. In that case no color is set. Otherwise the red, green and blue channels
        // are copied one at a time from GetColor().
        IColorSource2 colorSource = (object)pageInfo.edzw() as IColorSource2;
        if (colorSource != null)
        {
            PaletteColor color = new PaletteColor();
            color.SetRed(colorSource.GetColor().R);
            color.SetGreen(colorSource.GetColor().G);
            color.SetBlue(colorSource.GetColor().B);
            settings.gbrb(color);
        }
        settings.gbrx(imageSettings);
        settings.gbrh(buffer);
        return settings;
    }

    /// <summary>
    /// Converts a line join to its counterpart. Any value outside Round, Bevel and Miter falls back
    /// to Bevel.
    /// </summary>
    public static CompressionKind2 MapSourceKind(LineJoinType joinType)
    {
        switch (joinType)
        {
            case LineJoinType.Round:
                return CompressionKind2.Round;
            case LineJoinType.Bevel:
                return CompressionKind2.Bevel;
            case LineJoinType.Miter:
                return CompressionKind2.Miter;
            default:
                return CompressionKind2.Bevel;
        }
    }

    /// <summary>
    /// Reads from the stream's current position until Read returns 0, copying in 16 KB chunks. An
    /// empty or exhausted stream gives an empty array, and the stream is not rewound or closed.
    /// </summary>
    public static byte[] ReadAllBytes(Stream stream)
    {
        byte[] buffer = new byte[16384];
        using (MemoryStream memoryStream = new MemoryStream())
        {
            int read;
            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                memoryStream.Write(buffer, 0, read);
            }
            return memoryStream.ToArray();
        }
    }

    /// <summary>
    /// Converts a line cap. Butt and any unlisted value both map to Flat.
    /// </summary>
    public static ResultKind MapModeKind(LineCapType capType)
    {
        switch (capType)
        {
            case LineCapType.Butt:
                return ResultKind.Flat;
            case LineCapType.Square:
                return ResultKind.Square;
            case LineCapType.Round:
                return ResultKind.Round;
            default:
                return ResultKind.Flat;
        }
    }

    /// <summary>
    /// Only Jpeg, Png and Tiff have their own codec ids. Every other kind gets CodecId.Default.
    /// </summary>
    internal static CodecId MapCodecKind(CodecKind codecKind)
    {
        if (codecKind == CodecKind.Jpeg)
        {
            return CodecId.Jpeg;
        }
        if (codecKind == CodecKind.Png)
        {
            return CodecId.Png;
        }
        if (codecKind == CodecKind.Tiff)
        {
            return CodecId.Tiff;
        }
        return CodecId.Default;
    }

    /// <summary>
    /// Clamp, Tile and any unlisted mode all give WrapCode.Tile. The three flip modes keep their
    /// own codes.
    /// </summary>
    public static WrapCode MapWrapMode(PatternTileMode tileMode)
    {
        switch (tileMode)
        {
            default:
                return WrapCode.Tile;
            case PatternTileMode.Clamp:
                return WrapCode.Tile;
            case PatternTileMode.Tile:
                return WrapCode.Tile;
            case PatternTileMode.TileFlipX:
                return WrapCode.TileFlipX;
            case PatternTileMode.TileFlipY:
                return WrapCode.TileFlipY;
            case PatternTileMode.TileFlipXY:
                return WrapCode.TileFlipXY;
        }
    }
}

/// <summary>
/// Groups a page header, a footer and an ordered list of items, and exposes them as child nodes for
/// block traversal.
/// </summary>
internal sealed class ResourceContainer : IBlockProvider
{
    private PageHeader header;

    private PageFooter footer;

    private List<PageItem> items = new List<PageItem>();

    internal PageHeader GetHeader()
    {
        return this.header;
    }

    internal void SetHeader(PageHeader value)
    {
        this.header = value;
    }

    internal PageFooter GetFooter()
    {
        return this.footer;
    }

    internal void SetFooter(PageFooter value)
    {
        this.footer = value;
    }

    /// <summary>
    /// Returns a copy, so changing the array does not change the stored list.
    /// </summary>
    internal PageItem[] GetItems()
    {
        return this.items.ToArray();
    }

    /// <summary>
    /// Always returns a new empty array.
    /// </summary>
    public QualifiedName2[] GetTables()
    {
        return new QualifiedName2[0];
    }

    /// <summary>
    /// Header first, footer second, then the items in list order, each tagged with a name from the
    /// string table. A null header or footer passes through the cast as null. A non-null object
    /// that does not implement IBlockProvider makes the explicit cast throw InvalidCastException.
    /// </summary>
    public ChildNode[] GetGlyphs()
    {
        List<ChildNode> nodes = new List<ChildNode>();
        nodes.Add(new ChildNode(StringTable5.Lookup(-844718074), (IBlockProvider)header));
        nodes.Add(new ChildNode(StringTable5.Lookup(-844718043), (IBlockProvider)footer));
        foreach (PageItem item in items)
        {
            nodes.Add(new ChildNode(StringTable5.Lookup(-844747323), (IBlockProvider)item));
        }
        return nodes.ToArray();
    }
}

internal static class ImageBytes
{
    /// <summary>
    /// Re-encodes the canvas according to its own kind. Jpeg, Png and Tiff are written in the same
    /// format, Gif is written as Png, and every other kind goes through fvpt with the argument 100.
    /// </summary>
    internal static byte[] WriteToBytes(RasterCanvas canvas)
    {
        MemoryStream memoryStream = new MemoryStream();
        switch (canvas.fvpj())
        {
            case ImageKind.Jpeg:
            case ImageKind.Png:
            case ImageKind.Tiff:
                canvas.fvps((Stream)memoryStream, canvas.fvpj());
                break;
            case ImageKind.Gif:
                canvas.fvps((Stream)memoryStream, ImageKind.Png);
                break;
            default:
                canvas.fvpt(memoryStream, 100);
                break;
        }
        // The stream is handed to StreamCopier.bepz to get the result bytes without first being
        // rewound here.
        return StreamCopier.bepz(memoryStream);
    }

    /// <summary>
    /// Data that passes IsSupportedImage comes back as the same array instance. Anything else is
    /// decoded and re-encoded. Any exception during decoding or encoding is swallowed and replaced
    /// by the StreamCopier.beqd() result.
    /// </summary>
    internal static byte[] ConvertToSupportedFormat(byte[] data)
    {
        if (IsSupportedImage(data))
        {
            return data;
        }
        byte[] result;
        try
        {
            using (RasterCanvas canvas = new RasterCanvas(data))
            {
                result = WriteToBytes(canvas);
            }
        }
        catch
        {
            result = StreamCopier.beqd();
        }
        return result;
    }

    /// <summary>
    /// Dispatches on the detected format. Jpeg data is checked with IsJpegImage, Png with
    /// IsPngImage, Tiff with TiffImageHeader.IsSupportedFormat through IsBitmapImage, and Icon with
    /// ImageCodec.IsIcon through IsTiffImage. Every other detected format is rejected.
    /// </summary>
    private static bool IsSupportedImage(byte[] data)
    {
        switch (ImageCodec.DetectFormat(data))
        {
            case ImageKind.Jpeg:
                return IsJpegImage(data);
            case ImageKind.Png:
                return IsPngImage(data);
            case ImageKind.Tiff:
                return IsBitmapImage(data);
            case ImageKind.Icon:
                return IsTiffImage(data);
            default:
                return false;
        }
    }

    internal static bool IsJpegImage(byte[] data)
    {
        using (MemoryStream input = new MemoryStream(data))
        {
            BigEndianReader reader = new BigEndianReader((Stream)input);
            // Skips the first big-endian 16-bit value, the start-of-image marker.
            reader.beee();
            ushort marker = reader.beee();
            // Walks segments until a frame header is reached: any marker 0xFFC0–0xFFCF except
            // 0xFFC4 and 0xFFCC. Reaching one without an earlier match returns false.
            while ((marker & 0xFFF0) != 0xFFC0 || marker == 0xFFC4 || marker == 0xFFCC)
            {
                // Returns true as soon as a marker in 0xFFE0–0xFFE2, or 0xFFED or 0xFFEE, appears
                // before the frame header.
                if ((marker >= 0xFFE0 && marker <= 0xFFE2) || marker == 0xFFED || marker == 0xFFEE)
                {
                    return true;
                }
                ushort length = reader.beee();
                // A segment length counts its own two bytes, so the seek skips length-2. For
                // example, a length of 0x0043 skips 65 bytes to the next marker.
                input.Seek((long)(length - 2), SeekOrigin.Current);
                marker = reader.beee();
            }
        }
        return false;
    }

    /// <summary>
    /// Walks the chunks after the 8-byte signature. Each chunk is a 4-byte big-endian length, a
    /// 4-byte type, then the data and a 4-byte CRC. The method records the first and last chunk
    /// types it sees.
    /// </summary>
    internal static bool IsPngImage(byte[] data)
    {
        using (MemoryStream input = new MemoryStream(data))
        {
            BigEndianReader reader = new BigEndianReader((Stream)input);
            input.Position = 8L;
            string firstChunk = string.Empty;
            string lastChunk = string.Empty;
            bool isFirst = true;
            // The loop continues only while at least 8 bytes remain for another length and type,
            // so a shorter tail is ignored.
            while (input.Position <= input.Length - 8L)
            {
                uint length = reader.beec();
                string chunkType = new string(reader.been(4));
                if (isFirst)
                {
                    firstChunk = chunkType;
                    isFirst = false;
                }
                lastChunk = chunkType;
                // Rejects a chunk whose data and CRC would run past the end. For example, if
                // position 16 follows the first header, length 13 needs 16+13+4=33 bytes in total.
                // Because the sum is done in long, a huge length cannot wrap around.
                if (input.Position + (long)length + 4L > input.Length)
                {
                    return false;
                }
                // Skips the data and the CRC, moving to the next chunk header.
                input.Seek((long)(length + 4u), SeekOrigin.Current);
            }
            // Accepts the data only when both the first and the last chunk types equal their
            // string-table values.
            return firstChunk == StringTable5.Lookup(-845077401) && lastChunk == StringTable5.Lookup(-845077396);
        }
    }

    internal static bool IsBitmapImage(byte[] data)
    {
        return new TiffImageHeader(data).IsSupportedFormat();
    }

    internal static bool IsTiffImage(byte[] data)
    {
        return ImageCodec.IsIcon(data);
    }
}

/// <summary>
/// Holds header fields as read elsewhere. The only behavior here is ToString, which formats every
/// field into one text using string-table formats.
/// </summary>
internal struct FileHeader2
{
    public uint Version;

    public uint Flags;

    public uint Signature;

    public ProfileClass TypeInfo;

    public ColorSpaceKind2 CreatedStamp;

    public ColorSpaceKind2 ModifiedStamp;

    public SixValueRecord OwnerInfo;

    public uint Checksum;

    public PlatformId ModeInfo;

    public ShaderFlags FileOptions;

    public uint Size;

    public uint Offset;

    public ImageFlags EntryList;

    public RenderingIntent PolicyInfo;

    public TransformMatrix TagInfo;

    public uint Count;

    public byte[] Data;

    public byte[] Trailer;

    /// <summary>
    /// Requires both Data and Trailer to be non-null, and Trailer to have at least one element. A
    /// null array fails in the foreach, and an empty Trailer fails when indexing [0]. Only the
    /// first trailer byte is printed.
    /// </summary>
    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.AppendFormat(StringTable5.Lookup(-845050856), Version);
        stringBuilder.AppendFormat(StringTable5.Lookup(-845050825), Flags);
        // The bytes from BitConverter are passed in reverse index order. On a little-endian
        // machine 0x11223344 yields [44,33,22,11], so the format receives 0x11, 0x22, 0x33 and
        // 0x44, most significant first.
        byte[] array = BitConverter.GetBytes(Signature);
        object[] array2 = new object[4];
        array2[0] = array[3];
        array2[1] = array[2];
        array2[2] = array[1];
        array2[3] = array[0];
        stringBuilder.AppendFormat(StringTable5.Lookup(-845050683), array2);
        stringBuilder.AppendFormat(StringTable5.Lookup(-845050643), ByteFormatter.ggjx(TypeInfo));
        stringBuilder.AppendFormat(StringTable5.Lookup(-845050747), CreatedStamp);
        stringBuilder.AppendFormat(StringTable5.Lookup(-845050722), ModifiedStamp);
        stringBuilder.AppendFormat(StringTable5.Lookup(-845050706), OwnerInfo);
        // The same reversal is applied here, but each byte is cast to char, so the four bytes are
        // shown as characters rather than numbers.
        array = BitConverter.GetBytes(Checksum);
        object[] array3 = new object[4];
        array3[0] = (char)array[3];
        array3[1] = (char)array[2];
        array3[2] = (char)array[1];
        array3[3] = (char)array[0];
        stringBuilder.AppendFormat(StringTable5.Lookup(-845050691), array3);
        stringBuilder.AppendFormat(StringTable5.Lookup(-845050542), ModeInfo);
        stringBuilder.AppendFormat(StringTable5.Lookup(-845050515), FileOptions);
        stringBuilder.AppendFormat(StringTable5.Lookup(-845050501), Size);
        stringBuilder.AppendFormat(StringTable5.Lookup(-845050606), Offset);
        stringBuilder.AppendFormat(StringTable5.Lookup(-845050592), EntryList);
        stringBuilder.AppendFormat(StringTable5.Lookup(-845050567), PolicyInfo);
        stringBuilder.AppendFormat(StringTable5.Lookup(-845050403), TagInfo);
        stringBuilder.AppendFormat(StringTable5.Lookup(-845050378), Count);
        StringBuilder stringBuilder4 = new StringBuilder();
        // Each byte is formatted on its own with the same string-table format, and the joined text
        // is then inserted as one argument.
        byte[] array4 = Data;
        foreach (byte value in array4)
        {
            stringBuilder4.AppendFormat(StringTable5.Lookup(-844775943), value);
        }
        stringBuilder.AppendFormat(StringTable5.Lookup(-845050494), stringBuilder4);
        stringBuilder.AppendFormat(StringTable5.Lookup(-845050468), Trailer[0]);
        return stringBuilder.ToString();
    }
}

/// <summary>
/// An immutable pair of non-negative integers compared by value.
/// </summary>
internal sealed class Dimensions
{
    private int width;

    private int height;

    /// <summary>
    /// Zero is allowed, and negative values throw. Width is checked and stored before height is
    /// checked.
    /// </summary>
    public Dimensions(int width, int height)
    {
        if (width < 0)
        {
            throw new ArgumentOutOfRangeException(StringTable5.Lookup(-843747924), string.Format(StringTable5.Lookup(-843747919), width));
        }
        SetWidth(width);
        if (height < 0)
        {
            throw new ArgumentOutOfRangeException(StringTable5.Lookup(-843747768), string.Format(StringTable5.Lookup(-843747919), height));
        }
        SetHeight(height);
    }

    internal int GetWidth()
    {
        return this.width;
    }

    private void SetWidth(int value)
    {
        this.width = value;
    }

    internal int GetHeight()
    {
        return this.height;
    }

    private void SetHeight(int value)
    {
        this.height = value;
    }

    /// <summary>
    /// Two instances are equal only when both width and height match. Null and other types are
    /// never equal.
    /// </summary>
    public override bool Equals(object obj)
    {
        Dimensions other = obj as Dimensions;
        if (other == null)
        {
            return false;
        }
        if (GetWidth() == other.GetWidth())
        {
            return GetHeight() == other.GetHeight();
        }
        return false;
    }

    /// <summary>
    /// Combines the hash codes of both sides, so equal dimensions hash the same, as Equals
    /// requires.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCombiner.dtao(GetWidth().GetHashCode(), GetHeight().GetHashCode());
    }
}

/// <summary>
/// Base for loaders that share one context and four components built from it, plus an output stream
/// set through Write.
/// </summary>
internal abstract class ResourceLoaderBase : IResourceWriter, IReleasable
{
    protected ContextAccessor Source;

    internal ReaderComponent reader;

    internal RegexTokenDecoder decoder;

    internal EncoderComponent encoder;

    internal DefaultDispatcher transform;

    internal Stream OutputStream;

    public abstract void Release();

    /// <summary>
    /// The components are built from the context passed here.
    /// </summary>
    public ResourceLoaderBase(ContextAccessor context)
    {
        Source = context;
        InitializeComponents();
    }

    private void InitializeComponents()
    {
        reader = new ReaderComponent(Source);
        decoder = new RegexTokenDecoder(Source);
        encoder = new EncoderComponent(Source);
        transform = new DefaultDispatcher(Source);
    }

    /// <summary>
    /// Only replaces Source. The components created in the constructor keep the context they were
    /// built with.
    /// </summary>
    public void Add(ContextAccessor context)
    {
        Source = context;
    }

    public Stream GetOutputStream()
    {
        return this.OutputStream;
    }

    /// <summary>
    /// Stores the stream for later retrieval through GetOutputStream, which returns null until this
    /// has been called.
    /// </summary>
    [SpecialName]
    public void Write(Stream stream)
    {
        OutputStream = stream;
    }
}

internal sealed class HttpImageResponder : ComponentHostBase
{
    /// <summary>
    /// Builds a 200 OK response from the request, attaches it to the context, and copies the
    /// Content-Type and Content-Location headers from the request before handing off to Dispatch.
    /// </summary>
    public override void Process(HttpContextInfo context)
    {
        DocumentStream2 response = new DocumentStream2(HttpStatusCode.OK);
        response.edbs(context.__na0a990b0651f3ca5cef67c82());
        response.edbo(new ContentLocation2(context.__na0a990b0651f3ca5cef67c82().cmcs().elge(context.__na0a990b0651f3ca5cef67c82().cmcw()), context.__na0a990b0651f3ca5cef67c82().cmcw()));
        context.__n2c2f169d454821c437de95ce(response);
        // The ?? falls back to AttributeNames.nmo.dirl when the request has no Content-Type
        // header.
        context.__n02662beaaace8abc6746d273().edbm().exli().ftin((ContentTypeValue)(context.__na0a990b0651f3ca5cef67c82().cmcr()[HttpRequestHeader.ContentType] ?? (string)AttributeNames.nmo.dirl));
        // The request's Content-Location value is written to two response header collections, once
        // here and once on the next line.
        context.__n02662beaaace8abc6746d273().edbn().elgb()[HttpResponseHeader.ContentLocation] = context.__na0a990b0651f3ca5cef67c82().cmcs().elgb()[HttpRequestHeader.ContentLocation];
        context.__n02662beaaace8abc6746d273().edbm()[HttpResponseHeader.ContentLocation] = context.__na0a990b0651f3ca5cef67c82().cmcs().elgb()[HttpRequestHeader.ContentLocation];
        Dispatch(context);
    }
}

/// <summary>
/// Gathers seven image attributes through VisitNode, applies them to a render context, and writes
/// them out under id 179.
/// </summary>
internal sealed class ImageAttributeSet2 : AttributeValue2
{
    private Attribute3 colorMapping;

    private Attribute3 colorDepth;

    private Attribute3 sourceWidth;

    private Attribute3 sourceHeight;

    private Attribute3 destinationSize;

    private Attribute3 patternDefineId;

    private Attribute3 patternPersistence;

    /// <summary>
    /// Nothing is applied unless all seven attributes are present. A missing colorMapping returns
    /// early, and any other missing attribute skips the whole block.
    /// </summary>
    public override void ApplyEntry(RenderContext2 context)
    {
        IIndexedCollection collection = (IIndexedCollection)(object)context;
        if (colorMapping == null)
        {
            return;
        }
        if (colorDepth != null && sourceWidth != null && sourceHeight != null && destinationSize != null && patternDefineId != null && patternPersistence != null)
        {
            ITextStateSettings settings = collection.__nc6801e9380e9b8c4367ff749();
            int mapping = GetIntValue(colorMapping);
            settings.SetDashArray(DashPatterns.edzn(mapping));
            int depth = GetIntValue(colorDepth);
            // Only depths 0 to 2 are cast to ColorDepthKind. Any other value leaves the setting
            // unchanged.
            if (depth >= 0 && depth <= 2)
            {
                settings.SetRenderingIntent((ColorDepthKind)depth);
            }
            int width = GetIntValue(sourceWidth);
            context.__n8e0c1fd99dc318d0423c1a43().__n8ab2d5481fd269e35aee46c4(width);
            int height = GetIntValue(sourceHeight);
            context.__n8e0c1fd99dc318d0423c1a43().__nb893ae5eee687166657748d5(height);
            // The destination size is read as a pair, with element 0 and element 1 applied
            // separately.
            float[] size = GetFloatPair(destinationSize);
            context.__n8e0c1fd99dc318d0423c1a43().__nff7cef66ad5d023c471376ae(size[0]);
            context.__n8e0c1fd99dc318d0423c1a43().__na1471c26cfb4039ced258b90(size[1]);
            int patternId = GetIntValue(patternDefineId);
            // The integer is cast straight to PatternKind2 with no range check.
            PatternKind2 persistence = (PatternKind2)GetIntValue(patternPersistence);
            collection.__n911a016f7e11e5d0eda8f26d(patternId, persistence);
        }
    }

    /// <summary>
    /// Returns the id formatted from 179, the same number the emit method passes to godk at its
    /// end.
    /// </summary>
    [SpecialName]
    public override string GetAttributeId()
    {
        return ToHexString(179);
    }

    /// <summary>
    /// Writes the seven attributes in a fixed order and then emits 179.
    /// </summary>
    public override void __ne615c8d6406eccdde53b4a9c(Emitter4 emitter)
    {
        WriteAttribute(colorMapping, emitter);
        WriteAttribute(colorDepth, emitter);
        WriteAttribute(sourceWidth, emitter);
        WriteAttribute(sourceHeight, emitter);
        WriteAttribute(destinationSize, emitter);
        WriteAttribute(patternDefineId, emitter);
        WriteAttribute(patternPersistence, emitter);
        emitter.godk(179);
    }

    /// <summary>
    /// Stores the attribute in the field that matches its name. A later attribute with the same
    /// name overwrites the earlier one, and names that are not listed are ignored.
    /// </summary>
    protected internal override void VisitNode(Attribute3 attribute)
    {
        if (attribute.gfnf() == AttrName.ColorMapping)
        {
            colorMapping = attribute;
        }
        else if (attribute.gfnf() == AttrName.ColorDepth)
        {
            colorDepth = attribute;
        }
        else if (attribute.gfnf() == AttrName.SourceWidth)
        {
            sourceWidth = attribute;
        }
        else if (attribute.gfnf() == AttrName.SourceHeight)
        {
            sourceHeight = attribute;
        }
        else if (attribute.gfnf() == AttrName.DestinationSize)
        {
            destinationSize = attribute;
        }
        else if (attribute.gfnf() == AttrName.PatternDefineID)
        {
            patternDefineId = attribute;
        }
        else if (attribute.gfnf() == AttrName.PatternPersistence)
        {
            patternPersistence = attribute;
        }
    }

    public Attribute3 GetColorMapping()
    {
        return this.colorMapping;
    }

    public void SetColorMapping(Attribute3 value)
    {
        this.colorMapping = value;
    }

    public Attribute3 GetColorDepth()
    {
        return this.colorDepth;
    }

    public void SetColorDepth(Attribute3 value)
    {
        this.colorDepth = value;
    }

    public Attribute3 GetSourceWidth()
    {
        return this.sourceWidth;
    }

    public void SetSourceWidth(Attribute3 value)
    {
        this.sourceWidth = value;
    }

    public Attribute3 GetSourceHeight()
    {
        return this.sourceHeight;
    }

    public void SetSourceHeight(Attribute3 value)
    {
        this.sourceHeight = value;
    }

    public Attribute3 GetDestinationSize()
    {
        return this.destinationSize;
    }

    public void SetDestinationSize(Attribute3 value)
    {
        this.destinationSize = value;
    }

    public Attribute3 GetPatternDefineId()
    {
        return this.patternDefineId;
    }

    public void SetPatternDefineId(Attribute3 value)
    {
        this.patternDefineId = value;
    }

    public Attribute3 GetPatternPersistence()
    {
        return this.patternPersistence;
    }

    public void SetPatternPersistence(Attribute3 value)
    {
        this.patternPersistence = value;
    }
}
