/// <summary>
/// Groups unrelated helpers: a settings holder, a dispose base, an RGB color space, a report
/// client, a row predictor decoder, an HSL color and a URL resource cache. ScanSettings stores
/// plain values, using -1 or long.MinValue defaults so that zero stays a real value. ReportClient
/// fills encoded format strings with the account id read at construction plus per-call arguments,
/// then hands them to ApiClient. PredictorDecoder2 rebuilds one filtered row at a time into a
/// padded buffer and serves it byte by byte, refilling when the row runs out. ResourceCache6 maps
/// URLs to lazily parsed resources, fetching only on a cache miss.
/// </summary>
internal sealed class ScanSettings {
    private bool isInitialized;
    private bool isEnabled;
    private long position;
    private int frameCount;
    private AffineMatrix6 source;
    private int rowCount;
    private long startTicks;
    private long endTicks;
    private int columnIndex;
    private int channelCount;
    private int bitDepth;
    private ContextBase3 owner;
    /// <summary>
    /// Range bounds start at -1, not 0, so a bound of zero can be told apart from one that was
    /// never assigned.
    /// </summary>
    private int startRow = -1;
    private int endRow = -1;
    private int startColumn = -1;
    private int endColumn = -1;
    private int startChannel = -1;
    private int endChannel = -1;
    private long minimumTime = -100L;
    private long maximumTime = 50L;
    private int level = 2;
    private int mode = -1;
    private BoundingBox2 palette = SharedDefaults.ZeroMargins;
    private double[] weights = SharedDefaults.EmptyDoubles;
    /// <summary>
    /// These four longs start at long.MinValue, a value distinct from any zero or small bound a
    /// caller is likely to set.
    /// </summary>
    private long lowerBound = long.MinValue;
    private long upperBound = long.MinValue;
    private long previousValue = long.MinValue;
    private long lastValue = long.MinValue;
    private int format = -1;
    private int[] indices = SharedDefaults.EmptyIndexes1;
    private int rowOffset = -1;
    private int columnOffset = -1;
    private int frameIndex = -1;
    private int tileIndex = -1;
    /// <summary>
    /// Unlike the other sizes, the buffer size has a positive default of 8720, so it needs no
    /// assignment before use.
    /// </summary>
    private int bufferSize = 8720;
    private int priority = -1;
    private int minimumValue = int.MinValue;
    private int maximumValue = int.MinValue;
    private int timeout = -1;
    /// <summary>
    /// The owner is kept only here and in SetOwner, and no getter exposes it; the parameterless
    /// constructor leaves it null until SetOwner is called.
    /// </summary>
    internal ScanSettings(ContextBase3 owner) {
        this.owner = owner;
    }
    internal ScanSettings() {
    }
    internal bool GetIsInitialized() {
        return isInitialized;
    }
    internal void SetIsInitialized(bool value) {
        isInitialized = value;
    }
    public int GetStartRow() {
        return startRow;
    }
    public void SetStartRow(int value) {
        startRow = value;
    }
    public int GetEndRow() {
        return endRow;
    }
    public void SetEndRow(int value) {
        endRow = value;
    }
    public int GetStartColumn() {
        return startColumn;
    }
    public void SetStartColumn(int value) {
        startColumn = value;
    }
    public int GetEndColumn() {
        return endColumn;
    }
    public void SetEndColumn(int value) {
        endColumn = value;
    }
    public int GetStartChannel() {
        return startChannel;
    }
    public void SetStartChannel(int value) {
        startChannel = value;
    }
    public int GetEndChannel() {
        return endChannel;
    }
    public void SetEndChannel(int value) {
        endChannel = value;
    }
    public bool GetIsEnabled() {
        return isEnabled;
    }
    public void SetIsEnabled(bool value) {
        isEnabled = value;
    }
    public long GetPosition() {
        return position;
    }
    public void SetPosition(long value) {
        position = value;
    }
    public long GetMinimumTime() {
        return minimumTime;
    }
    public void SetMinimumTime(long value) {
        minimumTime = value;
    }
    public long GetMaximumTime() {
        return maximumTime;
    }
    public void SetMaximumTime(long value) {
        maximumTime = value;
    }
    public int GetFrameCount() {
        return frameCount;
    }
    public void SetFrameCount(int value) {
        frameCount = value;
    }
    public int GetLevel() {
        return level;
    }
    public void SetLevel(int value) {
        level = value;
    }
    /// <summary>
    /// Never returns null: an unset source falls back to the shared default matrix, while the
    /// internal GetSource below exposes the raw, possibly null field.
    /// </summary>
    public AffineMatrix6 GetSourceOrDefault() {
        if (source != null) {
            return source;
        }
        return SharedDefaults.DefaultMatrix;
    }
    public void SetSource(AffineMatrix6 value) {
        source = value;
    }
    internal AffineMatrix6 GetSource() {
        return source;
    }
    public int GetMode() {
        return mode;
    }
    public void SetMode(int value) {
        mode = value;
    }
    public BoundingBox2 GetPalette() {
        return palette;
    }
    public void SetPalette(BoundingBox2 value) {
        palette = value;
    }
    public int GetRowCount() {
        return rowCount;
    }
    public void SetRowCount(int value) {
        rowCount = value;
    }
    /// <summary>
    /// Returns the stored array reference itself, not a copy, so writes through the result change
    /// this instance's weights.
    /// </summary>
    public double[] GetWeights() {
        return weights;
    }
    public void SetWeights(double[] value) {
        weights = value;
    }
    internal long GetStartTicks() {
        return startTicks;
    }
    internal void SetStartTicks(long value) {
        startTicks = value;
    }
    internal long GetEndTicks() {
        return endTicks;
    }
    internal void SetEndTicks(long value) {
        endTicks = value;
    }
    internal long GetLowerBound() {
        return lowerBound;
    }
    internal void SetLowerBound(long value) {
        lowerBound = value;
    }
    internal long GetUpperBound() {
        return upperBound;
    }
    internal void SetUpperBound(long value) {
        upperBound = value;
    }
    internal long GetPreviousValue() {
        return previousValue;
    }
    internal void SetPreviousValue(long value) {
        previousValue = value;
    }
    internal long GetLastValue() {
        return lastValue;
    }
    internal void SetLastValue(long value) {
        lastValue = value;
    }
    public int GetFormat() {
        return format;
    }
    public void SetFormat(int value) {
        format = value;
    }
    /// <summary>
    /// Like GetWeights, hands out the stored array reference rather than a copy.
    /// </summary>
    public int[] GetIndices() {
        return indices;
    }
    public void SetIndices(int[] value) {
        indices = value;
    }
    public int GetRowOffset() {
        return rowOffset;
    }
    public void SetRowOffset(int value) {
        rowOffset = value;
    }
    public int GetColumnOffset() {
        return columnOffset;
    }
    public void SetColumnOffset(int value) {
        columnOffset = value;
    }
    public int GetFrameIndex() {
        return frameIndex;
    }
    public void SetFrameIndex(int value) {
        frameIndex = value;
    }
    public int GetTileIndex() {
        return tileIndex;
    }
    public void SetTileIndex(int value) {
        tileIndex = value;
    }
    public int GetColumnIndex() {
        return columnIndex;
    }
    public void SetColumnIndex(int value) {
        columnIndex = value;
    }
    public int GetChannelCount() {
        return channelCount;
    }
    public void SetChannelCount(int value) {
        channelCount = value;
    }
    public int GetBitDepth() {
        return bitDepth;
    }
    public void SetBitDepth(int value) {
        bitDepth = value;
    }
    public int GetBufferSize() {
        return bufferSize;
    }
    public void SetBufferSize(int value) {
        bufferSize = value;
    }
    public int GetPriority() {
        return priority;
    }
    public void SetPriority(int value) {
        priority = value;
    }
    internal int GetMinimumValue() {
        return minimumValue;
    }
    internal void SetMinimumValue(int value) {
        minimumValue = value;
    }
    internal int GetMaximumValue() {
        return maximumValue;
    }
    internal void SetMaximumValue(int value) {
        maximumValue = value;
    }
    public int GetTimeout() {
        return timeout;
    }
    public void SetTimeout(int value) {
        timeout = value;
    }
    internal void SetOwner(ContextBase3 value) {
        owner = value;
    }
}
internal partial class DisposableBase4 : System.IDisposable {
    /// <summary>
    /// Dispose forwards to the Dispose(bool) overload of this partial class and then suppresses
    /// finalization, so cleanup runs once through that overload and not again from a finalizer.
    /// </summary>
    private bool isDisposed;
    internal bool GetIsDisposed() {
        return isDisposed;
    }
    public void Dispose() {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }
    protected virtual void OnDisposing() {
    }
    protected virtual void OnDisposed() {
    }
    /// <summary>
    /// Throws ObjectDisposedException with a null object name once the disposed flag is set; call
    /// it at the top of members that must not run after disposal.
    /// </summary>
    protected void ThrowIfDisposed() {
        if (GetIsDisposed()) {
            throw new System.ObjectDisposedException(null);
        }
    }
}
internal sealed class RgbColorSpace : RgbColor3 {
    /// <summary>
    /// Always reports the CalRGB kind, whatever the inherited RgbColor3 state holds.
    /// </summary>
    public override ColorSpaceKind GetRoot() {
        return ColorSpaceKind.CalRGB;
    }
}
internal sealed class ReportClient {
    private readonly ApiClient client;
    private readonly string accountId;
    /// <summary>
    /// The account id is read once here, so every later request uses this value even if the
    /// credentials provider changes afterwards.
    /// </summary>
    public ReportClient(ApiClient client) {
        this.client = client;
        accountId = client.GetCredentialsProvider().GetAccountId();
    }
    public RecordEntry3 FetchSummary(long id) {
        // The account id and the record id are the two format arguments, in that order.
        RecordEntry3 summary = client.FetchNode(string.Format(StringDecoder2.GetString(1580589731), accountId, id));
        return summary;
    }
    /// <summary>
    /// A null sort throws on ToLower. The lowered sort is tested against five prefixes in a fixed
    /// order, and the first match replaces the caller's category with that prefix; with no match
    /// the given category is kept. The sort itself is still sent in its original case. Null offset
    /// or limit format as empty text in the request path.
    /// </summary>
    public SearchResultList FetchListing(string category, System.Collections.Generic.List<string> fields, System.Nullable<int> offset, System.Nullable<int> limit, string sort, string order) {
        string fieldList = BuildFilter(fields);
        string lowered = sort.ToLower();
        bool matchesFirst = lowered.StartsWith(StringDecoder2.GetString(1580592456));
        bool matchesSecond, matchesThird, matchesFourth, matchesFifth;
        if (matchesFirst) {
            category = StringDecoder2.GetString(1580592456);
        } else {
            matchesSecond = lowered.StartsWith(StringDecoder2.GetString(1580592471));
            if (matchesSecond) {
                category = StringDecoder2.GetString(1580592471);
            } else {
                matchesThird = lowered.StartsWith(StringDecoder2.GetString(1580592510));
                if (matchesThird) {
                    category = StringDecoder2.GetString(1580592510);
                } else {
                    matchesFourth = lowered.StartsWith(StringDecoder2.GetString(1580592385));
                    if (matchesFourth) {
                        category = StringDecoder2.GetString(1580592385);
                    } else {
                        matchesFifth = lowered.StartsWith(StringDecoder2.GetString(1581225273));
                        if (matchesFifth) {
                            category = StringDecoder2.GetString(1581225273);
                        }
                    }
                }
            }
        }
        // Seven format arguments are passed as an array, in this order: account, category, joined
        // fields, offset, limit, sort, order.
        SearchResultList results = client.FetchNodes(string.Format(StringDecoder2.GetString(1580592400), new object[]{accountId, category, fieldList, offset, limit, sort, order}));
        return results;
    }
    /// <summary>
    /// A null list yields an empty string, and otherwise the fields are joined in list order by
    /// FilterBuilder. For example, ["a","b"] gives "a", then the separator, then "b".
    /// </summary>
    private string BuildFilter(System.Collections.Generic.List<string> fields) {
        ReportClient.FilterBuilder builder = new ReportClient.FilterBuilder();
        builder.Filter = string.Empty;
        bool hasFields = fields != null;
        if (hasFields) {
            fields.ForEach(new System.Action<string>(builder.AppendFilter));
        }
        string filter = builder.Filter;
        return filter;
    }
    /// <summary>
    /// Uses the same path format as FetchRecord, so a record sent under an id can be fetched back
    /// under that id.
    /// </summary>
    public void SendRecord(long id, ItemListSerializer record) {
        client.Send(string.Format(StringDecoder2.GetString(1580592517), accountId, id), record);
    }
    public ItemListSerializer FetchRecord(long id) {
        ItemListSerializer record = client.FetchSchedule(string.Format(StringDecoder2.GetString(1580592517), accountId, id));
        return record;
    }
    private sealed class FilterBuilder {
        public string Filter;
        /// <summary>
        /// The separator goes in only when text is already present, so an empty leading field adds
        /// no separator: ["", "b"] yields just "b".
        /// </summary>
        internal void AppendFilter(string field) {
            bool hasContent = !string.IsNullOrEmpty(Filter);
            if (hasContent) {
                Filter += StringDecoder2.GetString(1580589739);
            }
            Filter += field;
        }
    }
}
internal sealed class PredictorDecoder2 {
    private System.IO.Stream stream;
    private int predictor;
    private int columns;
    private int colors;
    private int bitsPerComponent;
    private int samplesPerRow;
    private int bytesPerPixel;
    private int rowLength;
    private byte[] row;
    private int position;
    /// <summary>
    /// The row buffer holds bytesPerPixel zero bytes of left padding before the row data, so index
    /// - bytesPerPixel never goes negative. Example: 100 columns, 3 colors, 8 bits give
    /// bytesPerPixel (24+7)&gt;&gt;3 = 3 and rowLength (2400+7&gt;&gt;3)+3 = 303.
    /// </summary>
    public PredictorDecoder2(System.IO.Stream stream, int predictor, int columns, int colors, int bitsPerComponent) {
        this.stream = stream;
        this.predictor = predictor;
        this.columns = columns;
        this.colors = colors;
        this.bitsPerComponent = bitsPerComponent;
        samplesPerRow = this.columns * this.colors;
        bytesPerPixel = this.colors * this.bitsPerComponent + 7 >> 3;
        rowLength = (samplesPerRow * this.bitsPerComponent + 7 >> 3) + bytesPerPixel;
        row = new byte[rowLength];
        for (int index = 0; index < rowLength; index++) {
            row[index] = 0;
        }
        // Starting at rowLength marks the buffer as spent, so the first read triggers FillRow.
        position = rowLength;
    }
    /// <summary>
    /// Returns the next decoded byte without advancing position, or -1 at end of input.
    /// </summary>
    public int PeekByte() {
        if (position < rowLength || FillRow()) {
            return row[position];
        }
        return -1;
    }
    /// <summary>
    /// Stops at end of input, so the return value can be below count, and it is 0 once the stream
    /// is exhausted.
    /// </summary>
    public int ReadBytes(byte[] buffer, int offset, int count) {
        int read = 0;
        while (read < count) {
            int value = ReadDecodedByte();
            if (value == -1) {
                break;
            }
            buffer[offset + read] = (byte)value;
            read++;
        }
        return read;
    }
    public int ReadDecodedByte() {
        if (position >= rowLength && !FillRow()) {
            return -1;
        }
        return row[position++];
    }
    /// <summary>
    /// The stream must also implement IScopeControl or the cast throws. The finally block calls End
    /// on every exit, including the early false returns.
    /// </summary>
    private bool FillRow() {
        ((IScopeControl)stream).Begin();
        try {
            // Sliding window over the previous row's bytes: prior[0] is the byte directly above
            // and prior[bytesPerPixel] the one above-left. With 65 slots, bytesPerPixel and colors
            // must not exceed 64.
            byte[] prior = new byte[65];
            int filter;
            // Below 10 the predictor itself selects the row filter, which for 1 or 2 lands in the
            // raw-copy default. From 10 up, each row begins with a tag byte, and tags 0 to 4 map
            // to cases 10 to 14. Any other tag also copies raw.
            if (predictor < 10) {
                filter = predictor;
            } else {
                int tag = stream.ReadByte();
                if (tag == -1) {
                    return false;
                }
                filter = tag + 10;
            }
            int index;
            for (index = 0; index < bytesPerPixel + 1; index++) {
                prior[index] = 0;
            }
            // Before being overwritten, row[index] still holds the previous row's decoded byte,
            // which the filters use as the value above.
            for (index = bytesPerPixel; index < rowLength; index++) {
                for (int shift = bytesPerPixel; shift > 0; shift--) {
                    prior[shift] = prior[shift - 1];
                }
                prior[0] = row[index];
                int value = stream.ReadByte();
                // End of input after at least one data byte keeps a partial row, whose tail still
                // holds the previous row's bytes. End of input before any data byte reports no
                // row.
                if (value == -1) {
                    if (index > bytesPerPixel) {
                        break;
                    }
                    return false;
                }
                switch (filter) {
                case 11:
                    // Sub: adds the byte one pixel to the left, and the byte cast wraps the sum
                    // modulo 256.
                    row[index] = (byte)(row[index - bytesPerPixel] + value);
                    break;
                case 12:
                    row[index] = (byte)(row[index] + value);
                    break;
                case 13:
                    // Average: (left + up) >> 1 is computed in int before adding, so left 200 and
                    // up 100 give 150 with no overflow.
                    row[index] = (byte)((row[index - bytesPerPixel] + row[index] >> 1) + value);
                    break;
                // Paeth: picks whichever neighbour is closest to left + up - upperLeft, breaking
                // ties in the order left, up, upper-left. Example: left 10, up 20, upper-left 15
                // give estimate 15 and distances 5, 5, 0, so upper-left wins.
                case 14: {
                    int left = row[index - bytesPerPixel];
                    int up = row[index];
                    int upperLeft = prior[bytesPerPixel];
                    int estimate = left + up - upperLeft;
                    int distanceLeft, distanceUp, distanceUpperLeft;
                    if ((distanceLeft = estimate - left) < 0) {
                        distanceLeft = -distanceLeft;
                    }
                    if ((distanceUp = estimate - up) < 0) {
                        distanceUp = -distanceUp;
                    }
                    if ((distanceUpperLeft = estimate - upperLeft) < 0) {
                        distanceUpperLeft = -distanceUpperLeft;
                    }
                    if (distanceLeft <= distanceUp && distanceLeft <= distanceUpperLeft) {
                        row[index] = (byte)(left + value);
                    } else if (distanceUp <= distanceUpperLeft) {
                        row[index] = (byte)(up + value);
                    } else {
                        row[index] = (byte)(upperLeft + value);
                    }
                    break;
                }
                case 10:
                default:
                    row[index] = (byte)value;
                    break;
                }
            }
            // Horizontal differencing is undone after the byte filter above, adding each component
            // to the same component one pixel earlier.
            if (predictor == 2) {
                if (bitsPerComponent == 1) {
                    // For 1-bit samples, adding mod 2 is XOR with the bit colors positions back;
                    // input is seeded from the zero padding byte, so the first pixel is XORed with
                    // zeros.
                    ulong input = row[bytesPerPixel - 1];
                    for (index = bytesPerPixel; index < rowLength; index++) {
                        for (int b = 7; b >= 0; b--) {
                            input = input << 1 | ((ulong)(row[index] >> b & 1) ^ (input >> (colors - 1) & 1));
                        }
                        row[index] = (byte)input;
                    }
                } else if (bitsPerComponent == 8) {
                    for (index = bytesPerPixel; index < rowLength; index++) {
                        // For 8-bit samples colors equals bytesPerPixel, so this reads the
                        // previous pixel's same component, and byte addition wraps.
                        row[index] += row[index - colors];
                    }
                } else {
                    // Other depths unpack each component, keep a running sum per component in
                    // prior masked to the sample width, and repack. Example at 4 bits with one
                    // color: byte 0x12 yields 1 then 1+2 = 3, written back as 0x13.
                    for (index = 0; index < colors + 1; index++) {
                        prior[index] = 0;
                    }
                    ulong mask = (ulong)((1 << bitsPerComponent) - 1);
                    ulong output = 0UL;
                    ulong input = 0UL;
                    int inputBits = 0;
                    int outputBits = 0;
                    int inIndex = bytesPerPixel;
                    int outIndex = bytesPerPixel;
                    for (index = 0; index < columns; index++) {
                        for (int component = 0; component < colors; component++) {
                            if (inputBits < bitsPerComponent) {
                                input = input << 8 | (ulong)(row[inIndex++] & 255);
                                inputBits += 8;
                            }
                            prior[component] = (byte)(prior[component] + (input >> inputBits - bitsPerComponent) & mask);
                            inputBits -= bitsPerComponent;
                            output = output << bitsPerComponent | prior[component];
                            outputBits += bitsPerComponent;
                            if (outputBits >= 8) {
                                row[outIndex++] = (byte)(output >> outputBits - 8);
                                outputBits -= 8;
                            }
                        }
                    }
                    if (outputBits > 0) {
                        // Leftover output bits go in the high part of a last byte, and its low
                        // unused bits are taken from the unconsumed input.
                        row[outIndex++] = (byte)((long)(output << 8 - outputBits) + ((long)input & (1 << 8 - outputBits) - 1));
                    }
                }
            }
            // Position resumes after the padding, so readers see only row data.
            position = bytesPerPixel;
            return true;
        } finally {
            ((IScopeControl)stream).End();
        }
    }
}
internal sealed class HslColor2 {
    private double hue;
    private double saturation;
    private double lightness;
    /// <summary>
    /// Channels are scaled to 0..1, and lightness is the midpoint of max and min. Pure red
    /// (255,0,0) gives lightness 0.5, saturation 1/1 = 1 and hue 0, while pure green gives sector
    /// 2, so hue 2/6 ≈ 0.333.
    /// </summary>
    public HslColor2(ColorValue9 color) {
        double red = color.GetRed() / 255d;
        double green = color.GetGreen() / 255d;
        double blue = color.GetBlue() / 255d;
        double max = System.Math.Max(System.Math.Max(red, green), blue);
        double min = System.Math.Min(System.Math.Min(red, green), blue);
        double middle = (max + min) / 2d;
        lightness = middle;
        hue = middle;
        saturation = middle;
        // Greys have no defined hue, so hue and saturation are both set to 0.
        if (max == min) {
            hue = 0d;
            saturation = 0d;
        } else {
            double delta = max - min;
            saturation = lightness > 0.5 ? delta / (2d - max - min) : delta / (max + min);
            if (red == max) {
                // Adding 6 when green is below blue keeps the red sector non-negative. For
                // (255,0,255), (0 - 1)/1 + 6 = 5 gives hue 5/6.
                hue = (green - blue) / delta + (green < blue ? 6 : 0);
            } else if (green == max) {
                hue = (blue - red) / delta + 2d;
            } else if (blue == max) {
                hue = (red - green) / delta + 4d;
            }
        }
        // Dividing by 6 maps the six sectors onto hue 0 to just under 1.
        hue /= 6d;
    }
    /// <summary>
    /// Channels are truncated by the int cast, not rounded, so 0.5 * 255 = 127.5 becomes 127 and a
    /// round trip can lose one unit.
    /// </summary>
    public ColorValue9 ToRgb() {
        double red, green, blue;
        if (lightness == 0d) {
            red = 0d;
            green = 0d;
            blue = 0d;
        } else if (saturation == 0d) {
            red = lightness;
            green = lightness;
            blue = lightness;
        } else {
            double upper = lightness < 0.5 ? lightness * (1d + saturation) : lightness + saturation - lightness * saturation;
            double lower = 2d * lightness - upper;
            // Red and blue sample the hue a third of a turn ahead and behind, and HueToChannel
            // wraps the shifted value back into 0 to 1.
            red = HueToChannel(lower, upper, hue + 0.3333333333333333);
            green = HueToChannel(lower, upper, hue);
            blue = HueToChannel(lower, upper, hue - 0.3333333333333333);
        }
        return ColorValue9.FromRgb((int)(255d * red), (int)(255d * green), (int)(255d * blue));
    }
    /// <summary>
    /// Wraps the hue once into 0 to 1, then follows a piecewise ramp: rising below 1/6, flat at
    /// upper up to 1/2, falling until 2/3, and lower after that.
    /// </summary>
    private static double HueToChannel(double lower, double upper, double shiftedHue) {
        if (shiftedHue < 0d) {
            shiftedHue++;
        }
        if (shiftedHue > 1d) {
            shiftedHue--;
        }
        if (shiftedHue < 0.16666666666666666) {
            return lower + (upper - lower) * 6d * shiftedHue;
        }
        if (shiftedHue < 0.5) {
            return upper;
        }
        if (shiftedHue < 0.6666666666666666) {
            return lower + (upper - lower) * (0.6666666666666666 - shiftedHue) * 6d;
        }
        return lower;
    }
    public double GetHue() {
        return hue;
    }
    /// <summary>
    /// Setters clamp to the closed range 0 to 1, so a hue of exactly 1 is kept, and it converts the
    /// same as 0.
    /// </summary>
    public void SetHue(double value) {
        hue = System.Math.Min(System.Math.Max(value, 0d), 1d);
    }
    public double GetSaturation() {
        return saturation;
    }
    public void SetSaturation(double value) {
        saturation = System.Math.Min(System.Math.Max(value, 0d), 1d);
    }
    public double GetLightness() {
        return lightness;
    }
    public void SetLightness(double value) {
        lightness = System.Math.Min(System.Math.Max(value, 0d), 1d);
    }
}
internal sealed partial class ResourceCache6 : IScopeProvider, IExpressionEvaluator3, System.IDisposable {
    private DocumentSession2 session;
    /// <summary>
    /// Values may be null, because a failed fetch in Open stores null under its URL.
    /// </summary>
    private System.Collections.Generic.Dictionary<Url, LazyResolver2> cache;
    private bool cachingEnabled;
    public ResourceCache6(DocumentSession2 session) {
        this.session = session;
        cache = new System.Collections.Generic.Dictionary<Url, LazyResolver2>();
    }
    /// <summary>
    /// Prefers the request's own token when it can be cancelled, and otherwise falls back to the
    /// session token.
    /// </summary>
    private System.Threading.CancellationToken GetCancellationToken(HttpRequestOptions request) {
        if (request.GetCancellation().CanBeCanceled) {
            return request.GetCancellation();
        }
        return session.GetCancelToken();
    }
    /// <summary>
    /// Cancellation is checked before the cache lookup, so a cancelled session throws even for
    /// cached URLs. A non-success response leaves resolver null, and that null is cached, so later
    /// calls return null without refetching.
    /// </summary>
    public LazyResolver2 Open(Url url) {
        System.Threading.CancellationToken token = session.GetCancelToken();
        token.ThrowIfCancellationRequested();
        LazyResolver2 resolver;
        if (cache.TryGetValue(url, out resolver)) {
            return resolver;
        }
        using (HttpRequestOptions request = new HttpRequestOptions(url)) {
            request.SetCancellation(token);
            using (ResponseWrapper response = Create(request)) {
                token.ThrowIfCancellationRequested();
                if (response.IsSuccessStatusCode()) {
                    // The body is read fully inside the using block, before the response is
                    // disposed.
                    resolver = new LazyResolver2(response.GetData().GetHeaders().GetMediaType(), response.GetContent().ReadAllBytes(token));
                }
                cache.Add(url, resolver);
                return resolver;
            }
        }
    }
    /// <summary>
    /// Caches only successful responses whose media type is one of the eight listed tokens, and
    /// only when caching is enabled. The first entry for a URL wins, and the response is returned
    /// either way.
    /// </summary>
    private ResponseWrapper CacheResponse(Quadruple<ResponseWrapper, Url, MediaType, byte[]> entry) {
        if (cachingEnabled && entry.GetFirst().IsSuccessStatusCode()) {
            if (entry.GetThird() == Config2.Tokens.Token17 || entry.GetThird() == Config2.Tokens.Token18 || entry.GetThird() == Config2.Tokens.Token19 || entry.GetThird() == Config2.Tokens.Token20 || entry.GetThird() == Config2.Tokens.Token21 || entry.GetThird() == Config2.Tokens.Token22 || entry.GetThird() == Config2.Tokens.Token23 || entry.GetThird() == Config2.Tokens.Token24) {
                if (!cache.ContainsKey(entry.GetSecond())) {
                    cache.Add(entry.GetSecond(), new LazyResolver2(entry.GetThird(), entry.GetFourth()));
                }
            }
        }
        return entry.GetFirst();
    }
    /// <summary>
    /// After this, session and cache are null, so Open must not be called again.
    /// </summary>
    public void Dispose() {
        session = null;
        if (cache != null) {
            cache.Clear();
            cache = null;
        }
    }
}
