/*
 * Measures text for rendering from TrueType font data held on the instance, converting glyph
 * advance widths, ascent, descent and line spacing from design units to points or pixels.
 * RequestFontMatrix is the core pixel path. It scales a glyph's advance to a whole-pixel width,
 * preferring a per-size width from the hdmx table. For printable ASCII it then adds a signed
 * per-character correction read from a .diff entry in a font zip embedded as a resource. Char
 * heights for sizes 2 to 33 come from a .dat entry in the same zip. The zip and both lookup caches
 * are static, shared by every instance and filled lazily under locks; pixel results are scaled
 * from the standard DPI to the DPI read once when the type loads.
 */
using Aspose.Cells.LowLevelEncoding;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Aspose.Cells.Internal.Rendering.All;
using Aspose.Cells.Internal.Rendering.Json;
using Aspose.Cells.Internal.Rendering.All.Types;
using Aspose.Cells.Compression;
using Aspose.Cells;
using ZipFile = Aspose.Cells.Zip.ZipFile;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Zip;

namespace Aspose.Cells.Internal.Rendering.TrueType
{
    internal  class TTFont
    {
        public TTFont()
        {
        }
        /// <summary>
        /// Guards filling CharHeightCache and DiffCache. Lookups first try without it and repeat
        /// inside it, so only one thread reads a given zip entry.
        /// </summary>
        private static object gfontResourceReadLock = new object();
        /// <summary>
        /// Guards only the one-time load of the embedded font zip in ZipFontResource.
        /// </summary>
        private static object gfontResourceLoadLock = new object();
        /// <summary>
        /// Current DPI, read once when the type loads. Every pixel conversion here uses it, so a
        /// later DPI change is not seen.
        /// </summary>
        private static readonly float gDpi = DPIUtil.GetDPI();
        private static readonly float gStandardDpi = DPIUtil.StandardDpi;
        private bool mIsInternalFont = false;
        private static Zip.ZipFile gZipFontResource = null;
        /// <summary>
        /// Lazily loads the embedded zip with double-checked locking. The outer test skips the lock
        /// after the first load; the inner test stops a thread that waited on the lock from reading
        /// the resource a second time.
        /// </summary>
        private static Zip.ZipFile ZipFontResource
        {
            get
            {
                if (gZipFontResource == null)
                {
                    lock (gfontResourceLoadLock)
                    {
                        if (gZipFontResource == null)
                        {
                            gZipFontResource = ReadFontResource();
                        }
                    }
                }
                return gZipFontResource;
            }
        }
        /// <summary>
        /// Keyed by font name, size and numeric style. Holds the height byte, or -1 when the font
        /// has no .dat entry, so misses are remembered too.
        /// </summary>
        private static Hashtable CharHeightCache = new Hashtable();
        /// <summary>
        /// Keyed by .diff entry name. An empty array marks a font with no entry, so the zip is not
        /// searched again for it.
        /// </summary>
        private static Hashtable DiffCache = new Hashtable();

        private int mFontIndex = 0;
        public int FontIndex
        {
            get { return mFontIndex; }
            set { mFontIndex = value; }
        }

        protected string mFamilyName;

        FontMetrics mMetrics;
        public FontMetrics Metrics
        {
            get { return mMetrics; }
            set { mMetrics = value; }
        }
        /// <summary>字体名称</summary>
        public string FamilyName
        {
            get { return mFamilyName; }
            set { mFamilyName = value; }
        }
        /// <summary>字体子类型</summary>
        protected string mSubFamilyName;
        public string SubFamilyName
        {
            get { return mSubFamilyName; }
            set { mSubFamilyName = value; }
        }

        protected string mFullFontName;
        public string FullFontName
        {
            get { return mFullFontName; }
            set { mFullFontName = value; }
        }

        protected string mPostscriptName;
        public string PostscriptName
        {
            get { return mPostscriptName; }
            set { mPostscriptName = value; }
        }

        FontData mData;
        public FontData Data
        {
            get { return mData; }
            set { mData = value; }
        }

        protected TTGlyphHashtable mGlyphs;
        public TTGlyphHashtable Glyphs
        {
            get { return mGlyphs; }
            set { mGlyphs = value; }
        }
        protected System.Drawing.FontStyle mStyle;
        public System.Drawing.FontStyle Style
        {
            get { return mStyle; }
            set { mStyle = value; }
        }
        /// <summary> The em height of this font </summary>
        protected int mEmHeight;
        /// <summary> The ascent of this font </summary>
        protected int mAscent;
        /// <summary> The decent of this font </summary>
        protected int mDescent;

        public int UnitsPerEm
        {
            get { return mEmHeight; }
            set { mEmHeight = value; }
        }
        public int Ascent
        {
            get { return mAscent; }
            set { mAscent = value; }
        }
        public int Descent
        {
            get { return mDescent; }
            set { mDescent = value; }
        }

        public int Height
        {
            get
            {
                return mAscent + mDescent;
            }
        }

        /// <summary>
        /// Line gap in design units. Zero makes LineSpacingPoint fall back to the bounding box
        /// height.
        /// </summary>
        protected int mLineSpacing;

        /// <summary> The size of the strikeout </summary>
        protected int mStrikeoutSize;

        /// <summary> The postion of the strikeout </summary>
        protected int mStrikeoutPosition;

        /// <summary> The size of the superscript</summary>
        protected int mSuperscriptSize;

        /// <summary> The offset of the superscript </summary>
        protected int mSuperscriptOffset;

        /// <summary> The size of the subscript </summary>
        protected int mSubscriptSize;

        /// <summary> The offset of the subscript </summary>
        protected int mSubscriptOffset;

        /// <summary> 最小X值  </summary>
        protected int mXMin;

        private CMap mCmap;
        public int LineSpacing
        {
            get { return mLineSpacing; }
            set { mLineSpacing = value; }
        }

        /// <summary>
        /// Returns line spacing in points. It tries the stored line spacing first, then the
        /// bounding box height YMax - YMin, then the em height, and finally the font size itself
        /// when all of these are zero or negative.
        /// </summary>
        public float LineSpacingPoint(float fontSize)
        {
            if (LineSpacing != 0)
                return DesignUnitsToPoints(LineSpacing, fontSize);
            else
            {

                if ((YMax - YMin) > 0)
                    return DesignUnitsToPoints(YMax - YMin, fontSize);
                else if (EmHeight > 0)
                    return DesignUnitsToPoints(EmHeight, fontSize);
                else
                    return fontSize;
            }
        }
        public int StrikeoutSize
        {
            get { return mStrikeoutSize; }
            set { mStrikeoutSize = value; }
        }

        public float DescentPt(float fontSize)
        {
            return DesignUnitsToPoints(Descent, fontSize);
        }
        public int SuperscriptSize
        {
            get { return mSuperscriptSize; }
            set { mSuperscriptSize = value; }
        }
        public int SuperscriptOffset
        {
            get { return mSuperscriptOffset; }
            set { mSuperscriptOffset = value; }
        }
        public int SubscriptSize
        {
            get { return mSubscriptSize; }
            set { mSubscriptSize = value; }
        }
        public int SubscriptOffset
        {
            get { return mSubscriptOffset; }
            set { mSubscriptOffset = value; }
        }

        public int StrikeoutPosition
        {
            get { return mStrikeoutPosition; }
            set { mStrikeoutPosition = value; }
        }
        public int XMin
        {
            get { return mXMin; }
            set { mXMin = value; }
        }

        /// <summary>
        /// 字体的Map收集
        /// </summary>
        internal CMap Cmap
        {
            get { return mCmap; }
            set { mCmap = value; }
        }
        protected int mYMin;
        public int YMin
        {
            get { return mYMin; }
            set { mYMin = value; }
        }
        protected int mXMax;
        public int XMax
        {
            get { return mXMax; }
            set { mXMax = value; }
        }

        protected int mYMax;
        public int YMax
        {
            get { return mYMax; }
            set { mYMax = value; }
        }
        protected int mCapHeight;
        public int CapHeight
        {
            get { return mCapHeight; }
            set { mCapHeight = value; }
        }

        /// <summary>
        /// Maps a character code to the glyph's index in the font's own glyph numbering, which is
        /// how the hdmx width arrays and the loca table are indexed.
        /// </summary>
        public int CharCodeToGlyphIndex(int charCode)
        {
            return mGlyphs.FetchGlyph(charCode).OldGlyphIndex;
        }

        protected float mItalicAngle = 0;
        public float ItalicAngle
        {
            get { return mItalicAngle; }
            set { mItalicAngle = value; }
        }

        /// <summary>
        /// Advance width of one character in points, scaled by UnitsPerEm.
        /// </summary>
        public float GetCharWidthPoint(int c, float fontSizePt)
        {
            TTGlyph glyph = mGlyphs.FetchGlyph(c);
            return DesignUnitsToPoints(glyph.AdvanceWidth, fontSizePt);
        }

        public float GetCharWidthPixel(int c, float fontSizePt)
        {
            return PointToPixel(GetCharWidthPoint(c, fontSizePt));
        }

        /// <summary>
        /// Whole-pixel advance of one character at the font size rounded to 96 dpi pixels, then
        /// scaled from the standard DPI to the current DPI.
        /// </summary>
        public float GetCharAdjustedWidthPixel(int c, float fontSize)
        {
            int dpi = 96;
            // Point size to twips, then to pixels at 96 dpi, rounded to nearest. For 11 pt,
            // (11*20*96 + 720) / 1440 = 15.17, truncated to 15. The ~x + 1 negation is undone by
            // the minus in the call, so RequestFontMatrix receives +15.
            int pixelSize = (int)((fontSize * 20 * dpi + 720f) / 1440f);
            pixelSize = ~pixelSize + 1;
            return ScaleFromStandardDpiToCurrentDpi(RequestFontMatrix(-pixelSize, c, (int)fontSize).HoriAdvance);
        }

        /// <summary>
        /// Same as the overload above, but the passed style picks the Bold/Italic .diff correction
        /// table instead of the face's own Style.
        /// </summary>
        public float GetCharAdjustedWidthPixel(int c, float fontSize, FontStyle fontStyle)
        {
            int dpi = 96;
            int pixelSize = (int)((fontSize * 20 * dpi + 720f) / 1440f);
            pixelSize = ~pixelSize + 1;
            return ScaleFromStandardDpiToCurrentDpi(RequestFontMatrix(-pixelSize, c, (int)fontSize, fontStyle).HoriAdvance);
        }

        /// <summary>
        /// Sums advance widths in design units over the character codes that Int32CharUtil yields
        /// for the string. GetTextWidthPoint converts that total to points.
        /// </summary>
        public int GetTextWidth(string text)
        {
            int w = 0;
            var charArray = Int32CharUtil.Instance.StringToInt32CharArray(text);
            for (int i = 0; i < charArray.Length; i++)
            {
                TTGlyph glyph = mGlyphs.FetchGlyph(charArray[i].CharCode);
                w += glyph.AdvanceWidth;
            }
            return w;
        }

        /// <summary>
        /// Converts the adjusted pixel width back to points at the current DPI.
        /// </summary>
        public float GetTextAjustedWidthPoint(string text, float fontSize)
        {
            var width = GetTextAdjustedWidthPixel(text, fontSize);
            return PixelToPoint(width);
        }
        /// <summary>
        /// Adds whole-pixel HoriAdvance values at the 96 dpi pixel size of fontSize, so each
        /// character's rounding and .diff correction counts. The total is then scaled to the
        /// current DPI and rounded half up.
        /// </summary>
        public int GetTextAdjustedWidthPixel(string text, float fontSize)
        {
            int dpi = 96;
            int pixelSize = (int)((fontSize * 20 * dpi + 720f) / 1440f);
            pixelSize = ~pixelSize + 1;
            int w = 0;
            var charArray = Int32CharUtil.Instance.StringToInt32CharArray(text);
            foreach (var ch in charArray)
            {
                CharMatrix matrix = RequestFontMatrix(-pixelSize, ch.CharCode, (int)fontSize);
                w += matrix.HoriAdvance;
            }
            return (int)(ScaleFromStandardDpiToCurrentDpi(w) + 0.5);
        }



        public float GetTextWidthPoint(string text, float fontSize)
        {
            return DesignUnitsToPoints(GetTextWidth(text), fontSize);
        }

        /// <summary>
        /// Scales design units to points by fontSize / UnitsPerEm. With 2048 units per em at 12 pt
        /// the factor is 170.67, so 1024 units give 6 pt.
        /// </summary>
        public float DesignUnitsToPoints(float designUnits, float fontSize)
        {
            float factor = UnitsPerEm / fontSize;
            return designUnits / factor;
        }

        private static float PointToPixel(float point)
        {
            return point * gDpi / 72;
        }

        private static float PixelToPoint(float pixel)
        {
            return pixel * 72 / gDpi;
        }

        /// <summary>
        /// RequestFontMatrix results are in standard-DPI pixels; this rescales them to the DPI read
        /// at startup.
        /// </summary>
        private static float ScaleFromStandardDpiToCurrentDpi(float valueInStandardDpi)
        {
            return valueInStandardDpi * gDpi / gStandardDpi;
        }



        public int MaxAdvanceWidth
        {
            get { return mMaxAdvanceWidth; }
            set { mMaxAdvanceWidth = value; }
        }
        protected int mMaxAdvanceWidth = 0;

        protected ushort mFlag = 0;
        public ushort Flags
        {
            get { return mFlag; }
            set { mFlag = value; }
        }

        protected TableDirEntry mLoca;
        protected TableDirEntry mGlyf;
        protected HorizontalDeviceMetrics mHdmx;
        protected bool mIsLocaShort = false;
        protected HorizontalMetrics mHorizontalMetrics;
        internal HorizontalMetrics HorizontalMetrics
        {
            get { return mHorizontalMetrics; }
            set { mHorizontalMetrics = value; }
        }
        /// <summary>
        /// 以指定的DPI显示字体字型
        /// </summary>
        internal HorizontalDeviceMetrics Hdmx
        {
            get { return mHdmx; }
            set { mHdmx = value; }
        }
        internal bool IsLocaShort
        {
            get { return mIsLocaShort; }
            set { mIsLocaShort = value; }
        }

        internal TableDirEntry LocaTable
        {
            get { return mLoca; }
            set { mLoca = value; }
        }

        internal TableDirEntry GlyfTable
        {
            get { return mGlyf; }
            set { mGlyf = value; }
        }

        private bool mIsPrintPreview;

        internal bool IsPrintPreview
        {
            get
            {
                return this.mIsPrintPreview;
            }
            set
            {
                this.mIsPrintPreview = value;
            }
        }

        internal void SubsetFont(SortedIntegerList usedGlyphs)
        {
        }

        /// <summary>
        /// Uses the face's own Style, so the .diff correction follows the style this face was
        /// loaded with.
        /// </summary>
        internal CharMatrix RequestFontMatrix(int fontSize, int c, int originalSize)
        {
            return RequestFontMatrix(fontSize, c, originalSize, Style);
        }

        /// <summary>
        /// fontSize here is the pixel size per em, while originalSize is the point size truncated
        /// to an integer that selects rows of the .dat and .diff tables. Metrics are kept in units
        /// of 1/64 pixel until the final shifts turn HoriAdvance, ascender, descender and Height
        /// into whole pixels. MaxAdvance and the scales are left in their scaled form.
        /// </summary>
        internal CharMatrix RequestFontMatrix(int fontSize, int c, int originalSize, FontStyle requiredFontStyle)
        {
            CharMatrix matrix = new CharMatrix();

            int pixelSize = fontSize;
            int charSize = fontSize;

            // Clamping keeps the size within the ushort range that x_ppem and y_ppem store.
            if (pixelSize > ushort.MaxValue)
                pixelSize = ushort.MaxValue;
            if (charSize > ushort.MaxValue)
                charSize = ushort.MaxValue;

            // Shifting by 6 expresses sizes in 1/64 pixel. For example, 15 px becomes 960, and
            // (960 + 32) >> 6 rounds back to 15 for the ppem fields.
            pixelSize <<= 6;
            charSize <<= 6;

            int x_res, y_res;
            // Using the em size as the resolution makes the scales map design units straight to
            // 1/64 pixel.
            x_res = y_res = UnitsPerEm;

            int width = pixelSize;
            int height = charSize;

            matrix.x_scale = FontCalc.FT_DivFix(width, x_res);
            matrix.y_scale = FontCalc.FT_DivFix(height, y_res);
            matrix.x_ppem = (ushort)((width + 32) >> 6);
            matrix.y_ppem = (ushort)((height + 32) >> 6);
            // Descent is held as a positive distance and negated here. Its sign is dropped again
            // when it is converted to whole pixels below.
            matrix.ascender = FontCalc.FT_PIX_CEIL(FontCalc.FT_MulFix(Ascent, matrix.y_scale));
            matrix.descender = FontCalc.FT_PIX_FLOOR(FontCalc.FT_MulFix(-Descent, matrix.y_scale));
            matrix.Height = FontCalc.FT_PIX_ROUND(FontCalc.FT_MulFix(Height, matrix.y_scale));
            matrix.MaxAdvance = FontCalc.FT_PIX_ROUND(FontCalc.FT_MulFix(MaxAdvanceWidth, matrix.x_scale));

            int glyphIdx = CharCodeToGlyphIndex(c);
            int hAdvance;
            // hdmx widths are already whole pixels for a given ppem. A result of -1 means no
            // record matched, so the outline advance is scaled instead.
            int sizeFromHdmx = GetSizeFromHdmx(glyphIdx, fontSize, Hdmx);

            if (sizeFromHdmx > 0)
            {
                // Shifted to 1/64 pixel so both branches reach the rounding step in the same unit.
                hAdvance = sizeFromHdmx << 6;
            }
            else
            {
                TTGlyph glyph = Glyphs.FetchGlyph(c);

                hAdvance = glyph.AdvanceWidth;
                hAdvance = FontCalc.FT_MulFix(hAdvance, matrix.x_scale);
            }

            hAdvance = FontCalc.FT_PIX_ROUND(hAdvance);

            // Adding 63 before the shift rounds any remaining fraction up to the next whole pixel.
            matrix.HoriAdvance = (hAdvance + 63) >> 6;

            //ascii 32--127
            if(c <= 127 && c>=32)
            {
                // Only Bold and Italic choose a .diff table. Masking out Underline and Strikeout
                // keeps the entry name to one of the four styled names.
                FontStyle tmpStyle = requiredFontStyle & (FontStyle.Bold | FontStyle.Italic);
                byte[] bytes = this.FetchDiff(this.FamilyName, originalSize, tmpStyle);
                if (bytes != null && bytes.Length > 0)
                {
                    // Each size from 2 upward has 96 bytes, one per code 32 to 127. For 11 pt and
                    // 'A' (65) the index is 9 * 96 + 33 = 897. FetchDiff returns null for sizes
                    // below 2, so the row offset is never negative.
                    int diff = bytes[(originalSize - 2) * 96 + c - 32];
                    // Bytes of 128 and above are read as negative offsets, so 255 means -1.
                    if (diff >= 128)
                    {
                        diff -= 256;
                    }
                   
                    matrix.HoriAdvance += diff;
                }
            }

            //Fixed
            matrix.ascender = (matrix.ascender + 32) >> 6;
            // ascender and descender are rounded from 1/64 pixel to whole pixels. Height is then
            // rebuilt from them plus one pixel, replacing the value set earlier.
            matrix.descender = (Math.Abs(matrix.descender) + 32) >> 6;
            matrix.Height = matrix.ascender + matrix.descender + 1;
            return matrix;
        }

        /// <summary>
        /// Pixel size of a string in a named font at the current DPI. Width sums each character's
        /// HoriAdvance. Height is the tallest per-character height, taken from the .dat table when
        /// the size is covered and otherwise from line spacing in points.
        /// </summary>
        static internal Size GetTextSizePoint(string fontName, float fontSize, string value, FontStyle fs)
        {
            int dpi = 96;
            int pixelSize = (int)((fontSize * 20 * dpi + 720f) / 1440f);
            pixelSize = ~pixelSize + 1;
            var font = FontConfigsHelper.GetFontCache().FetchFont(fontName, fs, false);
            Size size = new Size();
            Int32Char[] int32CharArray = Int32CharUtil.Instance.StringToInt32CharArray(value);
            foreach(var ch in int32CharArray)
            {
                int c = ch.CharCode;
                CharMatrix matrix = font.RequestFontMatrix(-pixelSize, c, (int)fontSize);
                size.Width += matrix.HoriAdvance;
                int fontHeight = -1;
                // The height lookup does not depend on the character, so every pass gets the same
                // value. fs is passed as given, including Underline or Strikeout, which changes
                // the cache key.
                if (font.FetchCharHeight(font.FamilyName, (int)fontSize, fs, ref fontHeight))
                {
                    matrix.Height = (int)fontHeight;
                }
                else
                {
                    // Line spacing in points becomes pixels at the standard DPI with half-up
                    // rounding, the same unit as the widths.
                    matrix.Height = (int)(font.LineSpacingPoint(fontSize)  * gStandardDpi / 72 + 0.5);
                }                        
                if (size.Height < matrix.Height)
                {
                    size.Height = matrix.Height;
                }
            }

            // Both totals are in standard-DPI pixels here and are rescaled to the current DPI
            // together.
            size.Width = (int)(size.Width * gDpi / gStandardDpi + 0.5);
            size.Height = (int)(size.Height * gDpi / gStandardDpi + 0.5);

            return size;
        }

        /// <summary>
        /// Gives the pixel height stored for a font and point size in the font's .dat entry. It
        /// returns false when the size is outside 2 to 33 or the entry is missing. The first 32
        /// bytes cover regular sizes 2 to 33 and the next 32 bold ones, so bold 11 pt reads byte 11
        /// + 32 - 2 = 41; Italic has no rows of its own.
        /// </summary>
        internal bool FetchCharHeight(string fontname, int fontSize, FontStyle fontStyle, ref int height)
        {
            if (fontSize < 2 || fontSize > 33) return false;

            String charHeightKey = fontname + PalFormatter.IntToStr(fontSize) + PalFormatter.IntToStr((int)fontStyle);
            Object entry = CharHeightCache[charHeightKey];
            if (entry == null)
            {
                // Re-reading inside the lock lets a thread that waited use the value another
                // thread just stored, instead of opening the entry again.
                lock (gfontResourceReadLock)
                {
                    entry = CharHeightCache[charHeightKey];
                    if (entry == null)
                    {
                        String name = fontname + ".dat";
                        Zip.ZipEntry zipEntry = ZipFontResource.GetEntry(name);
                        if (zipEntry == null)
                        {
                            // A missing entry is cached as -1, so later calls return false without
                            // searching the zip.
                            height = -1;
                            CharHeightCache[charHeightKey] = height;
                            return false;
                        }
                        BinaryReader r = new BinaryReader(ZipFontResource.GetInputStream(zipEntry));
                        int offset = 0;
                        if ((fontStyle & FontStyle.Bold) != 0)
                            offset = 32;  //Bold 偏移量
                        byte[] chars = r.ReadBytes(64);
                        r.Close();
                        height = chars[fontSize + offset - 2];
                        CharHeightCache[charHeightKey] = height;
                    }
                    else
                    {
                        height = (int)entry;
                        if (height == -1)
                            return false;
                    }
                }
            }
            else
            {
                height = (int)entry;
                if (height == -1)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the whole .diff entry for a font and style, read once and cached. It gives an
        /// empty array when the zip has no such entry, and null when fontSize is outside 2 to 33.
        /// The size only gates the call; one array serves every size.
        /// </summary>
        internal byte[] FetchDiff(string fontName, int fontSize, FontStyle fontStyle)
        {
            if (fontSize < 2 || fontSize > 33) return null;

            String diffKey = GetDiffFileName(fontName, fontStyle);
            byte[] diff = (byte[])DiffCache[diffKey];
            if (diff == null)
            {
                lock (gfontResourceReadLock)
                {
                    diff = (byte[])DiffCache[diffKey];
                    if (diff == null)
                    {
                        Zip.ZipEntry zipEntry = ZipFontResource.GetEntry(diffKey);
                        if (zipEntry == null)
                        {
                            diff = new byte[0];
                            DiffCache[diffKey] = diff;
                            return diff;
                        }
                        BinaryReader r = new BinaryReader(ZipFontResource.GetInputStream(zipEntry));
                        // One Read may return fewer bytes than asked, so the loop repeats until
                        // the buffer is full. A read of zero ends it early and leaves the tail
                        // zeroed.
                        diff = new byte[(int)zipEntry.Size];
                        int total = 0;
                        while (total < diff.Length)
                        {
                            int read = r.Read(diff, total, diff.Length - total);
                            if (read <= 0)
                            {
                                break;
                            }
                            total += read;
                        }
                        r.Close();
                        DiffCache[diffKey] = diff;
                    }
                }
            }
            return diff;
        }

        /// <summary>
        /// Builds the zip entry name from the font name plus one of four style suffixes. Any other
        /// style combination yields the bare font name.
        /// </summary>
        static string GetDiffFileName(string fontName, FontStyle fontStyle)
        {
            string str = fontName;
            if (fontStyle == FontStyle.Regular)
            {
                str += "_Regular.diff";
            }
            else if (fontStyle == FontStyle.Bold)
            {
                str += "_Bold.diff";
            }
            else if (fontStyle == FontStyle.Italic)
            {
                str += "_Italic.diff";
            }
            else if (fontStyle == (FontStyle.Bold | FontStyle.Italic))
            {
                str += "_Bold, Italic.diff";
            }
            return str;
        }

        /// <summary>
        /// Scans the hdmx device records for one whose pixel size equals ppem and returns its
        /// stored width for the glyph. It returns -1 when no record matches or the glyph index is
        /// beyond that record's width list.
        /// </summary>
        static int GetSizeFromHdmx(int glyphIdx, int ppem, HorizontalDeviceMetrics hdmx)
        {
            DeviceRecord[] records = hdmx.Records;
            if (records != null && records.Length > 0)
            {
                foreach (DeviceRecord r in records)
                {
                    if (r.PixelSize == ppem)
                    {
                        if (glyphIdx < r.Widths.Length)
                        {
                            return r.Widths[glyphIdx];
                        }
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Byte count after the flags and glyph index of one composite component. The two arguments
        /// take 4 bytes as words or 2 as bytes. Then 2, 4 or 8 bytes follow for a single scale,
        /// separate x and y scales, or a 2x2 matrix. For example, words with x and y scales give 4
        /// + 4 = 8.
        /// </summary>
        static int GetChildGlyphLength(GlyphFlags flags)
        {
            int offset;
            if ((flags & GlyphFlags.ARG_1_AND_2_ARE_WORDS) != 0)
                offset = 4;
            else
                offset = 2;
            if ((flags & GlyphFlags.WE_HAVE_A_SCALE) != 0)
                offset += 2;
            else if ((flags & GlyphFlags.WE_HAVE_AN_X_AND_Y_SCALE) != 0)
                offset += 4;
            else if ((flags & GlyphFlags.WE_HAVE_A_TWO_BY_TWO) != 0)
                offset += 8;
            return offset;
        }
        /// <summary>
        /// Reads one character's glyph bounding box straight from the glyf table. The loca table is
        /// reloaded into mOldLocations on each call. The glyph's start and length then come from
        /// two neighbouring loca entries.
        /// </summary>
        private BBox GetBBox(char c, int xScale, int yScale)
        {
            BBox box = new BBox();
            using (Stream stream = Data.OpenStream())
            {
                BigEndianBinaryReader mReader = new BigEndianBinaryReader(stream);

                /*
                 * Read the loca table into an array of ints for random access of
                 * individual glyphs.
                 */
                mReader.BaseStream.Position = (LocaTable.Offset);
                if (mIsLocaShort)
                {
                    int n = LocaTable.Length / 2;
                    mOldLocations = new int[n];
                    for (int i = 0; i < n; i++)
                    {
                        // The short loca format stores offsets divided by two.
                        mOldLocations[i] = (mReader.ReadUInt16() * 2);
                    }
                }
                else
                {
                    int n = LocaTable.Length / 4;
                    mOldLocations = new int[n];
                    for (int i = 0; i < n; i++)
                    {
                        mOldLocations[i] = (mReader.ReadInt32());
                    }
                }

                int glyphIndex = CharCodeToGlyphIndex(c);

                // A glyph with no following loca entry or a negative offset gets an empty box. The
                // bound check makes glyphIndex + 1 a valid index for the length calculation.
                if (glyphIndex < 0 || glyphIndex + 1 >= mOldLocations.Length || mOldLocations[glyphIndex] < 0)
                {
                    return new BBox();
                }

                mReader.BaseStream.Position = (GlyfTable.Offset + mOldLocations[glyphIndex]);

                int glyphLen = 0;
                int next_index = glyphIndex + 1;

                // A zero length means the glyph has no outline, and the empty box at the end is
                // returned.
                glyphLen = mOldLocations[next_index] - mOldLocations[glyphIndex];

                next_index++;


                int remaining = glyphLen;
                short numberOfContours = mReader.ReadInt16();
                if (glyphLen > 0)
                {
                    // For a composite glyph the result is the unscaled header box. The loop only
                    // steps over components until one lacks MORE_COMPONENTS.
                    if (numberOfContours <= 0) // composite glyph
                    {

                        box.xMin = mReader.ReadInt16();
                        box.yMin = mReader.ReadInt16();
                        box.xMax = mReader.ReadInt16();
                        box.yMax = mReader.ReadInt16();

                        while (true)
                        {
                            GlyphFlags flags = (GlyphFlags)mReader.ReadUInt16();
                            remaining -= 2;
                            int glyphIdx = mReader.ReadUInt16();

                            byte[] arguments = mReader.ReadBytes(GetChildGlyphLength(flags));
                            remaining -= 2;
                            remaining -= arguments.Length;
                            // The last component may be followed by a 16-bit instruction length
                            // and that many bytes. Both are read past, along with any bytes still
                            // counted in remaining.
                            if ((flags & GlyphFlags.MORE_COMPONENTS) == 0)
                            {
                                if ((flags & GlyphFlags.WE_HAVE_INSTRUCTIONS) != 0)
                                {
                                    int instrLen = mReader.ReadUInt16();
                                    byte[] instructions = mReader.ReadBytes(instrLen);
                                }

                                if (remaining > 0)
                                {
                                    mReader.ReadBytes(remaining);
                                }
                                break;
                            }
                        }
                        return box;
                    }
                    else
                    {
                        // Steps back over numberOfContours because ReadOutLineFromSimpleGlyph
                        // reads the glyph header from its start.
                        mReader.BaseStream.Position -= 2;
                        return ReadOutLineFromSimpleGlyph(mReader, xScale, yScale);
                    }

                }
            }
            BBox rv = new BBox();
            return rv;
        }
        /// <summary>
        /// Receives one point array per contour from every simple glyph read on this instance;
        /// nothing here clears it.
        /// </summary>
        List<Point[]> pointShows = new List<Point[]>();
        /// <summary>
        /// Decodes a simple glyph's outline in order: contour end points, skipped instructions, one
        /// flag per point, then delta-coded x and y runs. Coordinates are scaled by xScale and
        /// yScale, and the returned box is recomputed from the scaled points rather than taken from
        /// the header. A header with no contours or decreasing contour ends returns the header box
        /// without reading any points.
        /// </summary>
        BBox ReadOutLineFromSimpleGlyph(BigEndianBinaryReader mReader, int xScale, int yScale)
        {
            BBox box = new BBox();
            int numberOfContours = mReader.ReadInt16();
            box.xMin = mReader.ReadInt16();
            box.yMin = mReader.ReadInt16();
            box.xMax = mReader.ReadInt16();
            box.yMax = mReader.ReadInt16();

            if (numberOfContours <= 0)
            {
                return box;
            }

            ushort[] endPtsOfContours = new ushort[numberOfContours];
            for (int i = 0; i < numberOfContours; i++)
            {
                endPtsOfContours[i] = mReader.ReadUInt16();
                if (i > 0 && endPtsOfContours[i] < endPtsOfContours[i - 1])
                {
                    return box;
                }
            }


            ushort instructionLength = mReader.ReadUInt16();
            byte[] instructions = new byte[instructionLength];
            for (int i = 0; i < instructionLength; i++)
            {
                instructions[i] = mReader.ReadByte();
            }

            int n = endPtsOfContours[endPtsOfContours.Length - 1];
            byte[] flags = new byte[n + 1];
            for (int j = 0; j <= n; j++)
            {
                flags[j] = mReader.ReadByte();
                // Flag bit 8 means the next byte is a repeat count for this flag. The j < n test
                // keeps repeats inside the flags array.
                if ((flags[j] & 8) != 0)
                {
                    byte flag = flags[j];
                    int repeat = mReader.ReadByte();
                    while (repeat > 0 && j < n)
                    {
                        j++;
                        flags[j] = flag;
                        repeat--;
                    }
                }
            }

            Point[] points = new Point[n + 1];

            int x = 0;
            for (int j = 0; j <= n; j++)
            {
                int dx = 0;
                byte flag = flags[j];
                // Bit 0x2 means a one-byte x delta whose sign comes from bit 0x10. Without 0x2,
                // bit 0x10 means x repeats the previous value; otherwise a signed 16-bit delta
                // follows.
                if ((flag & 0x2) != 0)
                {
                    dx = mReader.ReadByte();
                    if ((flag & (0x10)) == 0)
                        dx = -dx;
                }
                else if ((flag & (0x10)) == 0)
                {
                    dx = mReader.ReadInt16();
                }
                x += dx;
                points[j].X = FontCalc.FT_MulFix((x), xScale);

                flags[j] = (byte)(flag & ~(0x2 | 0x10));
            }

            // Y uses bits 0x4 and 0x20 the same way. x is reset and reused as the running y total,
            // while y holds each delta.
            x = 0;
            int y = 0;
            for (int j = 0; j <= n; j++)
            {
                y = 0;
                byte flag = flags[j];
                if ((flag & 0x4) != 0)
                {
                    y = mReader.ReadByte();
                    if ((flag & (0x20)) == 0)
                        y = -y;

                }
                else if ((flag & (0x20)) == 0)
                {
                    y = mReader.ReadInt16();
                }

                x += y;
                points[j].Y = FontCalc.FT_MulFix((x), yScale);

                flags[j] = (byte)(flag & ~(0x2 | 0x10));
            }

            // The box starts at the first point and widens to cover every scaled point.
            Point pt0 = points[0];

            box.xMax = pt0.X;
            box.xMin = pt0.X;

            box.yMin = pt0.Y;
            box.yMax = pt0.Y;

            foreach (Point pt in points)
            {
                if (pt.X > box.xMax)
                    box.xMax = pt.X;
                if (pt.X < box.xMin)
                    box.xMin = pt.X;
                if (pt.Y > box.yMax)
                    box.yMax = pt.Y;
                if (pt.Y < box.yMin)
                    box.yMin = pt.Y;
            }

            // Splits the points into contours. Each contour runs from the point after the previous
            // end up to its own end index, inclusive.
            int begIndex = 0;
            int curIndex;
            for (int i = 0; i < endPtsOfContours.Length; i++)
            {
                curIndex = endPtsOfContours[i];
                Point[] pts = new Point[curIndex - begIndex + 1];
                while (curIndex >= begIndex)
                {
                    pts[curIndex - begIndex] = points[curIndex];
              
                    curIndex--;
                }
                begIndex = endPtsOfContours[i] + 1;
                pointShows.Add(pts);
            }
            return box;
        }

        /// <summary>
        /// Read from the cmap, so mCmap must be set before this is used.
        /// </summary>
        public bool IsSymbolic
        {
            get
            {
                return mCmap.IsSymbolicFont;
            }
        }

        internal bool IsCff
        {
            get { return mIsCff; }
            set { mIsCff = value; }
        }

        internal bool IsCffTopDict
        {
            get { return mIsCffTopDict; }
            set { mIsCffTopDict = value; }
        }

        public int EmHeight
        {
            get
            {
                return mEmHeight;
            }
            set
            {
                mEmHeight = value;
            }
        }

        internal bool IsInternalFont
        {
            get { return mIsInternalFont; }
            set { mIsInternalFont = value; }
        }

        private bool mIsCff = false;
        private bool mIsCffTopDict = false;
        private int[] mOldLocations;

        /// <summary>
        /// Opens the embedded font zip. Its entries are named after font families: .dat holds
        /// height tables and .diff holds width corrections.
        /// </summary>
        private static Zip.ZipFile ReadFontResource()
        {
            Stream stream = PalSystem.FetchResourceStream("Aspose.Cells.font.zip");
            Zip.ZipFile rv = Zip.ZipFile.Read(stream);
            return rv;
        }
    }
}
