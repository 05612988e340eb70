/*
 * Serializes a SheetCopyState into one XML part, measures text and glyphs for a font, and wraps a
 * keyed cache lookup. PivotTableWriter2.WriteTo writes the parts in a fixed order: root
 * attributes, entries, filter settings, an optional filter state, then an optional title.
 * WriteFilterSettings sets writeFilterState, which WriteTo reads right afterwards to decide
 * whether a filter-state element follows. FontMetrics holds per-font metrics set through accessors
 * and converts font units to points and pixels. It also reads per-size width and correction bytes
 * from a zip archive opened from an embedded resource; those bytes are kept in static caches
 * shared by all instances and guarded by a lock.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;

/// <summary>
/// Writes one XML part whose values all come from the SheetCopyState given to the constructor; the
/// stored reference is neither copied nor checked.
/// </summary>
internal sealed class PivotTableWriter2 : PartWriterBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private SheetCopyState state;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool writeFilterState;

    internal PivotTableWriter2(SheetCopyState c)
    {
        state = c;
    }

    /// <summary>
    /// The root start element is opened first so that the attributes from WriteRootAttributes
    /// attach to it; attributes cannot follow a child element, which is why WriteRootAttributes
    /// runs before WriteEntries.
    /// </summary>
    internal override void WriteTo(XmlStreamWriter writer)
    {
        writer.WriteStandalone(true);
        writer.WriteSimpleElement(StringTable.xjd(-301166634));
        WriteRootAttributes(writer);
        WriteEntries(writer);
        // Must run before the writeFilterState test below, because it is the only place that sets
        // that flag.
        WriteFilterSettings(writer);
        if (writeFilterState)
        {
            WriteFilterState(writer);
        }
        // A null or empty Title writes nothing; otherwise it goes out through WriteRawString
        // rather than the escaped attribute writer used elsewhere.
        if (!IsNullOrEmpty(state.Title))
        {
            writer.WriteRawString(state.Title);
        }
        writer.WriteFullEndElement();
        writer.WriteNewLineIfIndented();
        // Flushing after the closing element pushes any buffered output through before the caller
        // uses the stream.
        writer.Flush();
    }

    /// <summary>
    /// Writes one element built from state.Sheet: five attributes, then the auto-filter content as
    /// children from WorksheetXmlWriter3.WriteAutoFilter, then the closing tag.
    /// </summary>
    private void WriteFilterState(XmlStreamWriter writer)
    {
        AutoFilterState filterState = state.Sheet;
        writer.WriteSimpleElement(StringTable.xjd(-301166800));
        writer.WriteEscapedAttribute(StringTable.xjd(-301129542), EnumStringConverter.adba(filterState.asid));
        writer.WriteEscapedAttribute(StringTable.xjd(-301379500), EnumStringConverter.adba(filterState.asie));
        writer.WriteEscapedAttribute(StringTable.xjd(-301357850), filterState.asif);
        writer.WriteEscapedAttribute(StringTable.xjd(-301424802), filterState.asig);
        // A false asic picks the same table string that WriteFilterSettings writes for a hidden
        // setting; a true asic picks a different string.
        writer.WriteEscapedAttribute(StringTable.xjd(-301120937), (!filterState.asic) ? StringTable.xjd(-301355666) : StringTable.xjd(-301362082));
        WorksheetXmlWriter3.WriteAutoFilter(writer, filterState.filter, true);
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes the filter-settings element. Attributes come first, then up to two date-range
    /// children, then an optional raw caption. The filter kind also decides whether WriteTo emits a
    /// filter-state element afterwards.
    /// </summary>
    private void WriteFilterSettings(XmlStreamWriter writer)
    {
        writer.WriteSimpleElement(StringTable.xjd(-301123118));
        PivotFilterSettings settings = state.Options;
        // The visibility attribute is written only for hidden settings, so a visible setting
        // leaves it out entirely.
        if (!settings.isVisible)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301166818), StringTable.xjd(-301355666));
        }
        writer.WriteEscapedAttribute(StringTable.xjd(-301166727), EnumStringConverter.adba(settings.index));
        writer.WriteEscapedAttribute(StringTable.xjd(-301166747), EnumStringConverter.adba(settings.rank));
        writer.WriteEscapedAttribute(StringTable.xjd(-301107802), EnumStringConverter.adba(settings.ownerIndex));
        // Unknown has no converter mapping here, so a fixed table string is written in its place.
        if (settings.filterKind == Aspose.Cells.Pivot.PivotFilterType.Unknown)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301166772), StringTable.xjd(-301244120));
        }
        else
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301166772), PivotValueConverter.PivotFilterTypeToString(settings.filterKind));
        }
        // When the kind is supported, the label range is skipped here and the filter state is
        // written later instead. The label range and the filter state therefore never both appear.
        writeFilterState = TimelineConverters.IsFilterSupported(settings.filterKind);
        if (!writeFilterState && settings.labelData != null)
        {
            WriteDateRange(writer, settings.labelData, StringTable.xjd(-301161720));
        }
        // The value range is written on every call, with no null test like the one on labelData.
        WriteDateRange(writer, settings.valueData, StringTable.xjd(-301167437));
        if (!IsNullOrEmpty(settings.caption))
        {
            writer.WriteRawString(settings.caption);
        }
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// Writes an element with two attributes, the yif and yig dates of the range, each formatted by
    /// TimelineConverters.FormatDate.
    /// </summary>
    private void WriteDateRange(XmlStreamWriter writer, DateRange range, string elementName)
    {
        writer.WriteSimpleElement(elementName);
        writer.WriteEscapedAttribute(StringTable.xjd(-301119417), TimelineConverters.FormatDate(range.yif));
        writer.WriteEscapedAttribute(StringTable.xjd(-301119049), TimelineConverters.FormatDate(range.yig));
        writer.WriteFullEndElement();
    }

    /// <summary>
    /// When the entry list is empty, nothing is written, not even the wrapper element. The count is
    /// read once, so the list must not shrink while the loop runs; GetEntries is called again for
    /// each field.
    /// </summary>
    private void WriteEntries(XmlStreamWriter writer)
    {
        int count = state.GetEntries().Count;
        if (count > 0)
        {
            writer.WriteSimpleElement(StringTable.xjd(-301079723));
            for (int i = 0; i < count; i++)
            {
                writer.WriteSimpleElement(StringTable.xjd(-301161869));
                writer.WriteEscapedAttribute(StringTable.xjd(-301161886), EnumStringConverter.adba(state.GetEntries()[i].bcux));
                // bcuy passes through NullToEmpty, so a null value still produces the attribute
                // with an empty value.
                writer.WriteEscapedAttribute(StringTable.xjd(-301357850), NullToEmpty(state.GetEntries()[i].bcuy));
                writer.WriteFullEndElement();
            }
            writer.WriteFullEndElement();
        }
    }

    private bool IsNullOrEmpty(string value)
    {
        return string.IsNullOrEmpty(value);
    }

    /// <summary>
    /// Null and "" both give string.Empty, so callers always get a non-null string to write as an
    /// attribute value.
    /// </summary>
    private string NullToEmpty(string value)
    {
        if (IsNullOrEmpty(value))
        {
            return string.Empty;
        }
        return value;
    }

    /// <summary>
    /// The first two attributes both take ConstantsHolder.bmjx. Prefix and Suffix are always
    /// written, as empty values when null or empty.
    /// </summary>
    private void WriteRootAttributes(XmlStreamWriter writer)
    {
        writer.WriteEscapedAttribute(StringTable.xjd(-301380479), ConstantsHolder.bmjx);
        writer.WriteEscapedAttribute(StringTable.xjd(-301124615), ConstantsHolder.bmjx);
        writer.WriteEscapedAttribute(StringTable.xjd(-301357850), NullToEmpty(state.Prefix));
        writer.WriteEscapedAttribute(StringTable.xjd(-301124815), NullToEmpty(state.Suffix));
    }
}
/// <summary>
/// Static helpers around a single cache key.
/// </summary>
internal sealed class ResultCache
{
    /// <summary>
    /// The key under which LoadResult asks accw().lfd for its entry.
    /// </summary>
    public static readonly string CacheKey = StringTable.xjd(-301830434);

    /// <summary>
    /// Returns cjlc() of the BigInteger from siy() when that is non-null; otherwise it falls back
    /// to lfc() plus one.
    /// </summary>
    public static int GetBitLength(Curve c)
    {
        Org.BouncyCastle.Math.BigInteger order = c.siy();
        if (order != null)
        {
            return order.cjlc();
        }
        return c.lfc() + 1;
    }

    /// <summary>
    /// An "as" cast, so it gives null for a null input or for any StateBase that is not a
    /// CellBindingState, instead of throwing.
    /// </summary>
    public static CellBindingState AsResult(StateBase c)
    {
        return c as CellBindingState;
    }

    /// <summary>
    /// Passes the point, CacheKey and a new ResultFactory to lfd on the point's accw(). The direct
    /// cast throws InvalidCastException if the returned object is not a CellBindingState. A factory
    /// is built on each call.
    /// </summary>
    public static CellBindingState LoadResult(IPoint c)
    {
        return (CellBindingState)c.accw().lfd(c, CacheKey, new ResultFactory(c));
    }

    /// <summary>
    /// Keeps the point it was built for; it has no other members.
    /// </summary>
    private sealed class ResultFactory : die
    {
        private readonly IPoint point;

        internal ResultFactory(IPoint c)
        {
            point = c;
        }
    }
}
/// <summary>
/// Each instance holds one font's metrics and tables, filled in through its setters before
/// measuring. The static members hold the archive and caches shared across all fonts and threads.
/// </summary>
internal sealed class FontMetrics
{
    private ushort glyphCode;

    private Os2Table os2Table;

    protected string fontName;

    protected string displayName;

    protected string sourceText;

    protected string hintText;

    protected CellFormatTable fontTable;

    protected FontStyle styleFlags;

    /// <summary>
    /// The font-unit scale: ScaleUnits divides by it, and Get/SetMaxHeightScaled read and write
    /// this same field. If it is zero, ScaleUnits divides by zero and yields an infinite or NaN
    /// float.
    /// </summary>
    protected int baseSize;

    protected int leftBearing;

    protected int rightBearing;

    protected int height;

    protected int ascent;

    protected int descent;

    protected int lineSpacing;

    protected int internalLeading;

    protected int externalLeading;

    protected int cellWidth;

    protected int weight;

    protected int offsetX;

    protected int offsetY;

    protected int maxWidth;

    protected int maxHeight;

    protected float scaleFactor;

    protected int angle;

    protected ushort flags;

    protected TableRecord primaryBrush;

    protected TableRecord secondaryBrush;

    protected TableHeaderReader glyphTable;

    protected bool isSymbolic;

    protected GlyphMap outline;

    /// <summary>
    /// Source of the stream that ReadGlyphBounds reads its glyph tables from.
    /// </summary>
    private ContentBase pen;

    private bool isReady;

    private bool isCached;

    private int revision;

    private GdefTable layout;

    private bool isDirty;

    private bool isScaled;

    /// <summary>
    /// Replaced on each ReadGlyphBounds call with the decoded offsets table.
    /// </summary>
    private int[] glyphOffsets;

    /// <summary>
    /// ReadSimpleGlyph appends one Point[] per contour; nothing shown clears it, so contours from
    /// successive reads pile up.
    /// </summary>
    private readonly ArrayList contours = new ArrayList();

    /// <summary>
    /// One lock serializes the misses for both widthCache and dataCache.
    /// </summary>
    private static object cacheLock = new object();

    private static object archiveLock = new object();

    /// <summary>
    /// Captured once when the type initializes; ScaleToDpi compares the live DPI against it.
    /// </summary>
    private static readonly float defaultDpi = DpiHelper.GetDefaultDpi();

    private static ZipArchive archive;

    /// <summary>
    /// Keyed by font name, size and style; a stored -1 records that the archive has no width entry
    /// for that font, so later lookups skip the archive.
    /// </summary>
    private static Hashtable widthCache = new Hashtable();

    /// <summary>
    /// Keyed by GetDataKey; a stored empty array records a missing archive entry.
    /// </summary>
    private static Hashtable dataCache = new Hashtable();

    private static float CurrentDpi()
    {
        return DpiHelper.GetDpi();
    }

    /// <summary>
    /// Double-checked lazy open. The unlocked test is the fast path once the archive exists; the
    /// test inside the lock ensures that only one thread calls OpenArchive.
    /// </summary>
    private static ZipArchive GetArchive()
    {
        if (archive == null)
        {
            lock (archiveLock)
            {
                if (archive == null)
                {
                    archive = OpenArchive();
                }
            }
        }
        return archive;
    }

    public ushort GetGlyphCode()
    {
        return glyphCode;
    }

    public void SetGlyphCode(ushort value)
    {
        glyphCode = value;
    }

    public string GetFontName()
    {
        return fontName;
    }

    public void SetFontName(string value)
    {
        fontName = value;
    }

    public string GetDisplayName()
    {
        return displayName;
    }

    public void SetDisplayName(string value)
    {
        displayName = value;
    }

    public string GetSourceText()
    {
        return sourceText;
    }

    public void SetSourceText(string value)
    {
        sourceText = value;
    }

    public string GetHintText()
    {
        return hintText;
    }

    public void SetHintText(string value)
    {
        hintText = value;
    }

    public ContentBase GetPen()
    {
        return pen;
    }

    public void SetPen(ContentBase value)
    {
        pen = value;
    }

    public CellFormatTable GetFontTable()
    {
        return fontTable;
    }

    public void SetFontTable(CellFormatTable value)
    {
        fontTable = value;
    }

    public FontStyle GetStyleFlags()
    {
        return styleFlags;
    }

    public void SetStyleFlags(FontStyle value)
    {
        styleFlags = value;
    }

    public int GetBaseSize()
    {
        return baseSize;
    }

    public void SetBaseSize(int value)
    {
        baseSize = value;
    }

    public int GetLeftBearing()
    {
        return leftBearing;
    }

    public void SetLeftBearing(int value)
    {
        leftBearing = value;
    }

    public int GetRightBearing()
    {
        return rightBearing;
    }

    public void SetRightBearing(int value)
    {
        rightBearing = value;
    }

    /// <summary>
    /// Sum of the two bearings; RenderGlyph feeds it into camf.
    /// </summary>
    public int GetTotalBearing()
    {
        return leftBearing + rightBearing;
    }

    public int GetHeight()
    {
        return height;
    }

    public void SetHeight(int value)
    {
        height = value;
    }

    /// <summary>
    /// Falls back in order: height when non-zero, then maxWidth minus offsetX when positive, then
    /// baseSize when positive. For example, with height 0, maxWidth 1900, offsetX -400, baseSize
    /// 2048 and value 10, the extent 2300 scales to 2300/204.8 ≈ 11.23. If all three fail, value
    /// comes back unchanged.
    /// </summary>
    public float GetScaledHeight(float value)
    {
        int fontHeight = GetHeight();
        if (fontHeight != 0)
        {
            return ScaleUnits(fontHeight, value);
        }
        int extent = GetMaxWidth() - GetOffsetX();
        if (extent > 0)
        {
            return ScaleUnits(extent, value);
        }
        int scaledHeight = GetMaxHeightScaled();
        if (scaledHeight > 0)
        {
            return ScaleUnits(scaledHeight, value);
        }
        return value;
    }

    public int GetAscent()
    {
        return ascent;
    }

    public void SetAscent(int value)
    {
        ascent = value;
    }

    public float GetScaledRightBearing(float value)
    {
        return ScaleUnits(GetRightBearing(), value);
    }

    public int GetLineSpacing()
    {
        return lineSpacing;
    }

    public void SetLineSpacing(int value)
    {
        lineSpacing = value;
    }

    public int GetInternalLeading()
    {
        return internalLeading;
    }

    public void SetInternalLeading(int value)
    {
        internalLeading = value;
    }

    public int GetExternalLeading()
    {
        return externalLeading;
    }

    public void SetExternalLeading(int value)
    {
        externalLeading = value;
    }

    public int GetCellWidth()
    {
        return cellWidth;
    }

    public void SetCellWidth(int value)
    {
        cellWidth = value;
    }

    public int GetDescent()
    {
        return descent;
    }

    public void SetDescent(int value)
    {
        descent = value;
    }

    public int GetWeight()
    {
        return weight;
    }

    public void SetWeight(int value)
    {
        weight = value;
    }

    internal GdefTable GetLayout()
    {
        return layout;
    }

    internal void SetLayout(GdefTable value)
    {
        layout = value;
    }

    public int GetOffsetX()
    {
        return offsetX;
    }

    public void SetOffsetX(int value)
    {
        offsetX = value;
    }

    public int GetOffsetY()
    {
        return offsetY;
    }

    public void SetOffsetY(int value)
    {
        offsetY = value;
    }

    public int GetMaxWidth()
    {
        return maxWidth;
    }

    public void SetMaxWidth(int value)
    {
        maxWidth = value;
    }

    public int GetMaxHeight()
    {
        return maxHeight;
    }

    public void SetMaxHeight(int value)
    {
        maxHeight = value;
    }

    public float GetScaleFactor()
    {
        return scaleFactor;
    }

    public void SetScaleFactor(float value)
    {
        scaleFactor = value;
    }

    /// <summary>
    /// The glyph index is the GetTop value of the format that fontTable returns for the code (its
    /// own or a default).
    /// </summary>
    public int GetGlyphIndex(int i)
    {
        return fontTable.GetOrDefaultFormat(i).GetTop();
    }

    /// <summary>
    /// The format's GetRight value in font units, scaled to the given size.
    /// </summary>
    public float MeasureGlyph(int i, float fontSize)
    {
        Margins2 format = fontTable.GetOrDefaultFormat(i);
        return ScaleUnits(format.GetRight(), fontSize);
    }

    public float MeasureGlyphPixels(int i, float fontSize)
    {
        return PointsToPixels(MeasureGlyph(i, fontSize));
    }

    /// <summary>
    /// (size×1920+720)/1440 is the size×4/3 point-to-pixel ratio at 96 DPI, rounded half up: 12
    /// gives 16 and 10 gives 13. The double negation leaves RenderGlyph a positive pixel size, and
    /// the truncated point size goes in as its third argument.
    /// </summary>
    public float MeasureRenderedGlyph(int i, float fontSize)
    {
        int value = (int)((fontSize * 20f * 96f + 720f) / 1440f);
        value = -value;
        krp metrics = RenderGlyph(-value, i, (int)fontSize);
        return ScaleToDpi(metrics.camj());
    }

    public float MeasureRenderedGlyph(int ch, float fontSize, FontStyle style)
    {
        int value = (int)((fontSize * 20f * 96f + 720f) / 1440f);
        value = -value;
        krp metrics = RenderGlyph(-value, ch, (int)fontSize, style);
        return ScaleToDpi(metrics.camj());
    }

    /// <summary>
    /// Unscaled sum of the GetRight units over the characters that CharUtility splits the string
    /// into; an empty string gives 0.
    /// </summary>
    public int GetStringWidth(string s)
    {
        int width = 0;
        CharInfo[] list = CharUtility.asbg().asbg(s);
        foreach (CharInfo charInfo in list)
        {
            Margins2 format = fontTable.GetOrDefaultFormat(charInfo.ahtw);
            width += format.GetRight();
        }
        return width;
    }

    /// <summary>
    /// Measures in pixels at the current DPI, then converts back to points.
    /// </summary>
    public float MeasureString(string s, float fontSize)
    {
        return PixelsToPoints(MeasureStringPixels(s, fontSize));
    }

    /// <summary>
    /// Sums camj for every rendered character, rescales from the default DPI to the current one,
    /// and adds 0.5 before truncating so the result rounds half up.
    /// </summary>
    public int MeasureStringPixels(string s, float fontSize)
    {
        int value = (int)((fontSize * 20f * 96f + 720f) / 1440f);
        value = -value;
        int width = 0;
        CharInfo[] list = CharUtility.asbg().asbg(s);
        foreach (CharInfo charInfo in list)
        {
            krp metrics = RenderGlyph(-value, charInfo.ahtw, (int)fontSize);
            width += metrics.camj();
        }
        return (int)(ScaleToDpi(width) + 0.5);
    }

    public float MeasureStringUnits(string s, float fontSize)
    {
        return ScaleUnits(GetStringWidth(s), fontSize);
    }

    /// <summary>
    /// Equivalent to units×fontSize/baseSize; with baseSize 2048, 1024 units at size 12 give 6.
    /// </summary>
    public float ScaleUnits(float units, float fontSize)
    {
        float unitsPerSize = GetBaseSize() / fontSize;
        return units / unitsPerSize;
    }

    /// <summary>
    /// 72 points per inch, so 12 points at 96 DPI give 16 pixels.
    /// </summary>
    private static float PointsToPixels(float points)
    {
        return points * CurrentDpi() / 72f;
    }

    private static float PixelsToPoints(float pixels)
    {
        return pixels * 72f / CurrentDpi();
    }

    /// <summary>
    /// Leaves the value unchanged when the live DPI equals the DPI captured at startup.
    /// </summary>
    private static float ScaleToDpi(float value)
    {
        return value * CurrentDpi() / defaultDpi;
    }

    public Os2Table GetOs2Table()
    {
        return os2Table;
    }

    public void SetOs2Table(Os2Table value)
    {
        os2Table = value;
    }

    public int GetAngle()
    {
        return angle;
    }

    public void SetAngle(int value)
    {
        angle = value;
    }

    public ushort GetFlags()
    {
        return flags;
    }

    public void SetFlags(ushort value)
    {
        flags = value;
    }

    internal GlyphMap GetOutline()
    {
        return outline;
    }

    internal void SetOutline(GlyphMap value)
    {
        outline = value;
    }

    internal TableHeaderReader GetGlyphTable()
    {
        return glyphTable;
    }

    internal void SetGlyphTable(TableHeaderReader value)
    {
        glyphTable = value;
    }

    internal bool GetIsSymbolic()
    {
        return isSymbolic;
    }

    internal void SetIsSymbolic(bool value)
    {
        isSymbolic = value;
    }

    internal TableRecord GetPrimaryBrush()
    {
        return primaryBrush;
    }

    internal void SetPrimaryBrush(TableRecord value)
    {
        primaryBrush = value;
    }

    internal TableRecord GetSecondaryBrush()
    {
        return secondaryBrush;
    }

    internal void SetSecondaryBrush(TableRecord value)
    {
        secondaryBrush = value;
    }

    internal bool GetIsReady()
    {
        return isReady;
    }

    internal void SetIsReady(bool value)
    {
        isReady = value;
    }

    internal void SetSortedMap(SortedIntMap map)
    {
    }

    /// <summary>
    /// Uses the instance's own style flags.
    /// </summary>
    internal krp RenderGlyph(int size, int i, int chcode)
    {
        return RenderGlyph(size, i, chcode, GetStyleFlags());
    }

    /// <summary>
    /// Builds per-glyph metrics in fixed point with six fractional bits. The pixel size is clamped
    /// to 65535 so that shifting it left by 6 still fits the ushort casts, and "+32 &gt;&gt; 6"
    /// rounds back to whole pixels. The camd, came and camf values set early serve only as inputs;
    /// the last three steps overwrite them.
    /// </summary>
    internal krp RenderGlyph(int size, int i, int chcode, FontStyle style)
    {
        krp metrics = default(krp);
        int scaledX = size;
        int scaledY = size;
        if (scaledX >= 65535)
        {
            scaledX = 65535;
        }
        if (scaledY >= 65535)
        {
            scaledY = 65535;
        }
        scaledX <<= 6;
        scaledY <<= 6;
        metrics.camb(icg.bltg(scaledX, GetBaseSize()));
        metrics.camc(icg.bltg(scaledY, GetBaseSize()));
        metrics.camb((ushort)(scaledX + 32 >> 6));
        metrics.camc((ushort)(scaledY + 32 >> 6));
        metrics.camd(icg.blth(icg.bltf(GetLeftBearing(), metrics.came())));
        metrics.came(icg.bltf(icg.bltf(-GetRightBearing(), metrics.came())));
        metrics.camf(icg.bltg(icg.bltf(GetTotalBearing(), metrics.came())));
        metrics.camg(icg.bltg(icg.bltf(GetAngle(), metrics.camd())));
        // A positive table value is taken as whole pixels and shifted into fixed point. Otherwise
        // the advance comes from the font table's GetRight units, combined with camd through
        // icg.bltf.
        int advance = LookupTableValue(GetGlyphIndex(i), size, GetGlyphTable());
        if (advance > 0)
        {
            advance <<= 6;
        }
        else
        {
            advance = GetFontTable().GetOrDefaultFormat(i).GetRight();
            advance = icg.bltf(advance, metrics.camd());
        }
        advance = icg.bltg(advance);
        // Adding 63 before the shift rounds the advance up to the next whole pixel.
        metrics.camh(advance + 63 >> 6);
        // Only printable codes 32–127 can take a correction, and LoadGlyphData returns data only
        // for chcode 2–33. The table holds 96 bytes per size, so chcode 12 with 'A' (65) reads
        // index 10×96+33 = 993.
        if (i <= 127 && i >= 32)
        {
            // Only Bold and Italic choose the data key, so underline or strikeout flags do not
            // change which table is loaded.
            FontStyle style2 = style & (FontStyle.Bold | FontStyle.Italic);
            byte[] data = LoadGlyphData(GetFontName(), chcode, style2);
            if (data != null && data.Length != 0)
            {
                int correction = data[(chcode - 2) * 96 + i - 32];
                // The byte is read as signed for values of 128 and above, so 200 becomes -56 and
                // 128 becomes -128.
                if (correction >= 128)
                {
                    correction -= 256;
                }
                metrics.camh(metrics.camj() + correction);
            }
        }
        metrics.camd(metrics.camf() + 32 >> 6);
        metrics.came(Math.Abs(metrics.camg()) + 32 >> 6);
        metrics.camf(metrics.camf() + metrics.camg() + 1);
        return metrics;
    }

    /// <summary>
    /// Sums the rendered advance of each character for the width and keeps the largest camh as the
    /// height. The font comes from FontCatalog by name and style. Both totals are rescaled from the
    /// default DPI to the current one and rounded half up.
    /// </summary>
    internal static Size MeasureText(string fontName, float fontSize, string s, FontStyle style)
    {
        int value = (int)((fontSize * 20f * 96f + 720f) / 1440f);
        value = -value;
        FontMetrics fontMetrics = FontCatalog.atnc().auca(fontName, style, false);
        Size result = default(Size);
        CharInfo[] list = CharUtility.asbg().asbg(s);
        foreach (CharInfo charInfo in list)
        {
            int charCode = charInfo.ahtw;
            krp metrics = fontMetrics.RenderGlyph(-value, charCode, (int)fontSize);
            result.Width += metrics.camj();
            int glyphWidth = -1;
            // Before the camh comparison, camf is set either to the cached size width or to the
            // scaled height in default-DPI pixels.
            if (fontMetrics.TryGetGlyphWidth(fontMetrics.GetFontName(), (int)fontSize, style, ref glyphWidth))
            {
                metrics.camf(glyphWidth);
            }
            else
            {
                metrics.camf((int)(fontMetrics.GetScaledHeight(fontSize) * defaultDpi / 72f + 0.5));
            }
            if (result.Height < metrics.camh())
            {
                result.Height = metrics.camh();
            }
        }
        result.Width = (int)((float)result.Width * CurrentDpi() / defaultDpi + 0.5);
        result.Height = (int)((float)result.Height * CurrentDpi() / defaultDpi + 0.5);
        return result;
    }

    /// <summary>
    /// Serves sizes 2–33 only; outside that range it returns false and leaves widthForOne
    /// untouched. Each archive entry holds 64 bytes: 32 regular widths, then 32 bold widths. Size
    /// 12 bold therefore reads byte 12+32−2 = 42. Italic does not move the offset but is part of
    /// the cache key.
    /// </summary>
    internal bool TryGetGlyphWidth(string fontName, int i, FontStyle style, ref int widthForOne)
    {
        if (i < 2 || i > 33)
        {
            return false;
        }
        // The first lookup takes no lock; a miss is looked up again under cacheLock so that only
        // one thread reads the archive for a given key.
        object obj = widthCache[fontName + NumberFormatter.aped(i) + NumberFormatter.aped((int)style)];
        if (obj == null)
        {
            lock (cacheLock)
            {
                obj = widthCache[fontName + NumberFormatter.aped(i) + NumberFormatter.aped((int)style)];
                if (obj == null)
                {
                    ArchiveEntry entry = GetArchive().GetEntry(fontName + StringTable.xjd(-301373196));
                    if (entry == null)
                    {
                        // A missing entry is cached as -1. A byte read from the table is never
                        // negative, so -1 can only mean "no data".
                        widthForOne = -1;
                        widthCache[fontName + NumberFormatter.aped(i) + NumberFormatter.aped((int)style)] = widthForOne;
                        return false;
                    }
                    BinaryReader binaryReader = new BinaryReader(GetArchive().OpenEntryStream(entry));
                    int offset = 0;
                    if ((style & FontStyle.Bold) != 0)
                    {
                        offset = 32;
                    }
                    byte[] array = binaryReader.ReadBytes(64);
                    binaryReader.Close();
                    widthForOne = array[i + offset - 2];
                    widthCache[fontName + NumberFormatter.aped(i) + NumberFormatter.aped((int)style)] = widthForOne;
                }
                else
                {
                    widthForOne = (int)obj;
                    if (widthForOne == -1)
                    {
                        return false;
                    }
                }
            }
        }
        else
        {
            widthForOne = (int)obj;
            if (widthForOne == -1)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns null outside sizes 2–33, an empty array when the archive lacks the entry, and
    /// otherwise the whole entry, loaded once and then served from dataCache. Callers must check
    /// for both null and zero length, as RenderGlyph does.
    /// </summary>
    internal byte[] LoadGlyphData(string fontName, int chcode, FontStyle style)
    {
        if (chcode < 2 || chcode > 33)
        {
            return null;
        }
        string key = GetDataKey(fontName, style);
        byte[] array = (byte[])dataCache[key];
        if (array == null)
        {
            lock (cacheLock)
            {
                array = (byte[])dataCache[key];
                if (array == null)
                {
                    ArchiveEntry entry = GetArchive().GetEntry(key);
                    if (entry == null)
                    {
                        array = new byte[0];
                        dataCache[key] = array;
                        return array;
                    }
                    BinaryReader binaryReader = new BinaryReader(GetArchive().OpenEntryStream(entry));
                    array = new byte[(int)entry.vqu()];
                    int total = 0;
                    // Read may return fewer bytes than requested, so the loop continues until the
                    // buffer is full. A zero or negative count ends it so a short stream cannot
                    // spin forever; any unread tail stays zero.
                    while (total < array.Length)
                    {
                        int read = binaryReader.Read(array, total, array.Length - total);
                        if (read <= 0)
                        {
                            break;
                        }
                        total += read;
                    }
                    binaryReader.Close();
                    dataCache[key] = array;
                }
            }
        }
        return array;
    }

    /// <summary>
    /// Appends a suffix only for the four exact styles tested. Any other flag combination leaves
    /// the bare font name as the key.
    /// </summary>
    private static string GetDataKey(string fontName, FontStyle style)
    {
        string text = fontName;
        if (style == FontStyle.Regular)
        {
            text += StringTable.xjd(-301301482);
        }
        else if (style == FontStyle.Bold)
        {
            text += StringTable.xjd(-301301382);
        }
        else if (style == FontStyle.Italic)
        {
            text += StringTable.xjd(-301301382);
        }
        else if (style == (FontStyle.Bold | FontStyle.Italic))
        {
            text += StringTable.xjd(-301301399);
        }
        return text;
    }

    /// <summary>
    /// Returns the first entry whose GetFirst equals position and whose data array is long enough
    /// to index, reading kerningPairsCount as the index. It returns -1 when no entry matches or
    /// Entries is null or empty, which sends RenderGlyph to its fallback.
    /// </summary>
    private static int LookupTableValue(int kerningPairsCount, int position, TableHeaderReader table)
    {
        if (table.Entries != null && table.Entries.Length != 0)
        {
            ByteBuffer6[] entries = table.Entries;
            foreach (ByteBuffer6 entry in entries)
            {
                if (entry.GetFirst() == position && kerningPairsCount < entry.GetData().Length)
                {
                    return entry.GetData()[kerningPairsCount];
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Byte size of a composite-glyph component's arguments and transform. Flag 1 selects 4 rather
    /// than 2 argument bytes; then flag 8 adds 2, else flag 64 adds 4, else flag 128 adds 8. For
    /// example, flags 9 give 6.
    /// </summary>
    private static int GetArgumentSize(jck componentFlags)
    {
        int size;
        if ((componentFlags & (jck)1) != 0)
        {
            size = 4;
        }
        else
        {
            size = 2;
        }
        if ((componentFlags & (jck)8) != 0)
        {
            size += 2;
        }
        else if ((componentFlags & (jck)64) != 0)
        {
            size += 4;
        }
        else if ((componentFlags & (jck)128) != 0)
        {
            size += 8;
        }
        return size;
    }

    /// <summary>
    /// Loads the offsets table at the primary record's position, as 16-bit values doubled when
    /// isSymbolic is set, or as 32-bit values otherwise. It then seeks to the glyph in the
    /// secondary record. The table needs an entry past the glyph, because the length is the
    /// difference between neighbouring offsets; a zero length means an empty glyph and gives
    /// default Margins.
    /// </summary>
    private Margins ReadGlyphBounds(char targetChar, int i, int chcode)
    {
        Margins bounds = default(Margins);
        using (Stream stream = GetPen().ajuh())
        {
            LittleEndianReader reader = new LittleEndianReader(stream);
            reader.GetStream().Position = GetPrimaryBrush().blmr();
            if (isSymbolic)
            {
                int count = GetPrimaryBrush().blms() / 2;
                glyphOffsets = new int[count];
                for (int j = 0; j < count; j++)
                {
                    glyphOffsets[j] = reader.ReadUInt16Le() * 2;
                }
            }
            else
            {
                int count2 = GetPrimaryBrush().blms() / 4;
                glyphOffsets = new int[count2];
                for (int k = 0; k < count2; k++)
                {
                    glyphOffsets[k] = reader.ReadInt32Le();
                }
            }
            int glyphIndex = GetGlyphIndex(targetChar);
            reader.GetStream().Position = GetSecondaryBrush().blmr() + glyphOffsets[glyphIndex];
            int nextIndex = glyphIndex + 1;
            int glyphLength = glyphOffsets[nextIndex] - glyphOffsets[glyphIndex];
            int remaining = glyphLength;
            short contourCount = reader.ReadInt16Le();
            if (glyphLength > 0)
            {
                // A count of zero or less is handled as a composite glyph. It keeps the header
                // bounds, steps over each component record while flag 32 is set, skips
                // instructions when flag 256 is set, and then skips whatever the length still
                // accounts for.
                if (contourCount <= 0)
                {
                    bounds.Top(reader.ReadInt16Le());
                    bounds.Left(reader.ReadInt16Le());
                    bounds.Bottom(reader.ReadInt16Le());
                    bounds.Right(reader.ReadInt16Le());
                    jck componentFlags;
                    do
                    {
                        componentFlags = (jck)reader.ReadUInt16Le();
                        remaining -= 2;
                        reader.ReadUInt16Le();
                        byte[] arguments = reader.ReadBytes(GetArgumentSize(componentFlags));
                        remaining -= 2;
                        remaining -= arguments.Length;
                    }
                    while ((componentFlags & (jck)32) != 0);
                    if ((componentFlags & (jck)256) != 0)
                    {
                        int instructionLength = reader.ReadUInt16Le();
                        reader.ReadBytes(instructionLength);
                    }
                    if (remaining > 0)
                    {
                        reader.ReadBytes(remaining);
                    }
                    return bounds;
                }
                // Steps back over the contour count so ReadSimpleGlyph can read its own full
                // header from the start.
                reader.GetStream().Position -= 2L;
                return ReadSimpleGlyph(reader, i, chcode);
            }
        }
        return default(Margins);
    }

    /// <summary>
    /// Reads the header, end points and instructions, then expands the flags, where bit 8 means the
    /// next byte is a repeat count. It decodes X deltas and then Y deltas as running sums scaled by
    /// icg.bltf. It has no guard for zero contours and is reached only with a positive count.
    /// </summary>
    private Margins ReadSimpleGlyph(LittleEndianReader strm, int i, int chcode)
    {
        Margins bounds = default(Margins);
        int contourCount = strm.ReadInt16Le();
        bounds.Top(strm.ReadInt16Le());
        bounds.Left(strm.ReadInt16Le());
        bounds.Bottom(strm.ReadInt16Le());
        bounds.Right(strm.ReadInt16Le());
        ushort[] endPoints = new ushort[contourCount];
        for (int j = 0; j < endPoints.Length; j++)
        {
            endPoints[j] = strm.ReadUInt16Le();
        }
        ushort instructionLength = strm.ReadUInt16Le();
        byte[] instructions = new byte[instructionLength];
        for (int k = 0; k < instructions.Length; k++)
        {
            instructions[k] = strm.ReadUInt8();
        }
        int lastPoint = endPoints[endPoints.Length - 1];
        byte[] pointFlags = new byte[lastPoint + 1];
        for (int l = 0; l <= lastPoint; l++)
        {
            pointFlags[l] = strm.ReadUInt8();
            if ((pointFlags[l] & 8) != 0)
            {
                byte repeatedFlag = pointFlags[l];
                for (int repeat = strm.ReadUInt8(); repeat > 0; repeat--)
                {
                    l++;
                    pointFlags[l] = repeatedFlag;
                }
            }
        }
        System.Drawing.Point[] points = new System.Drawing.Point[lastPoint + 1];
        int coordinate = 0;
        for (int m = 0; m <= lastPoint; m++)
        {
            int delta = 0;
            byte flagX = pointFlags[m];
            // Bit 2 reads a one-byte delta, made negative unless 0x10 is set. Without bit 2, a
            // clear 0x10 reads a signed 16-bit delta and a set 0x10 repeats the previous X (delta
            // 0).
            if ((flagX & 2) != 0)
            {
                delta = strm.ReadUInt8();
                if ((flagX & 0x10) == 0)
                {
                    delta = -delta;
                }
            }
            else if ((flagX & 0x10) == 0)
            {
                delta = strm.ReadInt16Le();
            }
            coordinate += delta;
            points[m].X = icg.bltf(coordinate, i);
            pointFlags[m] = (byte)(flagX & ~0x12);
        }
        coordinate = 0;
        for (int n = 0; n <= lastPoint; n++)
        {
            int delta = 0;
            byte flagY = pointFlags[n];
            // Y uses bits 4 and 0x20 in the same way that X uses 2 and 0x10.
            if ((flagY & 4) != 0)
            {
                delta = strm.ReadUInt8();
                if ((flagY & 0x20) == 0)
                {
                    delta = -delta;
                }
            }
            else if ((flagY & 0x20) == 0)
            {
                delta = strm.ReadInt16Le();
            }
            coordinate += delta;
            points[n].Y = icg.bltf(coordinate, chcode);
            pointFlags[n] = (byte)(flagY & ~0x12);
        }
        // The header bounds are replaced by extents taken from the decoded points: the X range
        // goes into Top (min) and Bottom (max), and the Y range into Left (min) and Right (max).
        System.Drawing.Point first = points[0];
        bounds.Bottom(first.X);
        bounds.Top(first.X);
        bounds.Left(first.Y);
        bounds.Right(first.Y);
        foreach (System.Drawing.Point point in points)
        {
            if (point.X > bounds.Bottom())
            {
                bounds.Bottom(point.X);
            }
            if (point.X < bounds.Top())
            {
                bounds.Top(point.X);
            }
            if (point.Y > bounds.Right())
            {
                bounds.Right(point.Y);
            }
            if (point.Y < bounds.Left())
            {
                bounds.Left(point.Y);
            }
        }
        // Splits the points at each end index, inclusive. End points {3, 7} give two contours of
        // four points each, copied in their original order.
        int previousEnd = 0;
        for (int c = 0; c < endPoints.Length; c++)
        {
            int index = endPoints[c];
            System.Drawing.Point[] contour = new System.Drawing.Point[index - previousEnd + 1];
            while (index >= previousEnd)
            {
                contour[index - previousEnd] = points[index];
                index--;
            }
            previousEnd = endPoints[c] + 1;
            contours.Add(contour);
        }
        return bounds;
    }

    /// <summary>
    /// Delegates to the layout table, which must have been set with SetLayout first.
    /// </summary>
    public bool IsLayoutDirty()
    {
        return layout.bzqh();
    }

    internal bool GetIsDirty()
    {
        return isDirty;
    }

    internal void SetIsDirty(bool value)
    {
        isDirty = value;
    }

    internal bool GetIsScaled()
    {
        return isScaled;
    }

    internal void SetIsScaled(bool value)
    {
        isScaled = value;
    }

    /// <summary>
    /// Reads and writes baseSize, the same field as GetBaseSize and SetBaseSize, so setting it also
    /// changes every ScaleUnits result.
    /// </summary>
    public int GetMaxHeightScaled()
    {
        return baseSize;
    }

    public void SetMaxHeightScaled(int value)
    {
        baseSize = value;
    }

    internal bool GetIsCached()
    {
        return isCached;
    }

    internal void SetIsCached(bool value)
    {
        isCached = value;
    }

    public int GetRevision()
    {
        return revision;
    }

    public void SetRevision(int value)
    {
        revision = value;
    }

    /// <summary>
    /// Opened at most once through GetArchive, from an embedded manifest resource; the archive is
    /// kept for the life of the process.
    /// </summary>
    private static ZipArchive OpenArchive()
    {
        return ZipArchive.Open(PlatformProbe.OpenManifestResource(StringTable.xjd(-301301424)));
    }
}
