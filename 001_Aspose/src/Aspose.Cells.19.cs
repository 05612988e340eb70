/*
 * Groups several independent internal helpers: record writers that size a payload for a string at
 * two bytes per character plus fixed bytes, a metafile inspector, a chart line renderer that turns
 * dash codes into pens, a counter-mode block-cipher byte generator, and small value holders for
 * image metrics, line geometry and fill rectangles. ImageInfoReader does all its parsing in the
 * constructor through Load, which detects the format, reads a header and then the records. The
 * header reader that Load creates decides which branches the bounds, DPI and page queries can use
 * later. BlockCipherStream2 keeps its key, counter and reseed count as shared state: each
 * successful Encrypt call advances the counter and rewrites the key, and once the reseed count
 * passes its limit Encrypt returns -1 until Decrypt reseeds. ValueElement and ExternalParser build
 * their encoded objects only when Open is called.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using Aspose.Cells;

/// <summary>
/// Writes a record of type 651: a value from RecordBase.WriteColor at payload offset 2, then the
/// sheet's name from offset 10.
/// </summary>
internal sealed class SheetNameRecord : RecordBase
{
    internal SheetNameRecord()
    {
        RecordType2 = 651;
    }

    internal void WriteSheetName(Aspose.Cells.Worksheet sheet)
    {
        string name = sheet.cizb;
        byte[] array;
        // Fourteen fixed bytes plus two per character, so the name "Data" gives 14 + 8 = 22 bytes,
        // and a null name leaves only the 14 fixed bytes.
        int num = 14;
        if (name != null)
        {
            num += name.Length * 2;
        }
        // Payload and the local array are the same buffer, so the writes below fill the record's
        // payload directly.
        Payload = array = new byte[num];
        RecordBase.WriteColor(array, 2, sheet.ciza, 64, sheet.cizr());
        // The name starts after the ten leading bytes; the fixed size leaves four more bytes
        // beyond the characters for the string writer.
        int num2 = 10;
        BinaryRecordCodec.WriteEmptyableString(array, num2, name);
    }
}

/// <summary>
/// Wraps an ExtendedFormatTable, given directly or found by object identifier, and passes the
/// random source with a zero argument to the base.
/// </summary>
internal sealed class ContainerAdapter : RecordBase3
{
    private readonly ExtendedFormatTable table;

    public ContainerAdapter(RandomSource3 random, ExtendedFormatTable table) : base(random, 0)
    {
        // A null table fails at construction, so GetStyleReference never returns null.
        this.table = table ?? throw new ArgumentNullException(StringTable.xjd(-301842745));
    }

    public ContainerAdapter(RandomSource3 random, ObjectIdentifier oid) : base(random, 0)
    {
        if (oid == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301842884));
        }
        // Only identifiers registered in the static kindsByPath map are accepted; an unknown one
        // throws ArgumentException rather than leaving the table null.
        if (!ExtendedFormatTable.kindsByPath.TryGetValue(oid, out this.table))
        {
            throw new ArgumentException(StringTable.xjd(-301842903), StringTable.xjd(-301842937));
        }
    }

    public ExtendedFormatTable GetStyleReference()
    {
        return this.table;
    }
}

/// <summary>
/// Parses a metafile from bytes once, at construction, and then answers questions about its format,
/// bounds, DPI, page count and records.
/// </summary>
internal sealed class ImageInfoReader
{
    private DisplayMode format;

    /// <summary>
    /// WmfRecord entries in file order; the terminating empty or end-of-file record is not stored.
    /// </summary>
    private readonly ArrayList records = new ArrayList();

    /// <summary>
    /// Created only for formats outside IsWmfOrPlaceable, which are Wmf and PlaceableWmf.
    /// </summary>
    private PacketHeader header;

    /// <summary>
    /// Created only when IsEmf holds, which is the PlaceableWmf format.
    /// </summary>
    private MetafileReader metafileReader;

    /// <summary>
    /// Created only for the formats covered by IsWmfOrPlaceable: Emf, EmfPlus and EmfPlusDual.
    /// </summary>
    private PlaceableHeaderReader placeableHeader;

    /// <summary>
    /// Cache for ComputeBounds; RectangleF.Empty means not yet computed, so an empty result is
    /// computed again on each call.
    /// </summary>
    private RectangleF bounds = RectangleF.Empty;

    /// <summary>
    /// When false, Emf and EmfPlusDual records for which HasMagic is true are dropped while
    /// reading.
    /// </summary>
    private bool includeFlagged;

    public ImageInfoReader(Stream stream, bool includeFlagged)
    {
        this.includeFlagged = includeFlagged;
        // The buffer is sized from the whole stream and reading starts at position 0 whatever the
        // current position is. Read may return fewer bytes than asked, hence the loop, and if the
        // stream ends early the remaining bytes stay zero.
        byte[] array = new byte[(int)stream.Length];
        stream.Position = 0;
        int total = 0;
        int read;
        while (total < array.Length && (read = stream.Read(array, total, array.Length - total)) > 0)
        {
            total += read;
        }
        this.Load(array);
    }

    public ImageInfoReader(byte[] data, bool includeFlagged)
    {
        this.includeFlagged = includeFlagged;
        this.Load(data);
    }

    internal bool IsEmf()
    {
        return this.format == DisplayMode.PlaceableWmf;
    }

    internal bool IsWmf()
    {
        return this.format == DisplayMode.Emf;
    }

    /// <summary>
    /// True for the Emf, EmfPlusDual and EmfPlus formats, which combines the predicates above;
    /// ReadHeader and GetPageCount branch on it.
    /// </summary>
    internal bool IsWmfOrPlaceable()
    {
        return this.IsWmf() || this.IsEmfPlusFamily();
    }

    internal bool IsPlaceableWmf()
    {
        return this.format == DisplayMode.EmfPlusDual;
    }

    internal bool IsEmfPlus()
    {
        return this.format == DisplayMode.EmfPlus;
    }

    internal bool IsEmfPlusFamily()
    {
        return this.IsPlaceableWmf() || this.IsEmfPlus();
    }

    /// <summary>
    /// Wmf and PlaceableWmf take the default DPI, and every other format reads it from
    /// placeableHeader. An Unknown format cannot reach this point because Load throws for it.
    /// </summary>
    internal float GetHorizontalDpi()
    {
        switch (this.format)
        {
            case DisplayMode.Wmf:
            case DisplayMode.PlaceableWmf:
                return this.GetDefaultDpi();
            case DisplayMode.Emf:
            case DisplayMode.EmfPlus:
            case DisplayMode.EmfPlusDual:
            default:
                return this.placeableHeader.HorizontalDpi();
        }
    }

    internal float GetVerticalDpi()
    {
        switch (this.format)
        {
            case DisplayMode.Wmf:
            case DisplayMode.PlaceableWmf:
                return this.GetDefaultDpi();
            case DisplayMode.Emf:
            case DisplayMode.EmfPlus:
            case DisplayMode.EmfPlusDual:
            default:
                return this.placeableHeader.VerticalDpi();
        }
    }

    public SizeF GetSize()
    {
        return this.GetBounds().Size;
    }

    public PointF GetLocation()
    {
        return this.GetBounds().Location;
    }

    /// <summary>
    /// Wmf bounds come from playing the records, PlaceableWmf bounds come from metafileReader or a
    /// default rectangle, and the other three formats use the header's bounds.
    /// </summary>
    public RectangleF GetBounds()
    {
        switch (this.format)
        {
            case DisplayMode.Wmf:
                return this.ComputeBounds();
            case DisplayMode.PlaceableWmf:
                if (this.metafileReader.aqzw())
                {
                    // The rectangle comes from metafileReader.aqzx(), read once per coordinate,
                    // and is used only when aqzw() reports true.
                    return new RectangleF(this.metafileReader.aqzx().X, this.metafileReader.aqzx().Y, (float)this.metafileReader.aqzx().Width, (float)this.metafileReader.aqzx().Height);
                }
                return DefaultSizes.GetDefaultBounds();
            case DisplayMode.Emf:
            case DisplayMode.EmfPlus:
            case DisplayMode.EmfPlusDual:
                return this.placeableHeader.BoundsF();
            default:
                throw CellsHelpers.CreateCellsException(ExceptionType.InvalidData, StringTable.xjd(-301238356));
        }
    }

    public SizeF GetPhysicalSize()
    {
        return new SizeF((float)UnitConverter2.PixelsToPointsAtDpi((double)this.GetSize().Width, (double)this.GetHorizontalDpi()), (float)UnitConverter2.PixelsToPointsAtDpi((double)this.GetSize().Height, (double)this.GetVerticalDpi()));
    }

    internal int GetRecordCount()
    {
        return this.records.Count;
    }

    /// <summary>
    /// The formats read with placeableHeader report zero pages; the others report the PacketHeader
    /// entry count.
    /// </summary>
    internal int GetPageCount()
    {
        if (this.IsWmfOrPlaceable())
        {
            return 0;
        }
        return this.header.GetEntryCount();
    }

    /// <summary>
    /// The Wmf test runs before the PlaceableWmf test, and anything else is classified by
    /// GetMetafileKind, which may return Unknown.
    /// </summary>
    private static DisplayMode DetectFormat(byte[] data)
    {
        if (ImageFormatHelper.IsWmf(data))
        {
            return DisplayMode.Wmf;
        }
        if (ImageFormatHelper.IsPlaceableWmf(data))
        {
            return DisplayMode.PlaceableWmf;
        }
        return ImageFormatHelper.GetMetafileKind(data);
    }

    private void Load(byte[] data)
    {
        this.format = ImageInfoReader.DetectFormat(data);
        // Unrecognised data throws here, before any header reader exists, so no half-built reader
        // escapes the constructor.
        if (this.format == DisplayMode.Unknown)
        {
            throw new ArgumentException(StringTable.xjd(-301238398), StringTable.xjd(-301356334));
        }
        // The header and the records are read from one stream, so the record loop continues where
        // the header reader stopped; the finally block disposes the stream even when parsing
        // throws.
        MemoryStream memoryStream = new MemoryStream(data);
        try
        {
            BinaryReader binaryReader = new BinaryReader(memoryStream);
            this.ReadHeader(binaryReader);
            this.ReadRecords(binaryReader);
        }
        finally
        {
            memoryStream.Dispose();
        }
    }

    private void ReadHeader(BinaryReader reader)
    {
        if (this.IsWmfOrPlaceable())
        {
            this.placeableHeader = new PlaceableHeaderReader();
            this.placeableHeader.Read(reader);
            return;
        }
        // For PlaceableWmf, metafileReader consumes its bytes first and PacketHeader then reads
        // from the following position.
        if (this.IsEmf())
        {
            this.metafileReader = new MetafileReader();
            this.metafileReader.aqzv(reader);
        }
        this.header = new PacketHeader();
        this.header.ReadHeader(reader);
    }

    private void ReadRecords(BinaryReader reader)
    {
        // Reading continues until the stream is exhausted or a terminating record is met.
        while (reader.BaseStream.Position < reader.BaseStream.Length)
        {
            WmfRecord record = new WmfRecord();
            switch (this.format)
            {
                case DisplayMode.Wmf:
                case DisplayMode.PlaceableWmf:
                    record.ReadHeader(reader);
                    break;
                case DisplayMode.Emf:
                case DisplayMode.EmfPlusDual:
                    record.ReadRecord(reader);
                    // A skipped record jumps straight to the next iteration, so it is neither
                    // stored nor tested as a terminator.
                    if (record.HasMagic() && !this.includeFlagged)
                    {
                        continue;
                    }
                    break;
                case DisplayMode.EmfPlus:
                    record.ReadRecord(reader);
                    break;
                default:
                    throw CellsHelpers.CreateCellsException(ExceptionType.InvalidData, StringTable.xjd(-301238324));
            }
            // Both an empty record and an end-of-file record stop reading without being added.
            if (record.IsEmpty() || record.RecordType() == RecordType2.EndOfFile)
            {
                break;
            }
            this.records.Add(record);
        }
    }

    internal WmfRecord GetRecord(int index)
    {
        return (WmfRecord)this.records[index];
    }

    /// <summary>
    /// Only PlaceableWmf takes its DPI from metafileReader; other callers get 96.
    /// </summary>
    private float GetDefaultDpi()
    {
        if (this.IsEmf())
        {
            return this.metafileReader.aqzy();
        }
        return 96f;
    }

    private RectangleF ComputeBounds()
    {
        // Plays every stored record through a BoundsCollector, so the first call costs a full pass
        // over the records and later calls reuse the cached rectangle.
        if (this.bounds.IsEmpty)
        {
            ImageReader p = new ImageReader(this);
            BoundsCollector t = new BoundsCollector(p);
            WmfPlayer player = new WmfPlayer(p, t);
            player.Play();
            this.bounds = t.apfv().bvjk();
        }
        return this.bounds;
    }

    internal DisplayMode GetFormat()
    {
        return this.format;
    }

    /// <summary>
    /// Returns the includeFlagged value passed to the constructor.
    /// </summary>
    internal bool GetSkipFlagged()
    {
        return this.includeFlagged;
    }
}

/// <summary>
/// Draws an element's outline with a pen built from its line format, with the colour field bgxd
/// starting as black.
/// </summary>
internal sealed class ElementRenderer : LineStyle
{
    internal ElementRenderer(ChartElement element, BrushKind kind) : base(element, kind)
    {
        this.bgxd = Color.Black;
    }

    internal ElementRenderer(ChartElement element) : base(element, BrushKind.Line)
    {
        this.bgxd = Color.Black;
    }

    /// <summary>
    /// The integer rectangle is widened to floats so that both overloads share a single drawing
    /// path.
    /// </summary>
    internal override void Draw(Rectangle rect)
    {
        RectangleF c2 = new RectangleF(rect.X, rect.Y, (float)rect.Width, (float)rect.Height);
        this.Draw(c2);
    }

    internal override void Draw(RectangleF rect)
    {
        // Draws into the context returned by bgwv.Mode().
        this.DrawLine(this.bgwv.Mode(), rect);
    }

    internal void DrawLine(RenderContext context, Rectangle rect)
    {
        RectangleF c2 = new RectangleF(rect.X, rect.Y, (float)rect.Width, (float)rect.Height);
        this.DrawLine(context, c2);
    }

    internal void DrawLine(RenderContext context, RectangleF rect)
    {
        // Nothing is drawn when axfh() is false; otherwise the pen is disposed as soon as the
        // outline is drawn.
        if (this.axfh())
        {
            using (LinePen pen = this.CreatePen())
            {
                context.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
            }
        }
    }

    /// <summary>
    /// Builds a pen whose width comes from bgxh().aeqd() and whose dash pattern depends on the dash
    /// code and on that width; the caller owns the returned pen and must dispose it.
    /// </summary>
    internal LinePen CreatePen()
    {
        float num = (float)this.bgxh().aeqd();
        double num2 = this.bgxh().aeqe();
        LinePen pen = new LinePen(this.bgxp(), num);
        switch (this.bgxh().aeqg())
        {
            case DashStyleCode.Solid:
                pen.SetDashStyle(DashStyle.Solid);
                break;
            case DashStyleCode.Dash:
                pen.SetDashStyle(DashStyle.Custom);
                // A fractional value between 0 and 1 gives a pattern scaled by quarters: 0.5 gives
                // num3 = 2 and the pattern {3, 2}.
                if (num2 > 0.0 && num2 < 1.0)
                {
                    double num3 = this.bgxh().aeqe() / 0.25;
                    int num4 = 0;
                    pen.SetDashPattern(new float[]
                    {
                            (float)((double)(num4 + 1) + num3),
                            (float)((double)num4 + num3)
                    });
                }
                else if (num < 2f)
                {
                    // Without a fraction, pens thinner than 2 get long dashes {19, 5} and thicker
                    // pens get {7, 4}.
                    pen.SetDashPattern(new float[]
                    {
                            19f,
                            5f
                    });
                }
                else
                {
                    pen.SetDashPattern(new float[]
                    {
                            7f,
                            4f
                    });
                }
                break;
            case DashStyleCode.Dot:
                pen.SetDashStyle(DashStyle.Custom);
                if (num < 2f)
                {
                    // Thin dots scale with the width when bgxf() is enabled and the width is below
                    // 1.25, so width 1 gives {3, 1.2}; otherwise the pattern is fixed at {3, 1},
                    // and pens of width 2 or more use {2, 4}.
                    if (this.bgxf().IsEnabled() && num < 1.25f)
                    {
                        pen.SetDashPattern(new float[]
                        {
                                3f * num,
                                1.2f * num
                        });
                    }
                    else
                    {
                        pen.SetDashPattern(new float[]
                        {
                                3f,
                                1f
                        });
                    }
                }
                else
                {
                    pen.SetDashPattern(new float[]
                    {
                            2f,
                            4f
                    });
                }
                break;
            case DashStyleCode.DashDot:
                pen.SetDashStyle(DashStyle.Custom);
                // The dash-dot patterns alternate dash and gap lengths, with a longer first dash
                // for pens thinner than 2.
                if (num < 2f)
                {
                    pen.SetDashPattern(new float[]
                    {
                            9f,
                            6f,
                            3f,
                            6f
                    });
                }
                else
                {
                    pen.SetDashPattern(new float[]
                    {
                            7f,
                            4f,
                            2f,
                            4f
                    });
                }
                break;
            case DashStyleCode.DashDotDot:
                pen.SetDashStyle(DashStyle.Custom);
                // Dash-dot-dot uses six entries, one dash and two dots each followed by a gap, and
                // pens of width 2 or more get the shorter {7, 4, 2, 4, 2, 4}.
                if (num < 2f)
                {
                    pen.SetDashPattern(new float[]
                    {
                            9f,
                            3f,
                            3f,
                            3f,
                            3f,
                            3f
                    });
                }
                else
                {
                    pen.SetDashPattern(new float[]
                    {
                            7f,
                            4f,
                            2f,
                            4f,
                            2f,
                            4f
                    });
                }
                break;
            case DashStyleCode.DarkGray:
                {
                    Color foreColor = Color.Black;
                    Color backColor = Color.White;
                    // The gray codes replace the solid pen with a black-on-white hatch pen of the
                    // same width; the first pen is disposed before it is replaced.
                    pen.Dispose();
                    pen = new LinePen(new HatchBrushWrapper(HatchStyle.Percent70, foreColor, backColor), num);
                    break;
                }
            case DashStyleCode.MediumGray:
                {
                    Color foreColor2 = Color.Black;
                    Color backColor2 = Color.White;
                    pen.Dispose();
                    pen = new LinePen(new HatchBrushWrapper(HatchStyle.Percent50, foreColor2, backColor2), num);
                    break;
                }
            case DashStyleCode.LightGray:
                {
                    Color foreColor3 = Color.Black;
                    Color backColor3 = Color.White;
                    pen.Dispose();
                    pen = new LinePen(new HatchBrushWrapper(HatchStyle.Percent25, foreColor3, backColor3), num);
                    break;
                }
            default:
                pen.SetDashStyle(DashStyle.Solid);
                break;
        }
        return pen;
    }
}

internal sealed partial class ValueElement : WritableContent
{
    private readonly Asn1Integer value;

    private readonly ByteBuffer7 secondary;

    /// <summary>
    /// Returns null for null, returns an existing ValueElement as it is, and wraps any other object
    /// through Asn1Collection.FromObject.
    /// </summary>
    public static ValueElement Create(object obj)
    {
        if (obj == null)
        {
            return null;
        }
        ValueElement element = obj as ValueElement;
        if (element != null)
        {
            return element;
        }
        return new ValueElement(Asn1Collection.FromObject(obj));
    }

    public static ValueElement Create(CellRangeExpression expression, bool explicitly)
    {
        return new ValueElement(Asn1Collection.FromStream(expression, explicitly));
    }

    /// <summary>
    /// Same as Create(expression, explicitly) but reads through FromStreamOptional.
    /// </summary>
    public static ValueElement CreateAlternate(CellRangeExpression expression, bool explicitly)
    {
        return new ValueElement(Asn1Collection.FromStreamOptional(expression, explicitly));
    }

    public ByteBuffer7 GetSecondary()
    {
        return this.secondary;
    }

    /// <summary>
    /// Encodes a sequence of the integer value followed by secondary; secondary is left out when it
    /// is null, giving a one-element sequence.
    /// </summary>
    public override BinaryObject Open()
    {
        if (this.secondary != null)
        {
            return new DerSequence(this.value, this.secondary);
        }
        return new DerSequence(this.value);
    }
}

/// <summary>
/// IOException subtype with the usual constructor set; the private serialization constructor lets
/// [Serializable] instances be deserialized.
/// </summary>
[Serializable]
internal sealed class LimitExceededException : IOException
{
    public LimitExceededException()
    {
    }

    public LimitExceededException(string message) : base(message)
    {
    }

    public LimitExceededException(string message, Exception inner) : base(message, inner)
    {
    }

    private LimitExceededException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
    {
    }
}

/// <summary>
/// A format reference with four integer edges; instances are compared and copied field by field.
/// </summary>
internal sealed class FillRect
{
    internal GradientKind2 formatRef;

    internal int left;

    internal int right;

    internal int bottom;

    internal int top;

    public FillRect()
    {
    }

    internal void CopyFrom(FillRect other)
    {
        this.formatRef = other.formatRef;
        this.left = other.left;
        this.top = other.top;
        this.right = other.right;
        this.bottom = other.bottom;
    }

    /// <summary>
    /// IsSameAs and MatchesState compare the same five fields and so always agree; a null argument
    /// throws NullReferenceException.
    /// </summary>
    internal bool IsSameAs(FillRect other)
    {
        return this.formatRef == other.formatRef && this.left == other.left && this.top == other.top && this.right == other.right && this.bottom == other.bottom;
    }

    internal bool MatchesState(FillRect other)
    {
        return this.formatRef == other.formatRef && this.left == other.left && this.top == other.top && this.right == other.right && this.bottom == other.bottom;
    }
}

/// <summary>
/// Record of type 552 whose payload holds a single string.
/// </summary>
internal sealed class ScenarioRecord2 : RecordBase
{
    internal ScenarioRecord2(string text)
    {
        RecordType2 = 552;

        // Four bytes plus two per character, with the string written from offset 0; "AB" gives 8
        // bytes, and null text throws NullReferenceException on text.Length.
        Payload = new byte[4 + (text.Length * 2)];

        int num = 0;

        BinaryRecordCodec.WriteNullableString(Payload, num, text);
    }
}

/// <summary>
/// Generates pseudo-random bytes by encrypting an incrementing counter under a key; key and counter
/// are refreshed from entropy, nonce, personalization and additional input through a cipher-based
/// derivation.
/// </summary>
internal sealed class BlockCipherStream2 : ICipher
{
    private readonly IBlobReader entropySource;

    private readonly BlockCipher2 cipher;

    private readonly int keySizeInBits;

    private readonly int seedLength;

    private readonly int securityStrength;

    /// <summary>
    /// stateKey and stateCounter are the generator's whole secret state, and UpdateState rewrites
    /// both in place.
    /// </summary>
    private byte[] stateKey;

    private byte[] stateCounter;

    /// <summary>
    /// Counts Encrypt calls since the last instantiation or reseed; past its limit, Encrypt returns
    /// -1.
    /// </summary>
    private long reseedCounter;

    private static readonly long tdeaReseedMax = 2147483648L;

    private static readonly long aesReseedMax = 140737488355328L;

    /// <summary>
    /// Per-request limits in bits: 4096 bits is 512 bytes when isTripleDes is set, and 262144 bits
    /// is 32768 bytes otherwise.
    /// </summary>
    private static readonly int tdeaMaxBitsRequest = 4096;

    private static readonly int aesMaxBitsRequest = 262144;

    private readonly bool isTripleDes;

    /// <summary>
    /// Fixed derivation key; DeriveBytes uses only its first keySizeInBits / 8 bytes.
    /// </summary>
    private static readonly byte[] derivationKey = ByteEncoder.DecodeHexText(StringTable.xjd(-301844862));

    public BlockCipherStream2(BlockCipher2 engine, int keySizeInBits, int securityStrength, IBlobReader entropySource, byte[] personalization, byte[] nonce)
    {
        // Rejects a requested strength above 256, a strength above what the engine and key size
        // provide, and an entropy source whose Length() is below the requested strength.
        if (securityStrength > 256)
        {
            throw new ArgumentException(StringTable.xjd(-301846056));
        }
        if (this.GetSecurityStrength(engine, keySizeInBits) < securityStrength)
        {
            throw new ArgumentException(StringTable.xjd(-301846262));
        }
        if (entropySource.Length() < securityStrength)
        {
            throw new ArgumentException(StringTable.xjd(-301844806));
        }
        this.entropySource = entropySource;
        this.cipher = engine;
        this.keySizeInBits = keySizeInBits;
        this.securityStrength = securityStrength;
        // Seed length in bits is key bits plus one block: a 16-byte block with a 128-bit key gives
        // 256, and a 168-bit key with an 8-byte block gives 232.
        this.seedLength = keySizeInBits + engine.Count() * 8;
        this.isTripleDes = this.IsTripleDes(this.cipher);
        this.Instantiate(personalization, nonce);
    }

    private void Instantiate(byte[] personalization, byte[] nonce)
    {
        byte[] salt = this.GetEntropy();
        // Entropy, nonce and personalization go to ArrayCopier.acro, and the result is derived
        // down to seedLength / 8 bytes.
        byte[] pDataIn = ArrayCopier.acro(new byte[][]
        {
                salt,
                nonce,
                personalization
        });
        byte[] pData = this.DeriveBytes(pDataIn, this.seedLength / 8);
        int blocksize = this.cipher.Count();
        // Key and counter start as zero arrays, rounded up to whole bytes (168 bits gives 21
        // bytes), and UpdateState then mixes the derived seed into them.
        this.stateKey = new byte[(this.keySizeInBits + 7) / 8];
        this.stateCounter = new byte[blocksize];
        this.UpdateState(pData, this.stateKey, this.stateCounter);
        this.reseedCounter = 1L;
    }

    /// <summary>
    /// Encrypts successive counter values under the current key until it has as many bytes as
    /// providedData, combines that stream with providedData, and splits the result into the new key
    /// followed by the new counter.
    /// </summary>
    private void UpdateState(byte[] providedData, byte[] newKey, byte[] newCounter)
    {
        byte[] array = new byte[providedData.Length];
        byte[] array2 = new byte[this.cipher.Count()];
        int num = 0;
        int num2 = this.cipher.Count();
        int num3 = providedData.Length;
        this.cipher.Init(true, this.CreateKeyParameter(newKey));
        // The counter is incremented before each block, and the last block is cut short: a 48-byte
        // input with 16-byte blocks takes exactly three blocks.
        while (num * num2 < num3)
        {
            this.Increment(newCounter);
            this.cipher.ProcessBlock(newCounter, 0, array2, 0);
            int count = Math.Min(num2, array.Length - num * num2);
            Array.Copy(array2, 0, array, num * num2, count);
            num++;
        }
        BlockCrypto.XorInPlace(num3, providedData, array);
        Array.Copy(array, 0, newKey, 0, newKey.Length);
        Array.Copy(array, newKey.Length, newCounter, 0, newCounter.Length);
    }

    /// <summary>
    /// Mixes fresh entropy and additional input into the state and resets the reseed count; each
    /// temporary buffer is zeroed once it has been used.
    /// </summary>
    private void Reseed(byte[] additionalInput)
    {
        byte[] array = this.GetEntropy();
        byte[] key = ArrayCopier.acrt(array, additionalInput);
        Array.Clear(array, 0, array.Length);
        byte[] key2 = this.DeriveBytes(key, this.seedLength / 8);
        Array.Clear(key, 0, key.Length);
        this.UpdateState(key2, this.stateKey, this.stateCounter);
        Array.Clear(key2, 0, key2.Length);
        this.reseedCounter = 1L;
    }

    /// <summary>
    /// Adds one to the array as a big-endian number with carry: {0x00, 0xFF} becomes {0x01, 0x00},
    /// and all 0xFF bytes wrap to zero.
    /// </summary>
    private void Increment(byte[] value)
    {
        uint num = 1u;
        int num2 = value.Length;
        while (--num2 >= 0)
        {
            num += (uint)value[num2];
            value[num2] = (byte)num;
            num >>= 8;
        }
    }

    private byte[] GetEntropy()
    {
        byte[] array = this.entropySource.Read();
        // A source that returns null or fewer than ceil(strength / 8) bytes, for example 16 bytes
        // for strength 128, fails with InvalidOperationException.
        if (array == null || array.Length < (this.securityStrength + 7) / 8)
        {
            throw new InvalidOperationException(StringTable.xjd(-301844933));
        }
        return array;
    }

    /// <summary>
    /// Builds a block-aligned buffer holding the input length, the requested length, the input, a
    /// 0x80 marker and zero padding. It chains it through ComputeBcc under the fixed key to get a
    /// temporary key and block, then encrypts that block repeatedly to produce the requested number
    /// of bytes.
    /// </summary>
    private byte[] DeriveBytes(byte[] input, int length)
    {
        int blocksize = this.cipher.Count();
        // Rounds the 8 length bytes, the input and the marker byte up to a whole block: a 48-byte
        // input with 16-byte blocks gives (8 + 48 + 1 + 15) / 16 * 16 = 64.
        byte[] array = new byte[(8 + input.Length + 1 + blocksize - 1) / blocksize * blocksize];
        ByteConverter2.bujl((uint)input.Length, array, 0);
        ByteConverter2.bujl((uint)length, array, 4);
        Array.Copy(input, 0, array, 8, input.Length);
        array[8 + input.Length] = 128;
        byte[] array2 = new byte[this.keySizeInBits / 8 + blocksize];
        byte[] iv = new byte[blocksize];
        byte[] array3 = new byte[blocksize];
        int i = 0;
        byte[] array4 = new byte[this.keySizeInBits / 8];
        Array.Copy(BlockCipherStream2.derivationKey, 0, array4, 0, array4.Length);
        ByteBuffer9 pParameters = this.CreateKeyParameter(array4);
        this.cipher.Init(true, pParameters);
        // Runs until key bits plus one block are covered: a 256-bit key with 16-byte blocks needs
        // i = 0, 1, 2, which is 48 bytes.
        while (i * blocksize * 8 < this.keySizeInBits + blocksize * 8)
        {
            ByteConverter2.bujl((uint)i, array3, 0);
            this.ComputeBcc(iv, array3, array);
            int count = Math.Min(blocksize, array2.Length - i * blocksize);
            Array.Copy(iv, 0, array2, i * blocksize, count);
            i++;
        }
        byte[] array5 = new byte[blocksize];
        // The first bytes become the temporary key and the following block is the value that is
        // encrypted repeatedly below.
        Array.Copy(array2, 0, array4, 0, array4.Length);
        Array.Copy(array2, array4.Length, array5, 0, array5.Length);
        array2 = new byte[length];
        i = 0;
        this.cipher.Init(true, this.CreateKeyParameter(array4));
        // Each block encrypts the previous output in place, and the final copy is cut short when
        // length is not a multiple of the block size.
        while (i * blocksize < array2.Length)
        {
            this.cipher.ProcessBlock(array5, 0, array5, 0);
            int count = Math.Min(blocksize, array2.Length - i * blocksize);
            Array.Copy(array5, 0, array2, i * blocksize, count);
            i++;
        }
        return array2;
    }

    /// <summary>
    /// Encrypts the counter block, then for each whole block of data combines it with the running
    /// value and encrypts the result; DeriveBytes always passes block-aligned data, so no bytes are
    /// dropped.
    /// </summary>
    private void ComputeBcc(byte[] output, byte[] counterBlock, byte[] data)
    {
        int num = this.cipher.Count();
        byte[] iv = new byte[num];
        this.cipher.ProcessBlock(counterBlock, 0, iv, 0);
        int num2 = data.Length / num;
        byte[] iv2 = new byte[num];
        for (int i = 0; i < num2; i++)
        {
            BlockCrypto.XorIntoAt(num, iv, 0, data, i * num, iv2, 0);
            this.cipher.ProcessBlock(iv2, 0, iv, 0);
        }
        Array.Copy(iv, 0, output, 0, output.Length);
    }

    /// <summary>
    /// Reported in bits, from the counter length.
    /// </summary>
    public int BlockSize
    {
        get
        {
            return this.stateCounter.Length * 8;
        }
    }

    /// <summary>
    /// Fills length bytes of output from offset and returns the number of bits produced, returns -1
    /// when a reseed is due, or throws when the request is too large.
    /// </summary>
    public int Encrypt(byte[] output, int offset, int length, byte[] additionalInput, bool predictionResistant)
    {
        if (this.isTripleDes)
        {
            if (this.reseedCounter > BlockCipherStream2.tdeaReseedMax)
            {
                return -1;
            }
            if (length > BlockCipherStream2.tdeaMaxBitsRequest / 8)
            {
                throw new ArgumentException(StringTable.xjd(-301844979) + BlockCipherStream2.tdeaMaxBitsRequest.ToString(), StringTable.xjd(-301844904));
            }
        }
        else
        {
            if (this.reseedCounter > BlockCipherStream2.aesReseedMax)
            {
                return -1;
            }
            if (length > BlockCipherStream2.aesMaxBitsRequest / 8)
            {
                throw new ArgumentException(StringTable.xjd(-301844979) + BlockCipherStream2.aesMaxBitsRequest.ToString(), StringTable.xjd(-301844907));
            }
        }
        // With prediction resistance the additional input is used up by the reseed and then
        // cleared, so it is not applied twice.
        if (predictionResistant)
        {
            this.Reseed(additionalInput);
            additionalInput = null;
        }
        if (additionalInput != null)
        {
            additionalInput = this.DeriveBytes(additionalInput, this.seedLength / 8);
            this.UpdateState(additionalInput, this.stateKey, this.stateCounter);
        }
        else
        {
            // Without additional input, a zero-filled buffer of seedLength bytes goes to the final
            // UpdateState.
            additionalInput = new byte[this.seedLength];
        }
        byte[] array = new byte[this.stateCounter.Length];
        this.cipher.Init(true, this.CreateKeyParameter(this.stateKey));
        // Iterates one step past length / block and skips a zero-length tail: length 20 with
        // 16-byte blocks writes 16 + 4 bytes, and length 32 writes two blocks and skips j = 2.
        for (int j = 0; j <= length / array.Length; j++)
        {
            int num = Math.Min(array.Length, length - j * array.Length);
            if (num != 0)
            {
                this.Increment(this.stateCounter);
                this.cipher.ProcessBlock(this.stateCounter, 0, array, 0);
                Array.Copy(array, 0, output, offset + j * array.Length, num);
            }
        }
        // The state is updated after output so that the next call starts from a new key and
        // counter.
        this.UpdateState(additionalInput, this.stateKey, this.stateCounter);
        this.reseedCounter += 1L;
        return length * 8;
    }

    /// <summary>
    /// Only reseeds from the entropy source together with the additional input.
    /// </summary>
    public void Decrypt(byte[] additionalInput)
    {
        this.Reseed(additionalInput);
    }

    private bool IsTripleDes(BlockCipher2 engine)
    {
        return engine.AlgorithmName().Equals(StringTable.xjd(-301820751)) || engine.AlgorithmName().Equals(StringTable.xjd(-301844926));
    }

    /// <summary>
    /// A 168-bit key with isTripleDes gives 112, the other recognised engine gives its key size,
    /// and anything else gives -1, which fails the constructor's check for any non-negative
    /// requested strength.
    /// </summary>
    private int GetSecurityStrength(BlockCipher2 engine, int keySize)
    {
        if (this.IsTripleDes(engine) && keySize == 168)
        {
            return 112;
        }
        if (engine.AlgorithmName().Equals(StringTable.xjd(-301793054)))
        {
            return keySize;
        }
        return -1;
    }

    /// <summary>
    /// When isTripleDes is set, the 21 key bytes are expanded in three groups of 7 into 24 bytes;
    /// otherwise the bytes are used unchanged.
    /// </summary>
    private ByteBuffer9 CreateKeyParameter(byte[] keyBytes)
    {
        if (!this.isTripleDes)
        {
            return new ByteBuffer9(keyBytes);
        }
        byte[] array = new byte[24];
        this.ExpandKeyBytes(keyBytes, 0, array, 0);
        this.ExpandKeyBytes(keyBytes, 7, array, 8);
        this.ExpandKeyBytes(keyBytes, 14, array, 16);
        return new ByteBuffer9(array);
    }

    /// <summary>
    /// Spreads 56 source bits over 8 bytes, seven bits each in the high positions with the low bit
    /// left for KeyParameterBase.bcwc; source needs seven bytes from sourceOffset.
    /// </summary>
    private void ExpandKeyBytes(byte[] source, int sourceOffset, byte[] target, int targetOffset)
    {
        target[targetOffset] = (byte)(source[sourceOffset] & 254);
        target[targetOffset + 1] = (byte)((int)source[sourceOffset] << 7 | ((int)source[sourceOffset + 1] & 252) >> 1);
        target[targetOffset + 2] = (byte)((int)source[sourceOffset + 1] << 6 | ((int)source[sourceOffset + 2] & 248) >> 2);
        target[targetOffset + 3] = (byte)((int)source[sourceOffset + 2] << 5 | ((int)source[sourceOffset + 3] & 240) >> 3);
        target[targetOffset + 4] = (byte)((int)source[sourceOffset + 3] << 4 | ((int)source[sourceOffset + 4] & 224) >> 4);
        target[targetOffset + 5] = (byte)((int)source[sourceOffset + 4] << 3 | ((int)source[sourceOffset + 5] & 192) >> 5);
        target[targetOffset + 6] = (byte)((int)source[sourceOffset + 5] << 2 | ((int)source[sourceOffset + 6] & 128) >> 6);
        target[targetOffset + 7] = (byte)((int)source[sourceOffset + 6] << 1);

        KeyParameterBase.bcwc(target, targetOffset, 8);
    }
}

/// <summary>
/// Holds a pixel rectangle with per-axis DPI and converts its size to other units through
/// UnitConverter2.
/// </summary>
internal sealed class ImageMetrics
{
    private int x = 0;
    private int y = 0;

    private int width;
    private int height;

    private double dpiX;
    private double dpiY;

    private ImageMetrics()
    {
    }

    internal ImageMetrics(int x, int y, int width, int height, double dpiX, double dpiY)
    {
        this.x = x;
        this.y = y;

        this.width = width;
        this.height = height;

        this.dpiX = dpiX;
        this.dpiY = dpiY;
    }

    /// <summary>
    /// An empty size at 96 DPI on both axes.
    /// </summary>
    public static ImageMetrics CreateDefault()
    {
        return ImageMetrics.Create(0, 0, 96d, 96d);
    }

    public static ImageMetrics Create(int width, int height, double dpiX, double dpiY)
    {
        return new ImageMetrics(0, 0, width, height, dpiX, dpiY);
    }

    /// <summary>
    /// Turns edges into a size, so left 10 and right 110 give width 100; edges given in the wrong
    /// order give a negative size.
    /// </summary>
    public static ImageMetrics Create(int left, int top, int right, int bottom, double dpiX, double dpiY)
    {
        int num = right - left;
        int num2 = bottom - top;
        return new ImageMetrics(left, top, num, num2, dpiX, dpiY);
    }

    public static ImageMetrics Create(int left, int top, int right, int bottom, int widthEmu, int heightEmu)
    {
        int g2 = right - left;
        int g3 = bottom - top;
        // DPI is the pixel span divided by the extent in inches: 192 pixels over a 2-inch extent
        // gives 96.
        double g4 = (double)g2 / UnitConverter2.EmuToInches(widthEmu);
        double g5 = (double)g3 / UnitConverter2.EmuToInches(heightEmu);
        return new ImageMetrics(left, top, g2, g3, g4, g5);
    }

    public int X()
    {
        return this.x;
    }

    public void X(int value)
    {
        this.x = value;
    }

    public int Y()
    {
        return this.y;
    }

    public void Y(int value)
    {
        this.y = value;
    }

    /// <summary>
    /// Derived from the origin and the size, so it follows any later setter calls.
    /// </summary>
    public int Right()
    {
        return this.X() + this.Width();
    }

    public int Bottom()
    {
        return this.Y() + this.Height();
    }

    public int Width()
    {
        return this.width;
    }

    public void Width(int value)
    {
        this.width = value;
    }

    public int Height()
    {
        return this.height;
    }

    public void Height(int value)
    {
        this.height = value;
    }

    public double DpiX()
    {
        return this.dpiX;
    }

    public void DpiX(double value)
    {
        this.dpiX = value;
    }

    public double DpiY()
    {
        return this.dpiY;
    }

    public void DpiY(double value)
    {
        this.dpiY = value;
    }

    /// <summary>
    /// Width and height are converted at their own axis DPI.
    /// </summary>
    public double ScaledWidth()
    {
        return UnitConverter2.PixelsToPointsAtDpi((double)this.width, this.dpiX);
    }

    public double ScaledHeight()
    {
        return UnitConverter2.PixelsToPointsAtDpi((double)this.height, this.dpiY);
    }

    /// <summary>
    /// Converts the width to points at DpiX and then through PointsToEmu.
    /// </summary>
    public int PixelWidth()
    {
        return UnitConverter2.PointsToEmu(UnitConverter2.PixelsToPointsAtDpi((double)this.Width(), this.DpiX()));
    }

    public int PixelHeight()
    {
        return UnitConverter2.PointsToEmu(UnitConverter2.PixelsToPointsAtDpi((double)this.Height(), this.DpiY()));
    }

    /// <summary>
    /// Converts the width through PixelsToTwipsAtDpi at DpiX.
    /// </summary>
    public int TruncatedWidth()
    {
        return UnitConverter2.PixelsToTwipsAtDpi((double)this.Width(), this.DpiX());
    }

    public int TruncatedHeight()
    {
        return UnitConverter2.PixelsToTwipsAtDpi((double)this.Height(), this.DpiY());
    }
}

/// <summary>
/// Immutable pair of scale factors and two end points; the accessors only return the stored values.
/// </summary>
internal struct LineGeometry
{
    /// <summary>
    /// The zoom of x.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private float scaleX;

    /// <summary>
    /// The zoom of y.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private float scaleY;

    /// <summary>
    /// The fields are hidden from the debugger view, like the scale fields above.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private PointF startPoint;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private PointF endPoint;

    public LineGeometry(float scaleX, float scaleY, PointF startPoint, PointF endPoint)
    {
        this.scaleX = scaleX;
        this.scaleY = scaleY;
        this.startPoint = startPoint;
        this.endPoint = endPoint;
    }

    public float ScaleX()
    {
        return this.scaleX;
    }

    public float ScaleY()
    {
        return this.scaleY;
    }

    public PointF StartPoint()
    {
        return this.startPoint;
    }

    public PointF EndPoint()
    {
        return this.endPoint;
    }
}

/// <summary>
/// Delays decoding of a chunk source: GetView reads an object from it, and Open decodes its
/// constructed octets into a CompositeSet.
/// </summary>
internal sealed class ExternalParser : WritableContent
{
    private readonly ChunkSource source;

    internal ExternalParser(ChunkSource source)
    {
        this.source = source;
    }

    public IStreamBase GetView()
    {
        return this.source.ReadObject();
    }

    public override BinaryObject Open()
    {
        return ExternalParser.ConvertToFormula(this.source);
    }

    /// <summary>
    /// Reads the constructed octets into a sequence and wraps it as a CompositeSet.
    /// </summary>
    internal static CompositeSet ConvertToFormula(ChunkSource source)
    {
        ArraySequence sequence = new ArraySequence(source.ReadConstructedOctets());
        CompositeSet result;
        try
        {
            result = CompositeSet.Wrap(sequence);
        }
        catch (ArgumentException inner)
        {
            // A wrap failure becomes FileFormatException, with the ArgumentException kept as the
            // inner exception.
            throw new FileFormatException(StringTable.xjd(-301980930), inner);
        }
        return result;
    }
}
