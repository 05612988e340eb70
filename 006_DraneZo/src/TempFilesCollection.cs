/*
 * Groups several independent helpers: a bit packer that writes into a byte array, a substring
 * test, a style snapshot with two copy modes, pen settings that become a pen description, a GDI+
 * texture brush wrapper, a font catalog that indexes its own nested record types, and an options
 * holder. The types share no state with one another. Within the font catalog, records enter
 * through AddEntry, and family name lookups go through whichever entry was last set as current.
 * The bit packer only stores a byte when a step passes its lowest bit, or when SetIndex or Flush
 * is called.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed partial class ObjectCatalog : GroupNode3, IRenderable3, IRenderable, INamed3, ICloneableState, IDescribable
{
    public sealed partial class CatalogItem : EnumBase
    {
        /// <summary>
        /// Static field initializers run in the order they are written, so the seven instances are
        /// created in this order on first use of the class, each from the string looked up by its
        /// numeric key.
        /// </summary>
        public static CatalogItem Primary = new CatalogItem(StringDecoder2.GetString(1581247410));
        public static CatalogItem Secondary = new CatalogItem(StringDecoder2.GetString(1581236650));
        public static CatalogItem Tertiary = new CatalogItem(StringDecoder2.GetString(1581236666));
        public static CatalogItem Quaternary = new CatalogItem(StringDecoder2.GetString(1581236296));
        public static CatalogItem Quinary = new CatalogItem(StringDecoder2.GetString(1581236313));
        public static CatalogItem Senary = new CatalogItem(StringDecoder2.GetString(1581237398));
        public static CatalogItem Septenary = new CatalogItem(StringDecoder2.GetString(1581236328));
    }
}

internal sealed class TextMatcher2
{
    /// <summary>
    /// Without ignoreCase the test is ordinal. With it, both strings are upper-cased with the
    /// current culture first, so a match can depend on the thread's culture. A null s1 or s2 throws
    /// instead of returning false.
    /// </summary>
    internal static bool ContainsText(String s1, String s2, bool ignoreCase)
    {
        return (!ignoreCase) ? s1.Contains(s2) : s1.ToUpper().Contains(s2.ToUpper());
    }

    /// <summary>
    /// A string with at least one character gives true, and whitespace counts as text; null and the
    /// empty string both give false.
    /// </summary>
    internal static bool HasText(String s)
    {
        return !String.IsNullOrEmpty(s);
    }
}

/// <summary>
/// Packs bits into the caller's array, most significant bit first. Accumulate sets the bit under
/// mask, and Step moves mask down through 128, 64, ..., 1. For example, Accumulate, Step, Step,
/// Accumulate leaves accumulator at 128 + 32 = 160 with mask at 32.
/// </summary>
internal sealed class BitCoder
{
    /// <summary>
    /// The bit of the current byte that the next Accumulate sets; it is a power of two from 128
    /// down to 1 and returns to 128 for each new byte.
    /// </summary>
    private int mask;
    private int index;
    /// <summary>
    /// The value of the byte being built. It reaches buffer only through WriteCurrent, so bits stay
    /// here until a Step past bit 0, a Flush or a SetIndex.
    /// </summary>
    private int accumulator;

    /// <summary>
    /// The caller's own array is written in place.
    /// </summary>
    private byte[] buffer;

    public BitCoder(byte[] bitMap)
    {
        this.buffer = bitMap;
        // Begins at byte 0 with an empty accumulator; index keeps its default of zero.
        this.Reset();
    }

    /// <summary>
    /// The mask is added rather than OR-ed, so two calls at the same position carry into the next
    /// higher bit: 64 + 64 gives 128.
    /// </summary>
    public void Accumulate()
    {
        this.accumulator += (byte)this.mask;
    }

    /// <summary>
    /// After bit 0 the finished byte is stored, then SetIndex moves on. Because SetIndex flushes
    /// first, the same byte is written a second time with the same value before the state is
    /// cleared. Nothing here checks the range, so finishing a byte at an index at or past
    /// buffer.Length throws IndexOutOfRangeException.
    /// </summary>
    public void Step()
    {
        if (this.IsLastBit())
        {
            this.WriteCurrent();
            int current = this.GetIndex();
            this.SetIndex(current + 1);
        }
        else
        {
            this.mask >>= 1;
        }
    }

    /// <summary>
    /// Writes a partly filled byte only when mask has left 128 and index is still inside the
    /// buffer. A byte whose only bit was accumulated at 128 without a following Step is therefore
    /// not written. The state is not cleared, so later bits continue the same byte.
    /// </summary>
    public void Flush()
    {
        if ((this.mask != 128) && (this.index < this.buffer.Length))
        {
            this.WriteCurrent();
        }
    }

    /// <summary>
    /// Clears only the per-byte state; index is changed only by SetIndex.
    /// </summary>
    private void Reset()
    {
        this.mask = 128;
        this.accumulator = 0;
    }

    private void WriteCurrent()
    {
        this.buffer[this.GetIndex()] = (byte)this.accumulator;
    }

    public int GetIndex()
    {
        return this.index;
    }

    /// <summary>
    /// Any pending partial byte is stored at the old index before the state is cleared, so a jump
    /// does not lose bits already accumulated. The offset itself is not checked here.
    /// </summary>
    public void SetIndex(int offset)
    {
        this.Flush();
        this.Reset();
        this.index = offset;
    }

    private bool IsLastBit()
    {
        return this.mask == 1;
    }
}

internal sealed partial class StyleSnapshot
{
    private String label;
    private TextRun2 fill;
    private float opacity;
    private float scale;

    public StyleSnapshot(String label)
    {
        this.label = label;
    }

    public TextRun2 GetFill()
    {
        return this.fill;
    }

    public void SetFill(TextRun2 value)
    {
        this.fill = value;
    }

    public float GetOpacity()
    {
        return this.opacity;
    }

    public void SetOpacity(float value)
    {
        this.opacity = value;
    }

    public float GetScale()
    {
        return this.scale;
    }

    public void SetScale(float value)
    {
        this.scale = value;
    }

    public String GetLabel()
    {
        return this.label;
    }

    public void SetLabel(String chars)
    {
        this.label = chars;
    }

    /// <summary>
    /// The label is copied into a fresh string, while fill is assigned as is. A null label makes
    /// ToCharArray throw.
    /// </summary>
    public object CloneSnapshot()
    {
        StyleSnapshot copy = new StyleSnapshot();
        copy.label = new String(this.label.ToCharArray());
        copy.fill = this.fill;
        copy.opacity = this.opacity;
        copy.scale = this.scale;
        return copy;
    }

    /// <summary>
    /// Works like CloneSnapshot except that fill is replaced by the result of its own Clone, so a
    /// null fill also throws here.
    /// </summary>
    public object CloneDeep()
    {
        StyleSnapshot copy = new StyleSnapshot();
        copy.label = new String(this.label.ToCharArray());
        copy.fill = this.fill.Clone();
        copy.opacity = this.opacity;
        copy.scale = this.scale;
        return copy;
    }
}

/// <summary>
/// Entry data extended with three pen attributes. Each constructor passes its arguments to the base
/// and sets gradient to the default DataFormat value, while thickness and miter start at 0.
/// </summary>
internal sealed class PenSettings : DataEntry
{
    protected internal DataFormat gradient;
    protected internal float thickness;
    protected internal float miter;

    public PenSettings()
    {
        this.gradient = default(DataFormat);
    }

    public PenSettings(int width) : base(width)
    {
        this.gradient = default(DataFormat);
    }

    public PenSettings(int width, int height, int bpp) : base(width, height, bpp)
    {
        this.gradient = default(DataFormat);
    }

    public PenSettings(int width, int height, int bpp, byte[] b) : base(width, height, bpp, b)
    {
        this.gradient = default(DataFormat);
    }

    /// <summary>
    /// Builds a new ColorValue8 of kind Pen on each call. Its shade takes Width, Height,
    /// BitsPerPixel, position, Size and transparency from the base entry, then the current
    /// gradient, thickness and miter from this object.
    /// </summary>
    public override ColorValue8 BuildPen()
    {
        ColorValue8 result = new ColorValue8();
        result.SetKind(PixelFormat3.Pen);
        PointSet shade = new PointSet(Width, Height, BitsPerPixel);
        shade.SetX(Coordinate.X);
        shade.SetY(Coordinate.Y);
        shade.SetSize(Size);
        shade.SetTransparent(IsTransparent);
        result.SetShade(shade);
        shade.SetGradient(this.gradient);
        shade.SetThickness(this.thickness);
        shade.SetMiter(this.miter);
        return result;
    }

    public DataFormat GetGradient()
    {
        return this.gradient;
    }

    public void SetGradient(DataFormat value)
    {
        this.gradient = value;
    }

    public float GetThickness()
    {
        return this.thickness;
    }

    public void SetThickness(float value)
    {
        this.thickness = value;
    }

    public float GetMiter()
    {
        return this.miter;
    }

    public void SetMiter(float value)
    {
        this.miter = value;
    }
}

/// <summary>
/// Adapts a GDI+ TextureBrush to the library's brush type. Wrap mode and matrix order values are
/// converted on every call, and the wrapper frees the brush in Dispose.
/// </summary>
internal sealed class TextureBrushWrapper : BrushBase2
{
    private TextureBrush brush;

    /// <summary>
    /// Stores the given brush without copying it; Clone uses this constructor to wrap its freshly
    /// cloned brush.
    /// </summary>
    internal TextureBrushWrapper(TextureBrush brush)
    {
        this.brush = brush;
    }

    public TextureBrushWrapper(ImageWrapper2 image, WrapModeKind wrapMode)
    {
        this.brush = new TextureBrush((Image)image.GetBitmap(), WrapModeExtensions.ToWrapMode(wrapMode));
    }

    public TextureBrushWrapper(ImageWrapper2 image, WrapModeKind wrapMode, FloatRect rect)
    {
        // rect selects the part of the image that is used as the tile.
        this.brush = new TextureBrush((Image)image.GetBitmap(), WrapModeExtensions.ToWrapMode(wrapMode), rect.ToRectangleF());
    }

    internal override Brush GetBrush()
    {
        return this.brush;
    }

    /// <summary>
    /// The clone wraps a separate GDI+ copy of the brush, so disposing one wrapper leaves the other
    /// usable.
    /// </summary>
    public override object Clone()
    {
        return new TextureBrushWrapper((TextureBrush)this.brush.Clone());
    }

    public override void Dispose()
    {
        this.brush.Dispose();
    }

    /// <summary>
    /// GDI+ hands back a copy of the brush matrix, so edits to the returned wrapper reach the brush
    /// only when it is passed back through SetTransform.
    /// </summary>
    public MatrixWrapper2 GetTransform()
    {
        return new MatrixWrapper2(this.brush.Transform);
    }

    public void SetTransform(MatrixWrapper2 matrix)
    {
        this.brush.Transform = matrix.GetMatrix();
    }

    public WrapModeKind GetWrapMode()
    {
        return WrapModeExtensions.ToInternalWrapMode(this.brush.WrapMode);
    }

    public void SetWrapMode(WrapModeKind wrapMode)
    {
        this.brush.WrapMode = WrapModeExtensions.ToWrapMode(wrapMode);
    }

    /// <summary>
    /// Only a Bitmap image can be wrapped; any other image type, such as a metafile, throws.
    /// </summary>
    public ImageWrapper2 GetImage()
    {
        if (this.brush.Image is Bitmap)
        {
            return new ImageWrapper2((Bitmap)this.brush.Image);
        }
        throw new Exception(StringDecoder2.GetString(1580219300));
    }

    public void ResetTransform()
    {
        this.brush.ResetTransform();
    }

    /// <summary>
    /// GDI+ prepends by default, so the given matrix takes effect before the existing transform.
    /// Use MultiplyTransformWithOrder to append it instead.
    /// </summary>
    public void MultiplyTransform(MatrixWrapper2 matrix)
    {
        this.brush.MultiplyTransform(matrix.GetMatrix());
    }

    public void MultiplyTransformWithOrder(MatrixWrapper2 matrix, MatrixOrder2 order)
    {
        Matrix value = matrix.GetMatrix();
        this.brush.MultiplyTransform(value, MatrixOrderConverter.ToMatrixOrder(order));
    }

    public void Translate(float dx, float dy)
    {
        this.brush.TranslateTransform(dx, dy);
    }

    public void TranslateWithOrder(float dx, float dy, MatrixOrder2 order)
    {
        this.brush.TranslateTransform(dx, dy, MatrixOrderConverter.ToMatrixOrder(order));
    }

    public void Scale(float sx, float sy)
    {
        this.brush.ScaleTransform(sx, sy);
    }

    public void ScaleWithOrder(float sx, float sy, MatrixOrder2 order)
    {
        this.brush.ScaleTransform(sx, sy, MatrixOrderConverter.ToMatrixOrder(order));
    }

    /// <summary>
    /// The angle is in degrees and is prepended to the current transform, like the other overloads
    /// that take no order.
    /// </summary>
    public void Rotate(float angle)
    {
        this.brush.RotateTransform(angle);
    }

    public void RotateWithOrder(float angle, MatrixOrder2 order)
    {
        this.brush.RotateTransform(angle, MatrixOrderConverter.ToMatrixOrder(order));
    }
}

/// <summary>
/// Holds font records without a backing stream. The current entry supplies the family name, and
/// AddEntry files records into two dictionaries.
/// </summary>
internal sealed class FontCatalog4 : FontFile2
{
    private FontEntry currentEntry;
    private Dictionary<int, FontData> keyedEntries = new Dictionary<int, FontData>();
    private Dictionary<int, FontData> entriesById = new Dictionary<int, FontData>();

    public FontCatalog4() : base(FontFormat.TrueType, (StreamSource2)null)
    {
    }

    /// <summary>
    /// Reads the current entry, so SetCurrentEntry must be called first; if no entry is set, this
    /// throws NullReferenceException.
    /// </summary>
    public override String GetFamilyName()
    {
        return this.GetCurrentEntry().GetFamilyName();
    }

    /// <summary>
    /// Built anew on each call from the current family name.
    /// </summary>
    public override LocaleTable2 GetFamilyKey()
    {
        return new LocaleTable2(this.GetFamilyName());
    }

    public void SetCurrentEntry(FontEntry entry)
    {
        this.currentEntry = entry;
    }

    /// <summary>
    /// Every record is filed under its id, and an IndexedFontEntry is also filed under its key. An
    /// id or key that is already present is overwritten, so the last record added wins. A null
    /// record throws.
    /// </summary>
    public void AddEntry(FontData data)
    {
        this.entriesById[data.GetId()] = data;
        IndexedFontEntry indexed = data as IndexedFontEntry;
        if (indexed != null)
        {
            this.keyedEntries[indexed.GetKey()] = data;
        }
    }

    /// <summary>
    /// Returns the live dictionary, so any change the caller makes alters the catalog.
    /// </summary>
    internal Dictionary<int, FontData> GetKeyedEntries()
    {
        return this.keyedEntries;
    }

    internal Dictionary<int, FontData> GetEntriesById()
    {
        return this.entriesById;
    }

    internal FontEntry GetCurrentEntry()
    {
        return this.currentEntry;
    }

    /// <summary>
    /// AddEntry files this record by key as well as by id. Calling SetKey after it is added leaves
    /// it under the old key in keyedEntries.
    /// </summary>
    public sealed class IndexedFontEntry : FontData
    {
        private int key;
        private short flags;

        public IndexedFontEntry(int id, int key, byte[] payload, short flags) : base(id, payload)
        {
            this.key = key;
            this.flags = flags;
        }

        public int GetKey()
        {
            return this.key;
        }

        public void SetKey(int value)
        {
            this.key = value;
        }

        public short GetFlags()
        {
            return this.flags;
        }

        public void SetFlags(short value)
        {
            this.flags = value;
        }
    }

    /// <summary>
    /// A metrics entry that also carries raw font bytes and a flag.
    /// </summary>
    public sealed class EmbeddedFontEntry : FontEntry
    {
        private byte[] data;
        private bool isEmbedded;

        public EmbeddedFontEntry(bool isEmbedded, String familyName, float emSize, float lineSpacing, float ascent, float descent, byte[] data)
            : base(familyName, emSize, lineSpacing, ascent, descent)
        {
            this.isEmbedded = isEmbedded;
            // The array is kept by reference, and GetData returns that same array.
            this.data = data;
        }

        internal byte[] GetData()
        {
            return this.data;
        }

        internal void SetData(byte[] value)
        {
            this.data = value;
        }

        public bool GetIsEmbedded()
        {
            return this.isEmbedded;
        }

        public void SetIsEmbedded(bool value)
        {
            this.isEmbedded = value;
        }
    }

    public sealed class FontMetricsEntry : FontData
    {
        private short ascender;
        private short descender;
        private short lineGap;
        private short xHeight;
        private short capHeight;
        private short weight;
        private short stretch;

        /// <summary>
        /// The values are stored exactly as given, with no checks or scaling.
        /// </summary>
        public FontMetricsEntry(int id, short ascender, short descender, short lineGap, short xHeight, short capHeight, short weight, short stretch, byte[] payload)
            : base(id, payload)
        {
            this.ascender = ascender;
            this.descender = descender;
            this.lineGap = lineGap;
            this.xHeight = xHeight;
            this.capHeight = capHeight;
            this.weight = weight;
            this.stretch = stretch;
        }

        public short GetAscender()
        {
            return this.ascender;
        }

        public void SetAscender(short value)
        {
            this.ascender = value;
        }

        public short GetDescender()
        {
            return this.descender;
        }

        public void SetDescender(short value)
        {
            this.descender = value;
        }

        public short GetLineGap()
        {
            return this.lineGap;
        }

        public void SetLineGap(short value)
        {
            this.lineGap = value;
        }

        public short GetXHeight()
        {
            return this.xHeight;
        }

        public void SetXHeight(short value)
        {
            this.xHeight = value;
        }

        public short GetCapHeight()
        {
            return this.capHeight;
        }

        public void SetCapHeight(short value)
        {
            this.capHeight = value;
        }

        public short GetWeight()
        {
            return this.weight;
        }

        public void SetWeight(short value)
        {
            this.weight = value;
        }

        public short GetStretch()
        {
            return this.stretch;
        }

        public void SetStretch(short value)
        {
            this.stretch = value;
        }
    }

    public sealed class FontHeaderEntry : FontEntry
    {
        private int glyphCount;
        private int unitsPerEm;

        /// <summary>
        /// glyphCount and unitsPerEm arrive as short, so at construction they are limited to
        /// -32768..32767, even though the fields and setters use int.
        /// </summary>
        public FontHeaderEntry(String familyName, float emSize, float lineSpacing, float ascent, float descent, short glyphCount, short unitsPerEm)
            : base(familyName, emSize, lineSpacing, ascent, descent)
        {
            this.glyphCount = glyphCount;
            this.unitsPerEm = unitsPerEm;
        }

        public int GetGlyphCount()
        {
            return this.glyphCount;
        }

        public void SetGlyphCount(int value)
        {
            this.glyphCount = value;
        }

        public int GetUnitsPerEm()
        {
            return this.unitsPerEm;
        }

        public void SetUnitsPerEm(int value)
        {
            this.unitsPerEm = value;
        }
    }

    public abstract class FontEntry
    {
        private String familyName;
        private float emSize;
        private float lineSpacing;
        private float ascent;
        private float descent;

        /// <summary>
        /// All values are stored unchanged, with no checks.
        /// </summary>
        public FontEntry(String familyName, float emSize, float lineSpacing, float ascent, float descent)
        {
            this.familyName = familyName;
            this.emSize = emSize;
            this.ascent = ascent;
            this.descent = descent;
            this.lineSpacing = lineSpacing;
        }

        public String GetFamilyName()
        {
            return this.familyName;
        }

        public void SetFamilyName(String value)
        {
            this.familyName = value;
        }

        public float GetEmSize()
        {
            return this.emSize;
        }

        public void SetEmSize(float value)
        {
            this.emSize = value;
        }

        public float GetLineSpacing()
        {
            return this.lineSpacing;
        }

        public void SetLineSpacing(float value)
        {
            this.lineSpacing = value;
        }

        public float GetAscent()
        {
            return this.ascent;
        }

        public void SetAscent(float value)
        {
            this.ascent = value;
        }

        public float GetDescent()
        {
            return this.descent;
        }

        public void SetDescent(float value)
        {
            this.descent = value;
        }
    }

    /// <summary>
    /// AddEntry uses id as the entriesById key, so calling SetId after adding leaves the record
    /// under its old id.
    /// </summary>
    public abstract class FontData
    {
        private byte[] payload;
        private int id;

        public FontData(int id, byte[] payload)
        {
            this.payload = payload;
            this.id = id;
        }

        public byte[] GetPayload()
        {
            return this.payload;
        }

        public void SetPayload(byte[] value)
        {
            this.payload = value;
        }

        public int GetId()
        {
            return this.id;
        }

        public void SetId(int value)
        {
            this.id = value;
        }
    }
}

/// <summary>
/// Pairs an options element with a target status. The options are fixed at construction because
/// their setter is private, while the target starts at its default value and can be replaced at any
/// time.
/// </summary>
internal sealed class NodeWrapper4 : IStyleLink, HostElement
{
    private OperationStatus target;
    private Element6 options;

    public NodeWrapper4(Element6 options)
    {
        this.SetOptions(options);
    }

    public OperationStatus GetTarget()
    {
        return this.target;
    }

    public void SetTarget(OperationStatus value)
    {
        this.target = value;
    }

    public Element6 GetOptions()
    {
        return this.options;
    }

    private void SetOptions(Element6 value)
    {
        this.options = value;
    }
}
