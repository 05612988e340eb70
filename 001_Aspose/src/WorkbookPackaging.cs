/*
 * Builds the binary records of a workbook package and draws a few preset shapes. The record
 * classes size their Data array first, then fill fixed offsets and end with length-prefixed
 * strings through BinaryRecordCodec, so each size formula must match the writes that follow it.
 * DataConnectionsWriter walks the workbook's connections and wraps every part between begin and
 * end marker records, so the write order is part of the format. The shape classes override
 * CreatePath, DrawText or Draw to give outlines and text bounds to ShapeBase, and PathDataBuilder
 * turns visited shape segments into a path string. EncryptionWriter feeds bytes into a digest that
 * is then signed or verified, and CharBuffer and AmPmScanner are small text helpers.
 */
using System;
using System.IO;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.ExternalConnections;

/// <summary>
/// Record 179 for a pivot cache. It holds 21 fixed bytes (version bytes, flag bytes, cache id,
/// refresh date, record count), then the refreshed-by string and, when present, the source name.
/// </summary>
internal sealed class PivotCacheRecord2 : RecordBase
{
    internal PivotCacheRecord2(PivotCacheBuilder changeHistory)
    {
        var lock1 = changeHistory.SourceCache;
        RecordType = 179;
        // 0x15 is the 21-byte fixed part: bytes 0-3 hold versions and flags, 4-7 the cache id,
        // 8-15 the refresh date, 16 more flags and 17-20 the record count. Strings start at offset
        // 21.
        int num2 = 0x15;
        string plainText = lock1.RefreshedBy;
        if (plainText != null)
        {
            // Each string costs a 4-byte count plus two bytes per UTF-16 char. For example, a
            // 3-char refreshed-by value with a null source name gives 21 + 10 = 31 bytes.
            num2 += (plainText.Length * 2) + 4;
        }
        string agentID = changeHistory.SourceName;
        if (agentID != null)
        {
            num2 += (agentID.Length * 2) + 4;
        }
        // WriteEmptyableString is called even when refreshed-by is null, so 4 bytes are still
        // reserved for it. A null source name adds nothing, because it is then not written at all.
        if (plainText == null)
        {
            num2 += 4;
        }
        Data = new byte[num2];
        // Versions at or below 4 are raised to 4, so byte 0 is never less than 4. For example, a
        // version of 3 is stored as 4.
        if (lock1.LastRefreshVersion > 4)
        {
            Data[0] = lock1.LastRefreshVersion;
        }
        else
        {
            Data[0] = 4;
        }
        // The minimum refreshable version is copied without clamping.
        Data[1] = lock1.MinRefreshableVersion;
        if (lock1.CreatedVersion > 4)
        {
            Data[2] = lock1.CreatedVersion;
        }
        else
        {
            Data[2] = 4;
        }
        // Flag byte 3 gathers one mask for each true condition. The saved-data bit needs both
        // saved data and support for the XLSB format.
        byte num3 = 0;
        if (lock1.HasSavedData() && lock1.SupportsFormat(FileFormatType.Xlsb))
        {
            num3 |= 1;
        }
        if (lock1.IsRefreshOnLoad())
        {
            num3 |= 4;
        }
        if (lock1.IsOptimizeMemory())
        {
            num3 |= 9;
        }
        if (lock1.IsRefreshEnabled())
        {
            num3 |= 0x10;
        }
        if (lock1.IsBackgroundQuery())
        {
            num3 |= 0x30;
        }
        if (lock1.IsUpgradeOnRefresh())
        {
            num3 |= 0x40;
        }
        if (lock1.IsTupleCache())
        {
            num3 |= 0x80;
        }
        Data[3] = num3;
        Array.Copy(BitConverter.GetBytes(lock1.CacheId), 0, Data, 4, 4);
        // A refresh date that is not positive leaves bytes 8-15 at the zero they were allocated
        // with.
        if (lock1.RefreshDate > 0.0)
        {
            Array.Copy(BitConverter.GetBytes(lock1.RefreshDate), 0, Data, 8, 8);
        }
        int block3 = 0x10;
        byte num4 = 0;
        // Bit 0 of byte 16 is always set. Bit 1 is set only for a non-empty source name, although
        // an empty name is still written below.
        num4 = (byte)(num4 | 1);
        if ((agentID != null) && (agentID != string.Empty))
        {
            num4 = (byte)(num4 | 2);
        }
        if (lock1.IsSubqueryEnabled())
        {
            num4 = (byte)(num4 | 4);
        }
        if (lock1.IsAttributeDrill())
        {
            num4 = (byte)(num4 | 8);
        }
        Data[0x10] = num4;
        Array.Copy(BitConverter.GetBytes(lock1.GetRecordCount()), 0, Data, 0x11, 4);
        block3 = 0x15;
        // Strings are appended from offset 21 in a fixed order. The size computed above must cover
        // exactly these writes, or the copy runs past the end of Data.
        block3 = BinaryRecordCodec.WriteEmptyableString(Data, block3, plainText);
        if (agentID != null)
        {
            block3 = BinaryRecordCodec.WriteNullableString(Data, block3, agentID);
        }
    }
}

/// <summary>
/// Immutable holder of a slot's start, length, depth, owner and ordinal. Every accessor returns the
/// value fixed at construction.
/// </summary>
internal sealed class ValueSlot2
{
    private readonly int start;
    private readonly int length;
    private readonly int depth;
    private readonly RandomSource3 owner;
    private readonly int ordinal;

    /// <summary>
    /// Overload for slots without an ordinal, so GetOrdinal then returns -1. Parameters map by
    /// position: bufferNum to start, flags to length, numChar to depth and data to owner.
    /// </summary>
    public ValueSlot2(int bufferNum, int flags, int numChar, RandomSource3 data) : this(bufferNum, flags, numChar, data, -1)
    {
    }

    public ValueSlot2(int bufferNum, int flags, int numChar, RandomSource3 data, int domain)
    {
        this.start = bufferNum;
        this.length = flags;
        this.depth = numChar;
        this.owner = data;
        this.ordinal = domain;
    }

    public int GetStart()
    {
        return this.start;
    }

    public int GetLength()
    {
        return this.length;
    }

    public int GetOrdinal()
    {
        return this.ordinal;
    }

    public int GetDepth()
    {
        return this.depth;
    }

    public RandomSource3 GetOwner()
    {
        return this.owner;
    }
}

/// <summary>
/// Pentagon outline whose orientation follows RenderContext2.Direction, with the text kept to the
/// rectangular part of the shape.
/// </summary>
internal sealed class PentagonShape : ShapeBase
{
    internal PentagonShape(RenderContext x1, float x2, float x3, ShapeRenderer2 x4) : base(x1, x2, x3, (ShapeObject) x4)
    {
    }

    /// <summary>
    /// Builds a five-point polygon inside the rectangle. Directions 1 and 4 give a flat top with
    /// the point at the bottom centre. Directions 2 and 3 put the apex at the top centre with the
    /// shoulders 20% down. For example, rect (0,0,100,50) with direction 1 gives (0,0), (100,0),
    /// (100,40), (50,50), (0,40).
    /// </summary>
    internal override System.Drawing.Drawing2D.GraphicsPath CreatePath(System.Drawing.RectangleF x)
    {
        System.Drawing.PointF[] points = null;
        float x2 = x.X;
        float y = x.Y;
        float width = x.Width;
        float height = x.Height;
        points = new System.Drawing.PointF[5];
        // Any other Direction value matches no case and leaves all five points at the default
        // (0,0).
        switch (base.RenderContext2.Direction)
        {
            case 1:
            case 4:
                points[0] = new System.Drawing.PointF(x2, y);
                points[1] = new System.Drawing.PointF(x2 + width, y);
                points[2] = new System.Drawing.PointF(x2 + width, y + (0.8f * height));
                points[3] = new System.Drawing.PointF(x2 + (0.5f * width), y + height);
                points[4] = new System.Drawing.PointF(x2, y + (0.8f * height));
                break;

            case 2:
            case 3:
                points[0] = new System.Drawing.PointF(x2, y + x.Height * 0.2f);
                points[1] = new System.Drawing.PointF(x2 + (width * 0.5f), y);
                points[2] = new System.Drawing.PointF(x2 + width, y + (0.2f * height));
                points[3] = new System.Drawing.PointF(x2 + width, y + height);
                points[4] = new System.Drawing.PointF(x2, y + height);
                break;
        }
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        path.AddPolygon(points);
        return path;
    }

    internal override void DrawText(System.Drawing.RectangleF x)
    {
        x = this.GetTextBounds(x);
        base.DrawText(x);
    }

    /// <summary>
    /// Text height is always 80% of the shape. For directions 2 and 3 the box moves down by 20% so
    /// it sits below the apex. Otherwise it keeps the top edge and ends above the point. For
    /// example, height 50 with direction 2 gives y + 10 and height 40.
    /// </summary>
    private System.Drawing.RectangleF GetTextBounds(System.Drawing.RectangleF x)
    {
        float x2 = x.X;
        float y = x.Y;
        switch (base.RenderContext2.Direction)
        {
            case 2:
            case 3:
                y = x.Y + (x.Height * 0.2f);
                break;

            case 1:
                break;

            case 4:
                break;
        }
        return new System.Drawing.RectangleF(x2, y, x.Width, x.Height * 0.8f);
    }
}

/// <summary>
/// Named style identifiers shared as static fields. The abstract modifier and protected constructor
/// keep the class from being created directly.
/// </summary>
internal abstract class PresetStyles
{
    protected PresetStyles()
    {
    }

    public static readonly ObjectIdentifier DefaultHeaderStyle = ChartRecordKeys.ChartKey055;
    public static readonly ObjectIdentifier DefaultBodyStyle = ChartRecordKeys.ChartKey056;
    public static readonly ObjectIdentifier DefaultFooterStyle = ChartRecordKeys.ChartKey057;
    public static readonly ObjectIdentifier DefaultTitleStyle = ChartRecordKeys.ChartKey058;
    public static readonly ObjectIdentifier DefaultNoteStyle = ChartRecordKeys.ChartKey112;
    public static readonly ObjectIdentifier DefaultTotalStyle = ChartRecordKeys.ChartKey082;
}

/// <summary>
/// Document node registered with its owner under the value 0. Its IsEnabled result is fixed at
/// true.
/// </summary>
internal sealed class FlagEnabledNode : DocumentNodeBase, IDocumentNode, ReadContext
{
    internal FlagEnabledNode(DocumentNodeOwner x11) : base(x11, 0)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsEnabled()
    {
        return true;
    }
}

/// <summary>
/// One shared zero-length array per element type, so callers can return an empty result without
/// allocating each time.
/// </summary>
internal static class EmptyArray<T>
{
    public static readonly T[] Instance = new T[0];
}

/// <summary>
/// Mutable boolean box. Passing the same instance lets several holders see one IsSet value, which
/// starts as false.
/// </summary>
internal sealed class ToggleState
{
    // Fields
    internal bool IsSet;

    public ToggleState()
    {
    }
}

/// <summary>
/// Writes the workbook's external data connections as one archive entry.
/// </summary>
internal sealed class DataConnectionsWriter : RecordWriterBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never), FieldFlag]
    private Workbook workbook;

    /// <summary>
    /// Keeps only the workbook from the export context. The connections are read later, when
    /// WriteDataConnections runs.
    /// </summary>
    internal DataConnectionsWriter(ExportContext7 workbook)
    {
        this.workbook = workbook.Workbook;
    }

    /// <summary>
    /// Creates the entry named EntryName, then writes begin marker 0x1ad, one block per connection
    /// in collection order, and end marker 0x1ae. An empty collection still produces both markers.
    /// </summary>
    internal override void WriteDataConnections(ArchiveEntryStream output)
    {
        StreamHelper.CreateEntry(this.EntryName, output);
        var connections = this.workbook.DataConnections;
        RecordBase.WriteRecord(0x1ad, output);
        foreach (ExternalConnection current in connections)
        {
            WriteConnection(current, output);
        }
        RecordBase.WriteRecord(0x1ae, output);
    }

    /// <summary>
    /// Each connection is written as an optional extension block, the connection record, at most
    /// one type-specific block, optional settings, and then end record 0xca. The type tests run in
    /// order and stop at the first match. A connection of none of the three types gets no
    /// type-specific block.
    /// </summary>
    private void WriteConnection(ExternalConnection x, System.IO.Stream x2)
    {
        this.WriteExtension(x, x2);
        var record = new ExternalConnectionRecord(x);
        record.Write(x2);
        if (x is WebQueryConnection)
        {
            this.WriteWebQuery((WebQueryConnection) x, x2);
        }
        else if (x is DBConnection)
        {
            this.WriteDatabase((DBConnection) x, x2);
        }
        else if (x is ConnectionDefinition)
        {
            this.WriteDefinition((ConnectionDefinition) x, x2);
        }
        this.WriteSettings(x, x2);
        RecordBase.WriteRecord(0xca, x2);
    }

    private void WriteExtension(ExternalConnection x, System.IO.Stream x2)
    {
        if (x.ExtensionData != null)
        {
            // Extension data is framed by record 0x25, which has a fixed six-byte payload, and by
            // an empty record 0x26. Nothing is written when ExtensionData is null.
            var lock1 = new RecordBase(0x25) { Data = new byte[] { 1, 0, 4, 0x11, 0, 0x80 } };
            lock1.Write(x2);
            x.ExtensionData.Write(x2);
            var lock2 = new RecordBase(0x26);
            lock2.Write(x2);
        }
    }

    private void WriteSettings(ExternalConnection x, System.IO.Stream x2)
    {
        // With neither range nor query settings, nothing is written, not even the 0x23 header.
        if ((x.RangeSettings == null) && (x.QuerySettings == null))
        {
            return;
        }
        // Each settings block opens with record 0x23 carrying a 4-byte value and closes with 0x24.
        // The value is 0xe02 for range settings and 0xf03 for query settings.
        int bufferNum = 0xe02;
        if (x.RangeSettings != null)
        {
            RecordBase.WriteRecord(0x23, bufferNum, 4, x2);
            var lock1 = new StringPairRecord2(x.RangeSettings);
            lock1.Write(x2);
            if (x.RangeSettings.Records != null)
            {
                // Nested records are written in list order. The cast throws InvalidCastException
                // for any entry that is not a RecordBase.
                for (int i = x.RangeSettings.Records.Count, j = 0; j < i; j++)
                {
                    ((RecordBase) x.RangeSettings.Records[j]).Write(x2);
                }
            }
            RecordBase.WriteRecord(0x42d, x2);
            RecordBase.WriteRecord(0x24, x2);
        }
        if (x.QuerySettings != null)
        {
            bufferNum = 0xf03;
            RecordBase.WriteRecord(0x23, bufferNum, 4, x2);
            var lock2 = new StringRecord(x.QuerySettings);
            lock2.Write(x2);
            if (x.QuerySettings.Options != null)
            {
                IQueryOptions objA = x.QuerySettings.Options;
                // Only Olap and Text options produce records. Options of any other kind are
                // skipped, but the closing 0x83e and 0x24 are still written.
                if (objA.GetKind() == WebQueryFlag.Olap)
                {
                    var lock3 = new OlapSettingsRecord((OlapSettings) objA);
                    lock3.Write(x2);
                }
                else if (objA.GetKind() == WebQueryFlag.Text)
                {
                    ConnectionTextSettings lock4 = (ConnectionTextSettings) objA;
                    this.WriteTextRecord(0x83f, lock4.Text, x2);
                    RecordBase.WriteRecord(0x840, x2);
                }
            }
            RecordBase.WriteRecord(0x83e, x2);
            RecordBase.WriteRecord(0x24, x2);
        }
    }

    /// <summary>
    /// Builds a record by hand: a 4-byte type, a 4-byte payload length, 4 bytes left at zero, then
    /// the string. When the string is null or empty, four 0xFF bytes take its place.
    /// </summary>
    private void WriteTextRecord(int bufferNum, string s, System.IO.Stream stream)
    {
        // The length is 8 plus two bytes per char, which assumes WriteEmptyableString writes a
        // 4-byte count plus the UTF-16 chars. For example, "ab" gives length 12 and a 20-byte
        // buffer, with the string starting at offset 12.
        int length = 8 + ((s == null) ? 0 : (s.Length * 2));
        byte[] dst = new byte[8 + length];
        int offset = 0;
        offset = RecordBase.WriteInt32(dst, offset, bufferNum);
        offset = RecordBase.WriteInt32(dst, offset, length);
        offset += 4;
        if (!string.IsNullOrEmpty(s))
        {
            offset = BinaryRecordCodec.WriteEmptyableString(dst, offset, s);
        }
        else
        {
            for (int i = 0; i < 4; i++)
            {
                dst[offset++] = 0xff;
            }
        }
        // Only the bytes up to offset are sent, and in both branches this fills the buffer
        // exactly. An empty string gives 16 bytes.
        stream.Write(dst, 0, offset);
    }

    private void WriteDatabase(DBConnection x, System.IO.Stream x2)
    {
        // The database record is written only when something differs from the plain case. That
        // means non-empty connection info or command, a credentials kind other than 7, or a
        // command type other than None and SqlStatement. Marker 0xcc follows either way.
        if (((!string.IsNullOrEmpty(x.ConnectionInfo) || !string.IsNullOrEmpty(x.Command)) || (x.CredentialsKind != 7)) || (((x.CommandType != OLEDBCommandType.None) && (x.CommandType != OLEDBCommandType.SqlStatement))))
        {
            var lock1 = new DbConnectionRecord(x);
            lock1.Write(x2);
        }
        RecordBase.WriteRecord(0xcc, x2);
        // Command data, when present, is written as a binary record followed by 0xce.
        if (x.CommandData != null)
        {
            var lock2 = new BinaryRecordHeader(x.CommandData);
            lock2.Write(x2);
            RecordBase.WriteRecord(0xce, x2);
        }
        if (x.ParameterList != null)
        {
            this.WriteParameters(x.ParameterList, x2);
        }
    }

    private void WriteParameters(ConnectionParameterCollection x, System.IO.Stream x2)
    {
        // The count is written before the items, so the collection must not change while it is
        // enumerated. Each parameter record is followed by 0x10c, and the list closes with 0x10a.
        RecordBase.WriteRecord(0x109, x.Count, 4, x2);
        foreach (ConnectionParameter lock1 in x)
        {
            var lock2 = new ConnectionParameterRecord(lock1);
            lock2.Write(x2);
            RecordBase.WriteRecord(0x10c, x2);
        }
        RecordBase.WriteRecord(0x10a, x2);
    }

    private void WriteDefinition(ConnectionDefinition x, System.IO.Stream x2)
    {
        var lock1 = new FormatRecord2(x);
        lock1.Write(x2);
        // The field list is written only when it is non-empty. It starts with record 540 holding
        // the count and ends with 0x21d. Each item must be a PivotField2 or the cast throws.
        // Record 0x21b closes the definition in all cases.
        if ((x.Fields != null) && (x.Fields.Count > 0))
        {
            RecordBase.WriteRecord(540, x.Fields.Count, 4, x2);
            foreach (object current in x.Fields)
            {
                var lock2 = new RecordHeader2((PivotField2) current);
                lock2.Write(x2);
            }
            RecordBase.WriteRecord(0x21d, x2);
        }
        RecordBase.WriteRecord(0x21b, x2);
    }

    private void WriteWebQuery(WebQueryConnection x, System.IO.Stream x2)
    {
        WebQueryConnectionWriter lock1 = new WebQueryConnectionWriter(x);
        lock1.Write(x2);
        // URL parameters are written only when there is at least one: 0x107 with the count, one
        // record per value, then 0x108. Record 0x106 closes the web query block in all cases.
        if ((x.UrlParameters != null) && (x.UrlParameters.Count > 0))
        {
            RecordBase.WriteRecord(0x107, x.UrlParameters.Count, 4, x2);
            foreach (ParameterValue lock2 in x.UrlParameters)
            {
                // Each value picks one record: 20 for null, 0x1a with the 4-byte number for a
                // boxed int, and 0x18 with the ToString text for anything else.
                if (lock2.IsNull)
                {
                    RecordBase.WriteRecord(20, x2);
                }
                else if (lock2.Value is int)
                {
                    RecordBase.WriteRecord(0x1a, (int) lock2.Value, 4, x2);
                }
                else
                {
                    RecordBase.WriteRecord(0x18, lock2.Value.ToString(), x2);
                }
            }
            RecordBase.WriteRecord(0x108, x2);
        }
        RecordBase.WriteRecord(0x106, x2);
    }
}

/// <summary>
/// Digest-based signer and verifier. Bytes written through WriteByte and WriteBytes go into a
/// digest that Buffer signs or TryWrite checks. Configure must be called first, because it sets the
/// parameters and keys that Flush and every later call use.
/// </summary>
internal sealed class EncryptionWriter : IBinaryChannel
{
    // Fields
    private readonly AlgorithmId2 algorithm;
    /// <summary>
    /// When true, Configure passes no random source to the parameter set.
    /// </summary>
    private readonly bool noRandom;
    private readonly SizedDigest digest = CryptoParameterSet.NewHash();
    private byte[] context;
    private EncodingTables2 tables;
    private SignatureBlock signature;
    private CryptoParameterSet parameters;

    /// <summary>
    /// Throws ArgumentNullException for a null algorithm and ArgumentException for one that has a
    /// secondary key.
    /// </summary>
    public EncryptionWriter(AlgorithmId2 workbook, bool leaveOpen)
    {
        if (workbook == null)
        {
            throw new ArgumentNullException();
        }
        if (workbook.GetSecondaryKey() != null)
        {
            throw new ArgumentException("");
        }
        this.algorithm = workbook;
        this.noRandom = leaveOpen;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string Label()
    {
        return this.algorithm.GetName();
    }

    /// <summary>
    /// encrypt true selects signing: once the context and random source are taken off, the
    /// remaining parameters must be EncodingTables2. encrypt false selects verifying, and the
    /// parameters must be a SignatureBlock. Any other type makes the cast throw. A missing context
    /// becomes an empty array.
    /// </summary>
    public void Configure(bool encrypt, CipherParameters output)
    {
        byte[] data;
        output = KeyConverter2.ExtractContext(output, 0, 0xff, out data);
        this.context = data ?? Array.Empty<byte>();
        if (encrypt)
        {
            RandomSource3 random;
            output = KeyConverter2.ExtractRandom(output, out random);
            this.tables = (EncodingTables2) output;
            this.signature = null;
            RandomSource3 p = this.noRandom ? null : QueryFactory.Create(random);
            this.parameters = this.GetParameters(this.tables.GetAlgorithm(), p);
        }
        else
        {
            this.tables = null;
            this.signature = (SignatureBlock) output;
            this.parameters = this.GetParameters(this.signature.GetAlgorithm(), null);
        }
        // The digest is primed here, so the first bytes written are hashed after the key and
        // context prefix.
        this.Flush();
    }

    public void WriteByte(byte b)
    {
        this.digest.WriteByte(b);
    }

    public void WriteBytes(byte[] buf, int offset, int length)
    {
        this.digest.WriteBytes(buf, offset, length);
    }

    /// <summary>
    /// Reports the output length of the parameter set, which is also the length of the array Buffer
    /// returns.
    /// </summary>
    public int Position()
    {
        return this.parameters.GetOutputLength();
    }

    /// <summary>
    /// Works only in signing mode and throws InvalidOperationException after a verify-mode
    /// Configure. The digest is reset afterwards, so each call signs the bytes written since the
    /// previous call.
    /// </summary>
    public byte[] Buffer()
    {
        if (this.tables == null)
        {
            throw new InvalidOperationException();
        }
        byte[] dst = new byte[this.parameters.GetOutputLength()];
        this.parameters.ProcessChunk(this.digest, dst, dst.Length, this.tables.FirstTable, this.tables.SecondTable, this.tables.SixthTable, this.tables.FourthTable, this.tables.FifthTable);
        this.Flush();
        return dst;
    }

    /// <summary>
    /// Works only in verify mode. key holds the bytes checked against the signature block's rValue
    /// and sValue. The digest is reset whether or not the check passes.
    /// </summary>
    public bool TryWrite(byte[] key)
    {
        if (this.signature == null)
        {
            throw new InvalidOperationException();
        }
        bool flag = this.parameters.VerifyChunk(this.digest, key, key.Length, this.signature.rValue, this.signature.sValue);
        this.Flush();
        return flag;
    }

    /// <summary>
    /// Resets the digest and absorbs either the tables' ThirdTable or the public key. It then adds
    /// a zero byte, the context length as one byte, and the context itself, so every message is
    /// hashed behind the same prefix.
    /// </summary>
    public void Flush()
    {
        this.digest.Flush();
        byte[] verifier = (this.tables != null) ? this.tables.ThirdTable : this.signature.GetPublicKey();
        this.parameters.Absorb(this.digest, verifier);
        this.digest.WriteByte(0);
        this.digest.WriteByte((byte) this.context.Length);
        this.digest.WriteBytes(this.context, 0, this.context.Length);
    }

    /// <summary>
    /// The algorithm kind must be the very same object as the kind of the constructor's algorithm,
    /// compared by reference; otherwise ArgumentException is thrown. That kind then builds the
    /// parameter set, with or without a random source.
    /// </summary>
    private CryptoParameterSet GetParameters(AlgorithmId2 vi, RandomSource3 val)
    {
        AlgorithmKind abg = vi.GetKind();
        if (!ReferenceEquals(abg, this.algorithm.GetKind()))
        {
            throw new ArgumentException("", "vi");
        }
        return abg.CreateParameters(val);
    }
}

/// <summary>
/// Visitor that turns a shape's figures into a path string. It writes "M" for a figure's first
/// point, "L" for straight joins, "B" plus three points for each cubic curve, and "Z" for a closed
/// figure. Each point is formatted through formatter.FormatPoint.
/// </summary>
internal sealed class PathDataBuilder : ShapeVisitor
{
    private System.Drawing.PointF lastPoint;
    private System.Text.StringBuilder builder;
    private bool figureStarted;
    private System.Drawing.Drawing2D.Matrix transform;
    private bool applyTransform;
    private ColorNameResolver formatter;

    internal PathDataBuilder(AbstractTextRenderer x, ColorNameResolver rounder) : base(x)
    {
        this.formatter = rounder;
    }

    internal PathDataBuilder(AbstractTextRenderer x, ColorNameResolver rounder, bool trans) : base(x, trans)
    {
        this.formatter = rounder;
    }

    /// <summary>
    /// Starts a fresh string on each call and takes the shape's transform. When
    /// applyingTransformation is true and the transform is non-null, every point is mapped through
    /// it before formatting. Accept then drives the callbacks below.
    /// </summary>
    [BoolFlag(true)]
    internal string BuildPath(FilledShape x, bool applyingTransformation)
    {
        this.builder = new System.Text.StringBuilder();
        this.applyTransform = applyingTransformation;
        this.transform = x.GetTransform();
        x.Accept(this);
        return this.builder.ToString();
    }

    /// <summary>
    /// Only sets a flag, so the next segment turns its first point into a move command.
    /// </summary>
    public override void MarkFigureStart(ShapePath2 x)
    {
        this.figureStarted = true;
    }

    public override void CloseFigure(ShapePath2 h)
    {
        if (h.Closed())
        {
            this.builder.Append("Z ");
        }
    }

    /// <summary>
    /// Joins the first curve's start with M at the start of a figure, or with L otherwise, then
    /// writes one B command per segment. An empty array writes nothing and leaves the figure flag
    /// set.
    /// </summary>
    public override void AppendBezierSegments(ArcData x)
    {
        BezierSegment[] bxeo = x.GetSegments();
        if (bxeo.Length == 0)
        {
            return;
        }
        BezierSegment lock1 = bxeo[0];
        if (this.figureStarted)
        {
            this.MoveTo(lock1.GetStartPoint());
            this.figureStarted = false;
        }
        else
        {
            this.LineTo(lock1.GetStartPoint());
        }
        System.Drawing.PointF[] points = new System.Drawing.PointF[3];
        for (int i = 0; i < bxeo.Length; i++)
        {
            lock1 = bxeo[i];
            points[0] = lock1.GetFirstControlPoint();
            points[1] = lock1.GetSecondControlPoint();
            points[2] = lock1.GetEndPoint();
            this.BezierTo(points);
            this.lastPoint = lock1.GetEndPoint();
        }
    }

    /// <summary>
    /// Writes M for the first point when a figure starts, then L for each later point that differs
    /// from the last one written. For example, points p0, p0, p1 at a figure start give M p0 L p1.
    /// An empty list writes nothing.
    /// </summary>
    public override void AppendPolyline(BoundsGeometry x)
    {
        if (x.GetPoints().Count > 0)
        {
            int num = 0;
            if (this.figureStarted)
            {
                this.MoveTo((System.Drawing.PointF) x.GetPoints()[num]);
                this.lastPoint = (System.Drawing.PointF) x.GetPoints()[num];
                num++;
                this.figureStarted = false;
            }
            for (int i = num; i < x.GetPoints().Count; i++)
            {
                System.Drawing.PointF pr = (System.Drawing.PointF)x.GetPoints()[i];
                if ((pr.X != this.lastPoint.X) || (pr.Y != this.lastPoint.Y))
                {
                    this.LineTo(pr);
                    this.lastPoint = pr;
                }
            }
        }
    }

    /// <summary>
    /// Uses the same joining rule as AppendBezierSegments for a single curve. The endpoint is
    /// remembered so a following polyline can skip a repeated point.
    /// </summary>
    public override void AppendSingleBezier(BezierSegment2 x)
    {
        BezierSegment lock1;
        if (this.figureStarted)
        {
            lock1 = x.Shape();
            this.MoveTo(lock1.GetStartPoint());
            this.figureStarted = false;
        }
        else
        {
            lock1 = x.Shape();
            this.LineTo(lock1.GetStartPoint());
        }
        System.Drawing.PointF[] points = new System.Drawing.PointF[3];
        lock1 = x.Shape();
        points[0] = lock1.GetFirstControlPoint();
        lock1 = x.Shape();
        points[1] = lock1.GetSecondControlPoint();
        lock1 = x.Shape();
        points[2] = lock1.GetEndPoint();
        this.BezierTo(points);
        BezierSegment lock2 = x.Shape();
        this.lastPoint = lock2.GetEndPoint();
    }

    /// <summary>
    /// The transform is applied to a copy in a one-element array, so the caller's point is left
    /// unchanged.
    /// </summary>
    private void MoveTo(System.Drawing.PointF pt)
    {
        if ((this.transform != null) && this.applyTransform)
        {
            System.Drawing.PointF[] pts = new[] { new System.Drawing.PointF(pt.X, pt.Y) };
            this.transform.TransformPoints(pts);
            this.builder.Append("M ");
            this.builder.Append(this.formatter.FormatPoint(pts[0]));
            this.builder.Append(' ');
        }
        else
        {
            this.builder.Append("M ");
            this.builder.Append(this.formatter.FormatPoint(pt));
            this.builder.Append(' ');
        }
    }

    private void LineTo(System.Drawing.PointF pt)
    {
        if ((this.transform != null) && this.applyTransform)
        {
            System.Drawing.PointF[] pts = new[] { new System.Drawing.PointF(pt.X, pt.Y) };
            this.transform.TransformPoints(pts);
            this.builder.Append("L ");
            this.builder.Append(this.formatter.FormatPoint(pts[0]));
            this.builder.Append(' ');
        }
        else
        {
            this.builder.Append("L ");
            this.builder.Append(this.formatter.FormatPoint(pt));
            this.builder.Append(' ');
        }
    }

    /// <summary>
    /// The letter B is followed directly by the first point, with no space between. Points are
    /// copied before TransformPoints, so the caller's array keeps its untransformed values.
    /// </summary>
    private void BezierTo(System.Drawing.PointF[] pts)
    {
        this.builder.Append('B');
        if ((this.transform != null) && this.applyTransform)
        {
            System.Drawing.PointF[] ptsCopy = new System.Drawing.PointF[pts.Length];
            for (int i = 0; i < ptsCopy.Length; i++)
            {
                ptsCopy[i] = new System.Drawing.PointF(pts[i].X, pts[i].Y);
            }
            this.transform.TransformPoints(ptsCopy);
            for (int j = 0; j < pts.Length; j++)
            {
                this.builder.Append(this.formatter.FormatPoint(ptsCopy[j]));
                this.builder.Append(' ');
            }
        }
        else
        {
            for (int k = 0; k < pts.Length; k++)
            {
                this.builder.Append(this.formatter.FormatPoint(pts[k]));
                this.builder.Append(' ');
            }
        }
    }
}

/// <summary>
/// Bent-arrow preset drawn from fixed geometry tables, with two adjustment values taken from the
/// shape frame when it has any.
/// </summary>
internal sealed class CustomGeometryShape : ShapeBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private int[] adjustments = new int[] { 0x3afc, 0xb54 };

    internal CustomGeometryShape(RenderContext x1, float x2, float x3, ShapeRenderer2 x4) : base(x1, x2, x3, (ShapeObject) x4)
    {
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static readonly System.Drawing.Point[] Vertices = new System.Drawing.Point[]
    {
        new System.Drawing.Point(0, 21600),
        new System.Drawing.Point(0, 12160),
        new System.Drawing.Point(12427, -2147483647),
        new System.Drawing.Point(-2147483648, -2147483647),
        new System.Drawing.Point(-2147483648, 0),
        new System.Drawing.Point(21600, 6079),
        new System.Drawing.Point(-2147483648, 12158),
        new System.Drawing.Point(-2147483648, -2147483646),
        new System.Drawing.Point(12427, -2147483646),
        new System.Drawing.Point(-2147483644, 12160),
        new System.Drawing.Point(-2147483644, 21600)
    };

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static readonly ushort[] Segments = new ushort[] { 0x0001, 0xa801, 0x0006, 0xa701, 0x0001, 0x6000, 0x8000 };

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static readonly System.Drawing.Point[] ConnectionSites = new System.Drawing.Point[]
    {
        new System.Drawing.Point(-2147483648, 0),
        new System.Drawing.Point(-2147483648, 12158),
        new System.Drawing.Point(-2147483645, 21600),
        new System.Drawing.Point(21600, 6079)
    };

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static readonly PathCommand3[] Formulas = new PathCommand3[]
    {
        new PathCommand3(0x2000, 327, 0, 0),
        new PathCommand3(0x2000, 328, 0, 0),
        new PathCommand3(0x8000, 12158, 0, 328),
        new PathCommand3(0x8000, 6079, 0, 328),
        new PathCommand3(0x2001, 1027, 2, 1),
        new PathCommand3(0x8000, 21600, 0, 1030),
        new PathCommand3(0x6000, 1032, 1031, 6079),
        new PathCommand3(0x8000, 6079, 0, 328),
        new PathCommand3(0x8000, 21600, 0, 327)
    };

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static readonly PointPair[] TextRectangles = new PointPair[]
    {
        new PointPair(12427, -2147483647, -2147483643, -2147483646)
    };

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static readonly SiteDirection[] SiteDirections = new SiteDirection[]
    {
        SiteDirection.Top,
        SiteDirection.Bottom,
        SiteDirection.Bottom,
        SiteDirection.Right
    };

    /// <summary>
    /// Reads the frame's adjustments into dx and y and builds ShapeGeometry2 from the static tables
    /// and those values. It then renders through ShapeRenderer3 with the context's colours, line
    /// weight and rotation. The graphics state is saved before antialiasing is turned on and
    /// restored at the end, so the smoothing change does not affect later drawing.
    /// </summary>
    internal override void Draw()
    {
        int dx;
        int y;
        // The int casts truncate position and size to whole units.
        int x = (int) base.RenderContext2.GetLeft();
        int num2 = (int) base.RenderContext2.GetTop();
        int width = (int) base.RenderContext2.GetWidth();
        int height = (int) base.RenderContext2.GetHeight();
        System.Drawing.RectangleF rect = new System.Drawing.RectangleF((float) x, (float) num2, (float) width, (float) height);
        System.Drawing.Drawing2D.GraphicsState gstate = base.GraphicsCanvas.Save();
        base.GraphicsCanvas.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
        dx = 0;
        y = 0;
        // Adjustments are matched by column: an entry with column 0x147 gives dx from its row, and
        // one with 0x148 gives y. A missing value falls back to 0x3afc for dx or 0x834 for y.
        // Three or more entries use both fallbacks. One or two entries in any other column
        // combination leave dx and y at 0, giving adjustments {0, 0}.
        if (base.RenderContext2.GetFrame().Adjustments.Count > 0)
        {
            switch (base.RenderContext2.GetFrame().Adjustments.Count)
            {
                case 1:
                    if (((IndexPair2) base.RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 0x147)
                    {
                        dx = System.Convert.ToInt32(((IndexPair2) base.RenderContext2.GetFrame().Adjustments[0]).GetRow());
                        y = 0x834;
                        break;
                    }
                    if (((IndexPair2) base.RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 0x148)
                    {
                        dx = 0x3afc;
                        y = System.Convert.ToInt32(((IndexPair2)base.RenderContext2.GetFrame().Adjustments[0]).GetRow());
                    }
                    break;

                case 2:
                    if (((IndexPair2) base.RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 0x147 && ((IndexPair2) base.RenderContext2.GetFrame().Adjustments[1]).GetColumn() == 0x148)
                    {
                        dx = System.Convert.ToInt32(((IndexPair2) base.RenderContext2.GetFrame().Adjustments[0]).GetRow());
                        y = System.Convert.ToInt32(((IndexPair2) base.RenderContext2.GetFrame().Adjustments[1]).GetRow());
                        break;
                    }
                    if (((IndexPair2) base.RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 0x147 && ((IndexPair2) base.RenderContext2.GetFrame().Adjustments[1]).GetColumn() == 0x149)
                    {
                        dx = System.Convert.ToInt32(((IndexPair2) base.RenderContext2.GetFrame().Adjustments[0]).GetRow());
                        y = 0x834;
                        break;
                    }
                    if (((IndexPair2) base.RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 0x148 && ((IndexPair2) base.RenderContext2.GetFrame().Adjustments[1]).GetColumn() == 0x149)
                    {
                        dx = 0x3afc;
                        y = System.Convert.ToInt32(((IndexPair2)base.RenderContext2.GetFrame().Adjustments[0]).GetRow());
                    }
                    break;

                default:
                    dx = 0x3afc;
                    y = 0x834;
                    break;
            }
            this.adjustments = new int[] { dx, y };
        }
        // 0x5460 (21600) is used as both the geometry width and height, matching the coordinate
        // range of Vertices.
        ShapeGeometry2 handler = new ShapeGeometry2(Vertices, Segments, Formulas, this.adjustments, TextRectangles, 0x5460, 0x5460, int.MinValue, int.MinValue, ConnectionSites, SiteDirections);
        // An automatic fill on the left handle is replaced with white before its colour is passed
        // to the renderer.
        if (base.RenderContext2.GetLeftHandle().IsAutomatic())
        {
            base.RenderContext2.GetLeftHandle().SetColor(System.Drawing.Color.White);
        }
        ShapeRenderer3 cf1 = new ShapeRenderer3(ShapeKind4.BentArrow, x, num2, width, height, base.RenderContext2.GetRightHandle().GetLineColor(), base.RenderContext2.GetRightHandle().GetLineWeight(), base.RenderContext2.GetLeftHandle().GetColor(), handler);
        cf1.SetRotation((float) base.RenderContext2.GetRotation());
        cf1.Render(base.GraphicsCanvas, base.RenderContext2, rect);
        // Text is drawn after the outline, so it is painted over the shape.
        base.RenderText();
        base.GraphicsCanvas.RestoreState(gstate);
    }
}

internal sealed partial class PairedBrush : WritableContent
{
    /// <summary>
    /// Pairs an object identifier with content. Open encodes both as a DER sequence, identifier
    /// first.
    /// </summary>
    private readonly ObjectIdentifier first;
    private readonly WritableContent second;

    /// <summary>
    /// Both parts are required, and a null in either throws ArgumentNullException.
    /// </summary>
    public PairedBrush(ObjectIdentifier error, WritableContent doubleResult)
    {
        this.first = error ?? throw new ArgumentNullException();
        this.second = doubleResult ?? throw new ArgumentNullException();
    }

    /// <summary>
    /// Returns null for null and the same instance for an existing PairedBrush. Otherwise it builds
    /// a new one from the collection that Asn1Collection.FromObject makes from obj.
    /// </summary>
    public static PairedBrush FromObject(object obj)
    {
        if (obj == null) return null;

        if (obj is PairedBrush dbu)
        {
            return dbu;
        }

        return new PairedBrush(Asn1Collection.FromObject(obj));
    }

    /// <summary>
    /// Both factories read a collection from the expression with the given strictness.
    /// FromRawSource differs only in calling FromStreamOptional instead of FromStream.
    /// </summary>
    public static PairedBrush FromSource(CellRangeExpression ttcv, bool strict)
    {
        return new PairedBrush(Asn1Collection.FromStream(ttcv, strict));
    }

    public static PairedBrush FromRawSource(CellRangeExpression spcv, bool strict)
    {
        return new PairedBrush(Asn1Collection.FromStreamOptional(spcv, strict));
    }

    public ObjectIdentifier GetFirst()
    {
        return this.first;
    }

    public WritableContent GetSecond()
    {
        return this.second;
    }

    /// <summary>
    /// Encodes only the second part, through its own Open.
    /// </summary>
    public BinaryObject GetSecondLayout()
    {
        return this.second.Open();
    }

    public override BinaryObject Open()
    {
        return new DerSequence((WritableContent) this.first, this.second);
    }
}

/// <summary>
/// Growable char array. Buffer may be longer than the part in use, and Length counts the chars that
/// are valid.
/// </summary>
internal sealed class CharBuffer
{
    // Fields
    internal char[] Buffer;
    /// <summary>
    /// Extra capacity added when an append does not fit. When this is below 1, the used length is
    /// added instead, doubling the buffer.
    /// </summary>
    private int growth;
    internal int Length;

    // Methods
    public CharBuffer(int initCapacity, int maxCapacity)
    {
        this.Buffer = new char[initCapacity];
        this.growth = maxCapacity;
    }

    public int CurrentLength()
    {
        return this.Length;
    }

    /// <summary>
    /// When Length + count exceeds capacity, the new size is Length plus the growth step, and the
    /// step is increased by count if it is not bigger than count. For example, Length 10, growth 0
    /// and an append of 3 give step 10 and size 20. Growth 2 and an append of 5 give step 7 and
    /// size 17. Only the used chars are copied across.
    /// </summary>
    public void Append(char[] value, int start, int count)
    {
        if ((this.Length + count) > this.Buffer.Length)
        {
            int num = (this.growth < 1) ? this.Length : this.growth;
            if (num <= count)
            {
                num += count;
            }
            char[] destinationArray = new char[this.Length + num];
            Array.Copy(this.Buffer, 0, destinationArray, 0, this.Length);
            this.Buffer = destinationArray;
        }
        Array.Copy(value, start, this.Buffer, this.Length, count);
        this.Length += count;
    }

    /// <summary>
    /// Reads straight from Buffer, so an index past Length but within capacity returns leftover or
    /// zero chars instead of throwing.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Chars")]
    public char this[int index]
    {
        get
        {
            return this.Buffer[index];
        }
    }

    /// <summary>
    /// Keeps the array, so later appends reuse its capacity.
    /// </summary>
    public void Clear()
    {
        this.Length = 0;
    }

    internal int Used()
    {
        return this.Length;
    }

    /// <summary>
    /// An index at or past Length does nothing, and a range that reaches the end truncates to
    /// index. Otherwise the tail shifts left over the removed chars. For example, "abcdef" with
    /// index 1 and count 2 becomes "adef".
    /// </summary>
    public void RemoveRange(int index, int count)
    {
        if (index >= this.Length)
        {
        }
        else if ((index + count) >= this.Length)
        {
            this.Length = index;
        }
        else
        {
            Array.Copy(this.Buffer, index + count, this.Buffer, index, this.Length - (index + count));
            this.Length -= count;
        }
    }

    public override string ToString()
    {
        return new string(this.Buffer, 0, this.Length);
    }

    /// <summary>
    /// Reads from Buffer without checking against Length, like the indexer.
    /// </summary>
    public string Substring(int index, int count)
    {
        return new string(this.Buffer, index, count);
    }
}

/// <summary>
/// Record 510 for a table style: a flag byte at offset 0, the element count at bytes 2-5, then the
/// name from offset 6.
/// </summary>
internal sealed class TableStyleRecord4 : RecordBase
{
    internal TableStyleRecord4(Aspose.Cells.Tables.TableStyle it)
    {
        RecordType = 510;
        // Six fixed bytes plus the name's 4-byte count and two bytes per char. A null name still
        // reserves 4 bytes. For example, a 6-char name gives 22 bytes and a null name gives 10.
        int num = 6;
        if (it.Name != null)
        {
            num += 4 + (it.Name.Length * 2);
        }
        else
        {
            num += 4;
        }
        Data = new byte[num];
        // Mask 2 marks a pivot style and mask 4 marks a table style. Byte 1 stays zero.
        byte num2 = 0;
        if (it.IsPivotStyle())
        {
            num2 |= 2;
        }
        if (it.IsTableStyle())
        {
            num2 |= 4;
        }
        Data[0] = num2;
        Array.Copy(BitConverter.GetBytes(it.TableStyleElements.Count), 0, Data, 2, 4);
        int destinationIndex = 6;
        destinationIndex = BinaryRecordCodec.WriteNullableString(Data, destinationIndex, it.Name);
    }
}

/// <summary>
/// Rectangle outline whose text area is the centred half-size box.
/// </summary>
internal sealed class RectangleShape4 : ShapeBase
{
    internal RectangleShape4(RenderContext x1, float x2, float x3, ShapeRenderer2 x4) : base(x1, x2, x3, (ShapeObject) x4)
    {
    }

    internal override System.Drawing.Drawing2D.GraphicsPath CreatePath(System.Drawing.RectangleF rect)
    {
        System.Drawing.PointF[] points = null;
        float x = rect.X;
        float y = rect.Y;
        float width = rect.Width;
        float height = rect.Height;
        points = new System.Drawing.PointF[4];
        points[0] = new System.Drawing.PointF(x, y);
        points[1] = new System.Drawing.PointF(x + width, y);
        points[3] = new System.Drawing.PointF(x + width, y + height);
        points[2] = new System.Drawing.PointF(x, y + height);
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        path.AddPolygon(points);
        return path;
    }

    internal override void DrawText(System.Drawing.RectangleF x)
    {
        x = this.GetTextBounds(x);
        base.DrawText(x);
    }

    /// <summary>
    /// Insets a quarter of the width and height on each side. For example, (0,0,100,40) gives
    /// (25,10,50,20).
    /// </summary>
    private System.Drawing.RectangleF GetTextBounds(System.Drawing.RectangleF rect)
    {
        float x = rect.X + (rect.Width / 4f);
        float y = rect.Y + (rect.Height / 4f);
        return new System.Drawing.RectangleF(x, y, rect.Width / 2f, rect.Height / 2f);
    }
}

/// <summary>
/// Empty abstract base; the protected constructor means only derived classes can create instances.
/// </summary>
internal abstract class ParserBase
{
    protected ParserBase()
    {
    }
}

/// <summary>
/// Scans runs of the letter a in a format string, writes output to a StringBuilder, and returns a
/// FormatOutcome code for the chars consumed.
/// </summary>
internal sealed class AmPmScanner : BaseFormatter
{
    public AmPmScanner()
    {
    }

    /// <summary>
    /// fmt[i] | ' ' folds uppercase to lowercase, so both 'a' and 'A' start a run. When CountRun
    /// returns exactly 4, the method returns at once without writing anything. Any other count
    /// writes the pending text and the "[$-804]" tag, then returns the run length.
    /// </summary>
    public override int ScanAmPm(char[] fmt, int i, int te, int qe, StringBuilder builder)
    {
        if ((fmt[i] | ' ') == 0x61)
        {
            int num = this.CountRun(fmt, i, te, 'a', 'y');
            if (num == 4)
            {
                return FormatOutcome.Encode(4, 0x11000000);
            }
            // Runs longer than 4 are extended over every following a or A up to te, so the whole
            // run is consumed as one token.
            if (num > 4)
            {
                int num2 = i + num;
                while (num2 < te)
                {
                    if ((fmt[num2] | ' ') != 0x61)
                    {
                        break;
                    }
                    num2++;
                }
                num = num2 - i;
            }
            // Text from qe up to i is pending output and is flushed before the tag to keep the
            // order. When qe is not before i, nothing is pending.
            if (qe < i)
            {
                builder.Append(fmt, qe, i - qe);
            }
            builder.Append("[$-804]");
            return FormatOutcome.Encode(num, 4, 0x11000000);
        }
        // Any other char is passed on as a literal token of the length CharSkipper reports.
        return FormatOutcome.Literal(CharSkipper.SkipToken(fmt, i, te) - i);
    }

    /// <summary>
    /// Never scans a run of a; always returns the next token as a literal.
    /// </summary>
    public override int ScanPlain(char[] fmt, int i, int te, int qe, StringBuilder builder)
    {
        return FormatOutcome.Literal(CharSkipper.SkipToken(fmt, i, te) - i);
    }
}
