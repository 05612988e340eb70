/// <summary>
/// Keeps the stored points in three consecutive runs: the first leadingCount entries, then
/// skippedCount entries, then the rest. Only the first and last runs are re-resolved when the state
/// is synced.
/// </summary>
internal sealed class SlotGroupState : SnapshotArrayBase {
    private readonly int leadingCount;
    private readonly int skippedCount;
    public SlotGroupState(EvalContext3 context, FormulaFunction function, FormulaValue2[] values, int index, int count, int leadingCount, int skippedCount) : base(context, function, values, index, count) {
        this.leadingCount = leadingCount;
        this.skippedCount = skippedCount;
    }
    /// <summary>
    /// The clone gets its own array, sized by originalPoints and filled from the current points, so
    /// edits to one copy do not reach the other. A null context keeps the existing node.
    /// </summary>
    public override FormulaCopy CloneWith(EvalContext3 context) {
        FormulaValue2[] copy = new FormulaValue2[originalPoints.Length];
        System.Array.Copy(points, 0, copy, 0, copy.Length);
        return new SlotGroupState(context == null ? node : context, sourceState, copy, index, count, leadingCount, skippedCount);
    }
    /// <summary>
    /// After the base sync, each non-null original point in the leading run and in the trailing run
    /// is resolved again against the context. Entries in the skipped run, and entries whose
    /// original is null, keep their current values. For example, with length 6, leadingCount 2 and
    /// skippedCount 1, indices 0, 1, 3, 4 and 5 are resolved and index 2 is left alone.
    /// </summary>
    public override void SyncFrom(EvalContext3 context) {
        base.SyncFrom(context);
        for (int i = 0; i < leadingCount; i++) {
            if (originalPoints[i] != null) {
                points[i] = originalPoints[i].Resolve(context);
            }
        }
        if (originalPoints.Length > leadingCount + skippedCount) {
            for (int j = leadingCount + skippedCount; j < originalPoints.Length; j++) {
                if (originalPoints[j] != null) {
                    points[j] = originalPoints[j].Resolve(context);
                }
            }
        }
    }
    /// <summary>
    /// The position is counted from the end of the leading run, so position 0 writes
    /// elements[leadingCount]. The method returns false in every case.
    /// </summary>
    public override bool SetElementAt(int position, FormulaValue2 value) {
        elements[leadingCount + position] = value;
        return false;
    }
}
/// <summary>
/// Holds a per-instance palette of 24-bit RGB ints with red in bits 16 to 23 and no alpha. Entries
/// 0 to 7 are handled apart from entries 8 to 63 by the lookup and cache methods.
/// </summary>
internal sealed class ColorPalette2 {
    /// <summary>
    /// This is a copy of DefaultColors made by the constructor, so editing one palette leaves the
    /// shared static table unchanged.
    /// </summary>
    internal int[] colors;
    /// <summary>
    /// Lazy Color cache for palette entries 8 to 63; slot i stands for palette index i + 8.
    /// </summary>
    private System.Drawing.Color[] extendedColors;
    internal ColorPalette2() {
        colors = new int[DefaultColors.Length];
        System.Array.Copy(DefaultColors, 0, colors, 0, colors.Length);
    }
    internal static int[] DefaultColors = new int[]{0, 16777215, 16711680, 65280, 255, 16776960, 16711935, 65535, 0, 16777215, 16711680, 65280, 255, 16776960, 16711935, 65535, 8388608, 32768, 128, 8421376, 8388736, 32896, 12632256, 8421504, 10066431, 10040166, 16777164, 13434879, 6684774, 16744576, 26316, 13421823, 128, 16711935, 16776960, 65535, 8388736, 8388608, 32896, 255, 52479, 13434879, 13434828, 16777113, 10079487, 16751052, 13408767, 16764057, 3368703, 3394764, 10079232, 16763904, 16750848, 16737792, 6710937, 9868950, 13158, 3381606, 13056, 3355392, 10040064, 10040166, 3355545, 3355443};
    /// <summary>
    /// Swaps the low and high bytes and keeps the middle byte. For example, 0x123456 becomes
    /// 0x563412.
    /// </summary>
    internal static int SwapRedBlue(int color) {
        int low = color & 255;
        int middle = color & 65280;
        int high = (color & 16711680) >> 16;
        return low << 16 | middle | high;
    }
    /// <summary>
    /// Finds an exact RGB match, ignoring alpha. Indices 63 down to 8 are searched before 0 to 7,
    /// so a color stored at both index 1 and index 9 returns 9. The method returns -1 when nothing
    /// matches.
    /// </summary>
    internal int FindPaletteIndex(System.Drawing.Color color) {
        int rgb = color.ToArgb() & 16777215;
        int entry = 0;
        for (int i = 63; i >= 8; i--) {
            entry = colors[i];
            if (rgb == entry) {
                return i;
            }
        }
        for (int j = 0; j < 8; j++) {
            entry = colors[j];
            if (rgb == entry) {
                return j;
            }
        }
        return -1;
    }
    /// <summary>
    /// Indices at or past the end are ignored without error. Only the RGB part is stored in colors,
    /// but the cache, if it has been built, receives the full Color including its alpha.
    /// </summary>
    internal void SetPaletteEntry(int index, System.Drawing.Color color) {
        if (index >= colors.Length) {
            return;
        }
        int rgb = color.ToArgb() & 16777215;
        colors[index] = rgb;
        // The cache only covers indices above 7, and it is left alone while it is still unbuilt,
        // since GetExtendedColors will read colors when it builds it.
        if (extendedColors != null && index > 7) {
            extendedColors[index - 8] = color;
        }
    }
    /// <summary>
    /// The listed indices map to Color.Empty and 80 maps to a fixed color. Every other index is
    /// read from colors with alpha forced to 255 by ORing in the top byte.
    /// </summary>
    internal System.Drawing.Color GetPaletteColor(int index) {
        switch (index) {
        case 64:
        case 65:
        case 67:
        case 77:
        case 78:
        case 79:
        case 81:
        case 32767:
            return System.Drawing.Color.Empty;
        case 80:
            return System.Drawing.Color.FromArgb(255, 255, 225);
        default:
            if (index > colors.Length) {
                return System.Drawing.Color.Empty;
            }
            return System.Drawing.Color.FromArgb(colors[index] | -16777216);
        }
    }
    /// <summary>
    /// Scans all entries for an exact RGB match, ignoring alpha.
    /// </summary>
    internal bool ContainsColor(System.Drawing.Color color) {
        int rgb = color.ToArgb() & 16777215;
        for (int i = 0; i < colors.Length; i++) {
            if (colors[i] == rgb) {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Picks the entry with the smallest squared RGB distance, ignoring alpha. The largest possible
    /// distance is 3 × 255² = 195075, so the sum cannot overflow. Entries 8 to 63 are scanned
    /// first, and the strict comparison keeps the first minimum, so ties go to the lowest index in
    /// 8 to 63 before any of 0 to 7. For example, (10, 0, 0) is 100 away from an entry of (0, 0,
    /// 0).
    /// </summary>
    internal int FindNearestIndex(System.Drawing.Color color) {
        int distance, i, j;
        int red = color.R;
        int green = color.G;
        int blue = color.B;
        int minDistance;
        int nearest = -1;
        minDistance = int.MaxValue;
        distance = 0;
        for (i = 8; i <= 63; i++) {
            int entry = colors[i];
            int entryBlue = entry & 255;
            int entryGreen = (entry & 65280) >> 8;
            int entryRed = (entry & 16711680) >> 16;
            distance = (red - entryRed) * (red - entryRed) + (blue - entryBlue) * (blue - entryBlue) + (green - entryGreen) * (green - entryGreen);
            if (minDistance > distance) {
                minDistance = distance;
                nearest = i;
            }
        }
        for (j = 0; j < 8; j++) {
            int entry = colors[j];
            int entryBlue = entry & 255;
            int entryGreen = (entry & 65280) >> 8;
            int entryRed = (entry & 16711680) >> 16;
            distance = (red - entryRed) * (red - entryRed) + (blue - entryBlue) * (blue - entryBlue) + (green - entryGreen) * (green - entryGreen);
            if (minDistance > distance) {
                minDistance = distance;
                nearest = j;
            }
        }
        return nearest;
    }
    internal System.Drawing.Color[] GetExtendedColors() {
        // The cache is built on demand from entries 8..63. Later edits reach it through
        // SetPaletteEntry, and CopyExtendedFrom clears it.
        if (extendedColors == null) {
            // The 56 slots cover palette indices 8 to 63, each made opaque.
            extendedColors = new System.Drawing.Color[56];
            for (int i = 0; i < 56; i++) {
                int entry = colors[i + 8];
                extendedColors[i] = System.Drawing.Color.FromArgb(entry | -16777216);
            }
        }
        return extendedColors;
    }
    /// <summary>
    /// Copies only entries 8 to 63 from the source and leaves 0 to 7 as they were. The cache is
    /// dropped so that the next GetExtendedColors call rebuilds it from the new values.
    /// </summary>
    internal void CopyExtendedFrom(ColorPalette2 source) {
        for (int i = 8; i < 64; i++) {
            colors[i] = source.colors[i];
        }
        extendedColors = null;
    }
}
/// <summary>
/// Writes the key info through a stream that the holder wraps around an in-memory buffer, then
/// packages the buffer bytes with the holder's value into an envelope.
/// </summary>
internal sealed class SignedContentBuilder {
    private readonly EncryptedKeyInfo keyInfo;
    /// <summary>
    /// If FromObject yields null, the chained constructor throws ArgumentNullException.
    /// </summary>
    public SignedContentBuilder(byte[] data) : this(EncryptedKeyInfo.FromObject(data)) {
    }
    public SignedContentBuilder(EncryptedKeyInfo keyInfo) {
        this.keyInfo = keyInfo ?? throw new System.ArgumentNullException(StringTable.GetString(-301828727));
    }
    /// <summary>
    /// The holder's value must be a FunctionWrapper, otherwise the cast throws and that exception
    /// is not caught here. The buffer is read only after the using block has disposed the wrapping
    /// stream, so anything that stream still holds is written into the buffer first.
    /// </summary>
    public ContentEnvelope BuildSignedData(IValueHolder holder) {
        try {
            FunctionWrapper wrapper = (FunctionWrapper)holder.Value();
            System.IO.MemoryStream buffer = new System.IO.MemoryStream();
            using (System.IO.Stream stream = holder.Wrap(buffer).GetStream()) {
                keyInfo.WriteToStream(stream);
            }
            {
                BigIntegerValue value = BigIntegerValue.FromBytes(buffer.ToArray());
                return new ContentEnvelope(new CertificateContainer(wrapper, (BodyBlock)value));
            }
        } catch (System.IO.IOException) {
            throw new System.InvalidOperationException(StringTable.GetString(-301828730));
        }
    }
}
/// <summary>
/// Plain pair of a byte size and a code word array. Neither is checked, and the array is kept by
/// reference.
/// </summary>
internal sealed class CodeWordBlock {
    public byte Size;
    public uint[] CodeWords;
    public CodeWordBlock(byte size, uint[] codeWords) {
        Size = size;
        CodeWords = codeWords;
    }
}
/// <summary>
/// Base collection whose InnerList holds CollectionItem objects, tied to one chart element and one
/// data point given at construction.
/// </summary>
internal abstract class ItemCollection6 : System.Collections.CollectionBase {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [FieldFlag]
    protected DataPoint dataPoint;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [FieldFlag]
    protected ChartElement chartElement;
    internal ItemCollection6(ChartElement chartElement, DataPoint dataPoint) {
        this.chartElement = chartElement;
        this.dataPoint = dataPoint;
    }
    public DataPoint GetDescriptor() {
        return dataPoint;
    }
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public CollectionItem this[int index] {
        get {
            return (CollectionItem)InnerList[index];
        }
    }
    internal void ResetAll() {
        foreach (object item in InnerList) {
            ((CollectionItem)item).Reset();
        }
    }
    /// <summary>
    /// Returns 0 for every value unless a subclass overrides it.
    /// </summary>
    public virtual int GetPriority(ItemValue value) {
        return 0;
    }
}
/// <summary>
/// Wraps a FieldElement and exposes its value as a BouncyCastle BigInteger, with encoding and
/// loading passed on to the element.
/// </summary>
internal sealed class KeyParameterWrapper : Asn1Encodable, IDerEncodable {
    private readonly FieldElement element;
    public KeyParameterWrapper(BlockSource source) {
        element = new FieldElement(source);
    }
    public KeyParameterWrapper(Org.BouncyCastle.Math.BigInteger value) {
        element = new FieldElement(value);
    }
    public Org.BouncyCastle.Math.BigInteger GetValue() {
        return element.ToBigInteger();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public string AlgorithmName() {
        return StringTable.GetString(-301777524);
    }
    /// <summary>
    /// Encodes the inner element itself, not a structure wrapped around it.
    /// </summary>
    public override byte[] GetEncoded() {
        return EncodingWriter.Encode((Asn1Encodable)element);
    }
    public override void LoadEncoded(EncodingWriter writer) {
        element.LoadEncoded(writer);
    }
}
/// <summary>
/// Derives bytes with Rfc2898DeriveBytes and switches to PbkdfFallback when that class throws. The
/// flag is static, so after one failure in any instance, every instance built later goes straight
/// to the fallback.
/// </summary>
internal sealed class FallbackDeriveBytes : System.Security.Cryptography.DeriveBytes {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static volatile bool platformUnavailable;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private System.Security.Cryptography.DeriveBytes inner;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly byte[] password;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly byte[] salt;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly int iterations;
    public FallbackDeriveBytes(byte[] password, byte[] salt, int iterations) {
        this.password = password;
        this.salt = salt;
        this.iterations = iterations;
        // Any exception from the platform constructor is swallowed and only sets the flag.
        if (!platformUnavailable) {
            try {
                inner = new System.Security.Cryptography.Rfc2898DeriveBytes(password, salt, iterations);
            } catch {
                platformUnavailable = true;
            }
        }
        if (inner == null) {
            inner = new PbkdfFallback(password, salt, iterations);
        }
    }
    /// <summary>
    /// If the flag was set by another instance after this one was built, the platform object here
    /// is skipped and replaced by the fallback on this call.
    /// </summary>
    public override byte[] GetBytes(int cb) {
        byte[] result = null;
        if (!platformUnavailable) {
            try {
                result = inner.GetBytes(cb);
            } catch {
                platformUnavailable = true;
            }
        }
        // A null result means the platform call failed or was skipped. The fallback, built once
        // from the same password, salt and iteration count, is then used.
        if (result == null) {
            if (!(inner is PbkdfFallback)) {
                inner = new PbkdfFallback(password, salt, iterations);
            }
            result = inner.GetBytes(cb);
        }
        return result;
    }
    /// <summary>
    /// Resetting is not supported, so callers must create a new instance to start over.
    /// </summary>
    public override void Reset() {
        throw new System.NotSupportedException();
    }
}
/// <summary>
/// Plain data holder whose name starts as null and enabled starts as false.
/// </summary>
internal sealed class ConfigEntry {
    internal string name;
    internal bool enabled;
    public ConfigEntry() {
    }
}
