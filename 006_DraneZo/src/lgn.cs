/// <summary>
/// Gathers unrelated helpers: a parser that turns a dotted numeric address of one to four parts
/// into a 32-bit value, JPEG and multi-frame TIFF encoders over System.Drawing, and a binary
/// min-heap over grid cells that keeps a cell-to-heap-index table in step with every move. The TIFF
/// helpers share one ImageEncodingState and need the order BeginTiffSave, then AppendTiffFrame per
/// extra page, then FlushTiff. The rest are small converters and holders: enum names and parsing,
/// font style, matrix and color conversion, a path segment formatter, an exact-type membership
/// check, spacing properties and a singleton.
/// </summary>
class IpAddressParser : RequestSenderBase2 {
    internal Maybe<IResourceProvider6> ParseAddress(string a) {
        string i = default;
        System.Collections.Generic.List<uint> b;
        System.Collections.Generic.List<string> c;
        int d, e;
        uint f;
        int g;
        bool h = false;
        // Splitting keeps empty parts, so "1..2" gives an empty middle part and a trailing dot
        // gives an empty last part; only the trailing one is tolerated, with h recording it.
        c = new System.Collections.Generic.List<string>(a.Split(new[] { '.' }));
        if (c[c.Count - 1] == string.Empty)
        {
            h = true;
            // A lone empty part (input "" or ".") is kept so the loop below rejects it.
            if (c.Count > 1)
            {
                c.RemoveAt(c.Count - 1);
            }
        }
        // More than four parts gives a present TypedKey rather than an empty Maybe, as do the
        // empty and unparsable parts below.
        if (c.Count > 4)
        {
            return new Maybe<IResourceProvider6>((IResourceProvider6)new TypedKey());
        }
        b = new System.Collections.Generic.List<uint>();
        Maybe<uint> k;
        foreach (string p in c)
        {
            i = p;
            if (i == string.Empty)
            {
                return new Maybe<IResourceProvider6>(new TypedKey());
            }
            // The flag set by the trailing-dot check is kept; each part's parse can only add to it,
            // so the report below covers every part.
            bool q;
            k = new NumberParser().ParseUnsigned(i, out q);
            h |= q;
            // An absent value here leads to the TypedKey result; only a present one is kept.
            if (!k.IsPresent())
            {
                return new Maybe<IResourceProvider6>(new TypedKey());
            }
            b.Add(k.GetValue());
        }
        // The notice for h goes out before any range check, so an input can trigger it and still
        // be rejected later.
        if (h)
        {
            Send(StringDecoder2.GetString(1580255162));
        }
        // This loop only reports; the break keeps it to one notice however many parts exceed 255,
        // and rejection comes from the checks that follow.
        for (d = 0; d < b.Count; d++)
        {
            if (b[d] > 255u)
            {
                Send(StringDecoder2.GetString(1580255162));
                break;
            }
        }
        // Every part but the last must fit in a byte; an oversized one gives an empty Maybe.
        for (e = 0; e < b.Count - 1; e++)
        {
            if (b[e] > 255u)
            {
                return new Maybe<IResourceProvider6>();
            }
        }
        // The last part fills the bytes the earlier parts leave: with n parts it must be below
        // 256^(5-n), so two parts allow up to 16777215 and a single part allows any uint.
        if (b[b.Count - 1] >= System.Math.Pow(256, (5 - b.Count)))
        {
            Send(StringDecoder2.GetString(1580255162));
            return new Maybe<IResourceProvider6>();
        }
        f = b[b.Count - 1];
        b.RemoveAt(b.Count - 1);
        g = 0;
        foreach (uint l in b)
        {
            f += (uint)(l * System.Math.Pow(256, (3 - g)));
            g++;
        }
        return new Maybe<IResourceProvider6>((IResourceProvider6)new ValueKey4(f));
    }
}
/// <summary>
/// The TIFF path is a three-step sequence sharing one ImageEncodingState, whose encoder parameters
/// are rewritten in place between steps.
/// </summary>
static class ImageEncoding2 {
    /// <summary>
    /// A CodecInfo missing from this map makes GetCompressionValue throw KeyNotFoundException from
    /// the dictionary indexer.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<CodecInfo, System.Drawing.Imaging.EncoderValue> compressionValues;
    static ImageEncoding2() {
        compressionValues = new System.Collections.Generic.Dictionary<CodecInfo, System.Drawing.Imaging.EncoderValue>();
        compressionValues.Add(CodecInfo.Lzw, System.Drawing.Imaging.EncoderValue.CompressionLZW);
        compressionValues.Add(CodecInfo.Ccitt3, System.Drawing.Imaging.EncoderValue.CompressionCCITT3);
        compressionValues.Add(CodecInfo.NoCompression, System.Drawing.Imaging.EncoderValue.CompressionNone);
        compressionValues.Add(CodecInfo.Ccitt4, System.Drawing.Imaging.EncoderValue.CompressionCCITT4);
        compressionValues.Add(CodecInfo.Rle, System.Drawing.Imaging.EncoderValue.CompressionRle);
    }
    /// <summary>
    /// The parameterless EncoderParameters holds exactly one slot, filled here with the quality c.
    /// </summary>
    public static void SaveJpeg(System.Drawing.Image a, System.IO.Stream b, int c) {
        System.Drawing.Imaging.ImageCodecInfo d = FindEncoder(System.Drawing.Imaging.ImageFormat.Jpeg);
        System.Drawing.Imaging.EncoderParameters e = new System.Drawing.Imaging.EncoderParameters();
        e.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)c);
        System.Drawing.Bitmap f = default;
        try {
            a.Save(b, d, e);
        } catch (System.Runtime.InteropServices.ExternalException) {
            b.Position = 0;
            f = new System.Drawing.Bitmap(a);
            try {
                f.Save(b, d, e);
            } finally {
                f.Dispose();
            }
        }
    }
    /// <summary>
    /// Writes the first frame and returns the state later passed to AppendTiffFrame and FlushTiff;
    /// with d true the parameters carry the MultiFrame save flag so more pages can be added.
    /// </summary>
    public static ImageEncodingState BeginTiffSave(System.Drawing.Image a, System.IO.Stream b, CodecInfo c, bool d) {
        // RLE and CCITT codecs take only 1-bit images, so other formats are binarized first; the
        // cast means a must then be a Bitmap, and the binarized image is the one kept in the state
        // for later frames.
        if (RequiresBinarization(c) && a.PixelFormat != System.Drawing.Imaging.PixelFormat.Format1bppIndexed) {
            a = new BitmapBinarizer().Binarize((System.Drawing.Bitmap)a);
        }
        System.Drawing.Imaging.EncoderParameters e = CreateEncoderParameters(c, d);
        System.Drawing.Imaging.ImageCodecInfo f = FindEncoder(System.Drawing.Imaging.ImageFormat.Tiff);
        a.Save(b, f, e);
        ImageEncodingState g = default(ImageEncodingState);
        g.SetImage(a);
        g.SetCodecInfo(c);
        g.SetEncoderParameters(e);
        return g;
    }
    /// <summary>
    /// Replaces Param[0] while keeping its encoder, which relies on Param[0] being the SaveFlag
    /// slot that CreateEncoderParameters fills when multi-frame output was requested.
    /// </summary>
    public static void AppendTiffFrame(System.Drawing.Image a, ImageEncodingState b) {
        System.Drawing.Bitmap h = null;
        // The binarized copy serves this frame only and is disposed in the finally after SaveAdd;
        // the caller's image is left untouched.
        if (RequiresBinarization(b.GetCodecInfo()) && a.PixelFormat != System.Drawing.Imaging.PixelFormat.Format1bppIndexed) {
            h = new BitmapBinarizer().Binarize((System.Drawing.Bitmap)a);
            a = h;
        }
        b.GetEncoderParameters().Param[0] = new System.Drawing.Imaging.EncoderParameter(b.GetEncoderParameters().Param[0].Encoder, (long)System.Drawing.Imaging.EncoderValue.FrameDimensionPage);
        try {
            b.GetImage().SaveAdd(a, b.GetEncoderParameters());
        } finally {
            if (h != null) {
                h.Dispose();
            }
        }
    }
    /// <summary>
    /// Ends the multi-frame file by sending the Flush flag through the same Param[0] slot, so it
    /// must come after every AppendTiffFrame.
    /// </summary>
    public static void FlushTiff(ImageEncodingState a) {
        a.GetEncoderParameters().Param[0] = new System.Drawing.Imaging.EncoderParameter(a.GetEncoderParameters().Param[0].Encoder, (long)System.Drawing.Imaging.EncoderValue.Flush);
        a.GetImage().SaveAdd(a.GetEncoderParameters());
    }
    /// <summary>
    /// For multi-frame output the compression parameter sits in slot 1 behind the MultiFrame flag
    /// in slot 0; otherwise it is the only slot.
    /// </summary>
    private static System.Drawing.Imaging.EncoderParameters CreateEncoderParameters(CodecInfo a, bool b) {
        System.Drawing.Imaging.EncoderParameter c = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (int)GetCompressionValue(a));
        if (b) {
            System.Drawing.Imaging.EncoderParameters d = new System.Drawing.Imaging.EncoderParameters(2);
            d.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)System.Drawing.Imaging.EncoderValue.MultiFrame);
            d.Param[1] = c;
            return d;
        }
        System.Drawing.Imaging.EncoderParameters e = new System.Drawing.Imaging.EncoderParameters();
        e.Param[0] = c;
        return e;
    }
    private static System.Drawing.Imaging.EncoderValue GetCompressionValue(CodecInfo a) {
        return compressionValues[a];
    }
    /// <summary>
    /// Linear search of installed GDI+ encoders by format GUID; an absent encoder throws
    /// ArgumentException naming the format.
    /// </summary>
    private static System.Drawing.Imaging.ImageCodecInfo FindEncoder(System.Drawing.Imaging.ImageFormat a) {
        System.Drawing.Imaging.ImageCodecInfo[] b = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
        for (int c = 0; c < b.Length; ++c) {
            if (b[c].FormatID == a.Guid) {
                return b[c];
            }
        }
        throw new System.ArgumentException(StringDecoder2.GetString(1580217552) + a + StringDecoder2.GetString(1580704052));
    }
    /// <summary>
    /// True for the codecs needing 1-bit input; LZW and no compression take the image as is.
    /// </summary>
    private static bool RequiresBinarization(CodecInfo a) {
        switch (a) {
        case CodecInfo.Rle:
        case CodecInfo.Ccitt3:
        case CodecInfo.Ccitt4:
            return true;
        default:
            return false;
        }
    }
}
class PathSegmentFormatter5 : TypedHandler<PathSegCurvetoQuadraticSmoothAbs> {
    /// <summary>
    /// Fills a decoded format string with a comma separator, the segment letter and the serialized
    /// X and Y.
    /// </summary>
    public override string Format(PathSegCurvetoQuadraticSmoothAbs a, TextState2 b) {
        return string.Format(StringDecoder2.GetString(1580335713), ',', a.PathSegTypeAsLetter, SerializerRegistry.Serialize(a.X), SerializerRegistry.Serialize(a.Y));
    }
}
class NodeList3 : System.Collections.Generic.List<Annotation3> {
    /// <summary>
    /// Compares exact runtime types, so an item of a subclass of a does not count; an empty list
    /// gives false.
    /// </summary>
    public bool ContainsType(System.Type a) {
        Annotation3 c = default;
        foreach (Annotation3 e in this) {
            c = e;
            if (c.GetType() == a) {
                return true;
            }
        }
        return false;
    }
}
/// <summary>
/// Heap index i lives in nodes[i - 1], hence the -1 offset in every method; positions maps cell row
/// * width + column to its heap index, and an entry whose row is negative counts as removed and no
/// longer has its position tracked.
/// </summary>
class PriorityGrid {
    private GridEntry[] nodes;
    private int[] positions;
    private int count;
    private int width;
    /// <summary>
    /// Both arrays hold width * width slots, one per cell, which also bounds the heap size.
    /// </summary>
    public PriorityGrid(int a) {
        SetCount(0);
        SetWidth(a);
        int b = a * a;
        SetNodes(new GridEntry[b]);
        SetPositions(new int[b]);
    }
    internal GridEntry[] GetNodes() {
        return nodes;
    }
    internal void SetNodes(GridEntry[] a) {
        nodes = a;
    }
    internal int[] GetPositions() {
        return positions;
    }
    internal void SetPositions(int[] a) {
        positions = a;
    }
    internal int GetCount() {
        return count;
    }
    internal void SetCount(int a) {
        count = a;
    }
    internal int GetWidth() {
        return width;
    }
    internal void SetWidth(int a) {
        width = a;
    }
    /// <summary>
    /// The root's cell gets position -1, the last entry moves to the root and sinks; the loop stops
    /// before index count, where the old root now sits, and the final decrement leaves it just
    /// outside the heap.
    /// </summary>
    public void PopMin() {
        int a = -1;
        int b = 1;
        if (GetNodes()[a + b].GetRow() >= 0) {
            GetPositions()[GetNodes()[a + b].GetRow() * GetWidth() + GetNodes()[a + b].GetColumn()] = -1;
        }
        Swap(ref GetNodes()[a + b], ref GetNodes()[a + GetCount()]);
        int c;
        for (; b << 1 < GetCount(); b = c) {
            // c starts as the smaller of b and its left child, then the right child is checked if
            // it lies inside the heap; c == b means heap order holds.
            c = GetNodes()[a + (b << 1)].GetCost() < GetNodes()[a + b].GetCost() ? b << 1 : b;
            if ((b << 1) + 1 < GetCount()) {
                if (GetNodes()[a + (b << 1) + 1].GetCost() < GetNodes()[a + c].GetCost()) {
                    c = (b << 1) + 1;
                }
            }
            if (c == b) {
                break;
            }
            Swap(ref GetNodes()[a + b], ref GetNodes()[a + c]);
            if (GetNodes()[a + b].GetRow() >= 0) {
                GetPositions()[GetNodes()[a + b].GetRow() * GetWidth() + GetNodes()[a + b].GetColumn()] = b;
            }
        }
        // The sinking entry's own position is written once it settles. Example: costs [1,5,3]
        // become [3,5,1] after the swap; left child 5 is not below 3 and index 3 is excluded, so 3
        // stays at index 1 and count becomes 2.
        if (b < GetCount() && GetNodes()[a + b].GetRow() >= 0) {
            GetPositions()[GetNodes()[a + b].GetRow() * GetWidth() + GetNodes()[a + b].GetColumn()] = b;
        }
        int d = GetCount() - 1;
        SetCount(d);
    }
    /// <summary>
    /// The caller must first write the new entry to nodes[count], just past the heap. Example:
    /// costs [2,7] plus 1 written there: count becomes 3, 1 &lt; 2 so they swap, the old root moves
    /// to index 3 and the new entry ends at 1.
    /// </summary>
    public void Push() {
        int a = -1;
        int b = GetCount() + 1;
        SetCount(b);
        int c = GetCount();
        for (; c > 1 && GetNodes()[a + c].GetCost() < GetNodes()[a + (c >> 1)].GetCost(); c >>= 1) {
            GridEntry d = GetNodes()[a + c];
            GetNodes()[a + c] = GetNodes()[a + (c >> 1)];
            GetNodes()[a + (c >> 1)] = d;
            if (GetNodes()[a + c].GetRow() >= 0) {
                int e = GetNodes()[a + c].GetRow() * GetWidth() + GetNodes()[a + c].GetColumn();
                GetPositions()[e] = c;
            }
        }
        // Written with no row check, so the newly pushed entry must carry a valid row and column.
        GetPositions()[GetNodes()[a + c].GetRow() * GetWidth() + GetNodes()[a + c].GetColumn()] = c;
    }
    /// <summary>
    /// Lazily invalidates entries by walking cells (d, a) for d &lt; a and (a, d) for d &gt; a, the
    /// upper-triangle cells of row and column a, then the same for b; matched entries stay in the
    /// heap with row -1 and get no further position updates when they move or pop.
    /// </summary>
    public void ClearCrossNeighbors(int a, int b) {
        int c = -1;
        int d = 0;
        int e;
        for (; d < a; ++d) {
            e = GetPositions()[d * GetWidth() + a];
            if (e >= 0) {
                GetNodes()[c + e].SetRow(-1);
            }
        }
        d = a + 1;
        for (; d < GetWidth(); ++d) {
            e = GetPositions()[a * GetWidth() + d];
            if (e >= 0) {
                GetNodes()[c + e].SetRow(-1);
            }
        }
        d = 0;
        for (; d < b; ++d) {
            e = GetPositions()[d * GetWidth() + b];
            if (e >= 0) {
                GetNodes()[c + e].SetRow(-1);
            }
        }
        d = b + 1;
        for (; d < GetWidth(); ++d) {
            e = GetPositions()[b * GetWidth() + d];
            if (e >= 0) {
                GetNodes()[c + e].SetRow(-1);
            }
        }
    }
    private void Swap(ref GridEntry a, ref GridEntry b) {
        GridEntry c = a;
        a = b;
        b = c;
    }
}
class TypeOfFunction : PathElement {
    public override int GetSize() {
        return 1;
    }
    /// <summary>
    /// Without timing values on its single argument it throws LabelledItem with a decoded message;
    /// otherwise it returns an absolute expression built from them.
    /// </summary>
    public override Value2 Evaluate(Value2[] a, ScopeContext b) {
        ITimingValues c = a[0].GetTimingValues();
        if (c == null) {
            throw new LabelledItem(StringDecoder2.GetString(1579523436));
        }
        return (Value2)ExpressionBuilder2.BuildAbsolute(c);
    }
}
class TiuSingleton : ValueWrapperFactory<CacheKey3> {
    /// <summary>
    /// Created eagerly by the static initializer, so each GetInstance call returns the same object.
    /// </summary>
    private static readonly TiuSingleton instance = new TiuSingleton();
    internal static TiuSingleton GetInstance() {
        return instance;
    }
}
class GraphicsConverter {
    /// <summary>
    /// Only Italic and Bold carry over; with neither set the result is 0, the regular style.
    /// </summary>
    public static System.Drawing.FontStyle ToFontStyle(ElementKind6 a) {
        System.Drawing.FontStyle b = 0;
        if ((a & ElementKind6.Italic) != 0) {
            b |= System.Drawing.FontStyle.Italic;
        }
        if ((a & ElementKind6.Bold) != 0) {
            b |= System.Drawing.FontStyle.Bold;
        }
        return b;
    }
    public static TransformMatrix4 ToBounds(IMatrix a) {
        // Copies the six affine components in the order M11, M12, M21, M22, OffsetX, OffsetY.
        return new TransformMatrix4(a.GetM11(), a.GetM12(), a.GetM21(), a.GetM22(), a.GetOffsetX(), a.GetOffsetY());
    }
    /// <summary>
    /// b is scaled to 0–255 by truncation, so 0.5 gives 127; only ColorValue5 has its channels
    /// copied, and any other input yields ColorValue9(0, 0, 0).
    /// </summary>
    public static ColorValue9 ToColor(IByteCursor a, double b) {
        if (a is ColorValue5 c) {
            return new ColorValue9((int)(b * 255d), (int)c.GetRed(), (int)c.GetGreen(), (int)c.GetBlue());
        }
        return new ColorValue9(0, 0, 0);
    }
}
/// <summary>
/// value is set once by the constructor; next stays null until SetNext links a node.
/// </summary>
class LinkedNode2 {
    private NodeData value;
    private LinkedNode2 next;
    public LinkedNode2(NodeData a) {
        value = a;
    }
    public LinkedNode2 GetNext() {
        return next;
    }
    public void SetNext(LinkedNode2 a) {
        next = a;
    }
}
static class KindNames3 {
    /// <summary>
    /// Disabled maps to null, and a value outside the listed cases throws ArgumentException.
    /// </summary>
    public static string ToName(LevelFlag a) {
        switch (a) {
        case LevelFlag.Builtin:
            return StringDecoder2.GetString(1580725851);
        case LevelFlag.Tiff:
            return StringDecoder2.GetString(1580718322);
        case LevelFlag.Hocr:
            return StringDecoder2.GetString(1580719903);
        case LevelFlag.Jbig2:
            return StringDecoder2.GetString(1580692577);
        case LevelFlag.Bmp:
            return StringDecoder2.GetString(1580692508);
        case LevelFlag.Disabled:
            return null;
        }
        throw new System.ArgumentException(StringDecoder2.GetString(1580446610));
    }
    /// <summary>
    /// Checks the names ToName returns plus a separate string for Disabled, which ToName leaves
    /// nameless; on no match b is Builtin and false is returned, so callers must test the result.
    /// </summary>
    public static bool TryParseExact(string a, out LevelFlag b) {
        if (a == StringDecoder2.GetString(1580725851)) {
            b = LevelFlag.Builtin;
            return true;
        }
        if (a == StringDecoder2.GetString(1580718322)) {
            b = LevelFlag.Tiff;
            return true;
        }
        if (a == StringDecoder2.GetString(1580719903)) {
            b = LevelFlag.Hocr;
            return true;
        }
        if (a == StringDecoder2.GetString(1580692577)) {
            b = LevelFlag.Jbig2;
            return true;
        }
        if (a == StringDecoder2.GetString(1580692508)) {
            b = LevelFlag.Bmp;
            return true;
        }
        if (a == StringDecoder2.GetString(1580666726)) {
            b = LevelFlag.Disabled;
            return true;
        }
        b = LevelFlag.Builtin;
        return false;
    }
    /// <summary>
    /// Lowers a with the current culture before the same comparisons; a null a throws
    /// NullReferenceException from ToLower.
    /// </summary>
    public static bool TryParseIgnoreCase(string a, out LevelFlag b) {
        string c = a.ToLower();
        if (c == StringDecoder2.GetString(1580725851)) {
            b = LevelFlag.Builtin;
            return true;
        }
        if (c == StringDecoder2.GetString(1580718322)) {
            b = LevelFlag.Tiff;
            return true;
        }
        if (c == StringDecoder2.GetString(1580719903)) {
            b = LevelFlag.Hocr;
            return true;
        }
        if (c == StringDecoder2.GetString(1580692577)) {
            b = LevelFlag.Jbig2;
            return true;
        }
        if (c == StringDecoder2.GetString(1580692508)) {
            b = LevelFlag.Bmp;
            return true;
        }
        if (c == StringDecoder2.GetString(1580666726)) {
            b = LevelFlag.Disabled;
            return true;
        }
        b = LevelFlag.Builtin;
        return false;
    }
}
/// <summary>
/// The four side counters start at zero and name at a decoded string.
/// </summary>
class Spacing : IGlyphTables {
    private string name = StringDecoder2.GetString(1580455824);
    private CounterValue top = new CounterValue(0);
    private CounterValue right = new CounterValue(0);
    private CounterValue bottom = new CounterValue(0);
    private CounterValue left = new CounterValue(0);
    public Spacing() {
    }
    internal CounterValue GetTop() {
        return top;
    }
    internal void SetTop(CounterValue a) {
        top = a;
    }
    internal CounterValue GetRight() {
        return right;
    }
    internal void SetRight(CounterValue a) {
        right = a;
    }
    internal CounterValue GetBottom() {
        return bottom;
    }
    internal void SetBottom(CounterValue a) {
        bottom = a;
    }
    internal CounterValue GetLeft() {
        return left;
    }
    internal void SetLeft(CounterValue a) {
        left = a;
    }
    internal string GetName() {
        return name;
    }
    /// <summary>
    /// The name entry always comes first; each side follows in the order top, right, bottom, left
    /// only when its value is non-zero, so right 5 with the rest 0 gives two entries.
    /// </summary>
    public PropertyEntry2[] GetTablesA() {
        System.Collections.Generic.List<PropertyEntry2> a = new System.Collections.Generic.List<PropertyEntry2>();
        a.Add(new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580448264), name, StringDecoder2.GetString(1580272275)));
        if (top.GetValue() != 0) {
            a.Add(new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580665441), top.GetText(), StringDecoder2.GetString(1580272275)));
        }
        if (right.GetValue() != 0) {
            a.Add(new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580717644), right.GetText(), StringDecoder2.GetString(1580272275)));
        }
        if (bottom.GetValue() != 0) {
            a.Add(new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580711592), bottom.GetText(), StringDecoder2.GetString(1580272275)));
        }
        if (left.GetValue() != 0) {
            a.Add(new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580719090), left.GetText(), StringDecoder2.GetString(1580272275)));
        }
        return a.ToArray();
    }
    /// <summary>
    /// Always returns an empty array.
    /// </summary>
    public ConfigNode2[] GetTablesB() {
        return new ConfigNode2[0];
    }
}
