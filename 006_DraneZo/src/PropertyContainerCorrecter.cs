/*
 * Adapts font table data into the metric getters and setters of a series model, and adds a few
 * small helpers used around it. ChartSeriesAdapter reads the table registry from an OpenTypeFont
 * once, in its constructor. It then answers width, ascent, descent, kerning and bounding-box
 * queries from whichever tables are present, falling back to zero, to another getter, or to 1000
 * units when a table is absent. ScaledBounds pairs a pixel rectangle with a resolution and
 * converts its size to other units. The remaining classes change how a page refresh, child
 * validation and a cache's fullness check behave.
 */
using System;

/// <summary>
/// Most widths are divided by GetZOrder, which puts raw table advances on a per-unit scale before
/// font size is applied.
/// </summary>
internal sealed class ChartSeriesAdapter : SeriesModel
{
    private ComponentRegistry3 tables;
    private BoundingBox2 boundingBox;
    private AffineMatrix6 fontMatrix;

    private ComponentRecord2 cmapRecord;
    private OpenTypeFont font;
    /// <summary>
    /// Two separate lock objects, so lazily building the bounding box and building the matrix never
    /// wait on each other.
    /// </summary>
    private object boundingBoxLock = new object();
    private object fontMatrixLock = new object();

    /// <summary>
    /// Only the first record returned by FindRecords(3, 1) is kept. cmapRecord stays null when the
    /// registry or its menu is null, or when no record matches.
    /// </summary>
    internal ChartSeriesAdapter(OpenTypeFont az_0)
    {
        this.font = az_0;
        this.tables = az_0.GetTables();
        if (this.tables != null)
        {
            if (this.tables.GetMenu() != null)
            {
                ComponentRecord2[] fonts = this.tables.GetMenu().FindRecords(3, 1);
                if (fonts != null && fonts.Length > 0)
                    this.cmapRecord = fonts[0];
            }
        }
    }

    /// <summary>
    /// Returns 0 for character 0, when there is no record, or when the clipboard table is absent.
    /// Example: an advance of 500 with GetZOrder 1000 gives 0.5.
    /// </summary>
    internal double MeasureCharWidth(char chr)
    {
        if (this.cmapRecord != null && chr != 0 && this.tables.GetClipboard() != null)
        {
            int index = (int)this.cmapRecord.Translate(chr);
            return (double)this.tables.GetClipboard().GetRanges().GetItem(index).GetAdvance() / (double)this.GetZOrder();
        }
        return 0d;
    }

    /// <summary>
    /// For a SymbolKey, a single range entry means every glyph gets entry 0's advance. Otherwise an
    /// index inside the ranges uses its own advance, and an index past them but below the glyph
    /// count uses the default advance. Example: 3 entries, raw value 5, glyph count 10 gives the
    /// default advance. With no clipboard table, the cursor table's maximum advance is used. Other
    /// glyph types go to the base class.
    /// </summary>
    public override double MeasureAngle(GlyphInfo cl_0)
    {
        if (cl_0 is SymbolKey)
        {
            SymbolKey cidCl_1 = (SymbolKey)cl_0;

            double res_2 = 0d;
            if (this.tables.GetClipboard() != null && this.tables.GetClipboard().GetRanges().GetCount() == 1)
                res_2 = this.tables.GetClipboard().GetRanges().GetItem(0).GetAdvance();

            else if (this.tables.GetClipboard() != null)
            {
                if (cidCl_1.GetRawValue() <= this.tables.GetClipboard().GetRanges().GetCount() - 1)
                    res_2 = this.tables.GetClipboard().GetRanges().GetItem((int)cidCl_1.GetRawValue()).GetAdvance();
                else if (cidCl_1.GetRawValue() < this.tables.GetJournal().GetGlyphCount())
                    res_2 = this.tables.GetClipboard().GetDefaultAdvance();
            }
            else if (this.tables.GetCursor() != null)
            {

                res_2 = this.tables.GetCursor().GetAdvanceWidthMax();
            }
            return res_2;
        }
        return base.MeasureAngle(cl_0);
    }

    /// <summary>
    /// An unknown glyph throws before anything is stored. The width is then also written to the
    /// fallback font, so both report the same value.
    /// </summary>
    public override void SetAngle(GlyphInfo cl_0, double width_1)
    {
        int ind_2 = CellHelper.GetSeriesIndex(this.font, cl_0);
        if (ind_2 < 0)
        {
            throw ExceptionHelper2.CreateException(typeof(InvalidSeriesException), ErrorInfo5.Create(KnownKeys.SecondaryKey.GetCode(), KnownKeys.SecondaryKey.GetMessage(), Array.Empty<object>()));
        }
        CellHelper.TrySetCellValue(this.font, ind_2, width_1);
        if (this.font.GetFallbackFont() != null)
        {
            this.font.GetFallbackFont().FontSet().SetAngle(cl_0, width_1);
        }
    }
    /// <summary>
    /// Widths are summed in thousandths of the unit scale and then multiplied by fontSize/1000.
    /// Example: advance 600 at 1000 units gives 600, and font size 12 gives 7.2. Characters without
    /// a glyph add nothing, and a missing menu table yields 0.
    /// </summary>
    public override double GetNamedValue(string str_0, double fontSize_1)
    {
        double width_2 = 0d;
        if (this.tables.GetMenu() != null)
        {
            for (int i = 0; i < str_0.Length; i++)
            {
                GlyphInfo cl_3 = this.font.Encoding().GetGlyph(str_0[i]);
                if (cl_3 != null)
                {
                    width_2 += this.MeasureAngle(cl_3) / this.GetZOrder() * 1000;
                }
            }
        }
        return width_2 * fontSize_1 / 1000;
    }

    /// <summary>
    /// Same sum as GetNamedValue but taking code points, without the intermediate scaling by 1000;
    /// the result for equal input is the same.
    /// </summary>
    public double SumIndices(uint[] unicodes_0, double fontSize_1)
    {
        double width_2 = 0d;
        if (this.tables.GetMenu() != null)
        {
            for (int i = 0; i < unicodes_0.Length; i++)
            {
                GlyphInfo cl_3 = this.font.Encoding().GetGlyph(unicodes_0[i]);
                if (cl_3 != null)
                {
                    width_2 += this.MeasureAngle(cl_3) / this.GetZOrder();
                }
            }
        }

        return width_2 * fontSize_1;
    }

    /// <summary>
    /// Ascent from the cursor table, or 0 without it.
    /// </summary>
    public override double GetX()
    {
        if (this.tables.GetCursor() != null)
        {
            double raiseCoeff_1 = this.tables.GetCursor().GetAscent();

            return raiseCoeff_1;
        }
        else
            return 0;
    }

    /// <summary>
    /// The value is cast to short, so any fraction is dropped. Without a cursor table this does
    /// nothing.
    /// </summary>
    public override void SetX(double value)
    {
        if (this.tables.GetCursor() != null)
        {
            this.tables.GetCursor().SetAscent((short)value);
        }
    }

    /// <summary>
    /// Descent from the cursor table, or 0 without it; GetHeight falls back to this.
    /// </summary>
    public override double GetWidth()
    {
        if (this.tables.GetCursor() != null)
        {
            double lrc = this.tables.GetCursor().GetDescent();
            return lrc;
        }
        else
            return 0;
    }

    public override void SetWidth(double value)
    {
        if (this.tables.GetCursor() != null)
        {
            this.tables.GetCursor().SetDescent((short)value);
        }
    }

    /// <summary>
    /// Prefers the theme table's base scale and falls back to the ascent from GetX.
    /// </summary>
    public override double GetY()
    {
        if (this.tables.GetTheme() != null)
        {
            double raiseCoeff_1 = this.tables.GetTheme().GetBaseScale();
            return raiseCoeff_1;
        }
        else
            return this.GetX();
    }

    public override void SetY(double value)
    {
        if (this.tables.GetTheme() != null)
            this.tables.GetTheme().SetBaseScale((short)value);
    }

    /// <summary>
    /// Prefers the theme table's base offset and falls back to the descent from GetWidth.
    /// </summary>
    public override double GetHeight()
    {
        if (this.tables.GetTheme() != null)
        {
            double raiseCoeff_1 = this.tables.GetTheme().GetBaseOffset();
            return raiseCoeff_1;
        }
        else
            return this.GetWidth();
    }

    public override void SetHeight(double value)
    {
        if (this.tables.GetTheme() != null)
            this.tables.GetTheme().SetBaseOffset((short)value);
    }

    /// <summary>
    /// Line gap from the cursor table; GetLeading falls back to this.
    /// </summary>
    public override double GetRotation()
    {
        if (this.tables.GetCursor() != null)
        {
            double lls = this.tables.GetCursor().GetLineGap();
            return lls;
        }
        else
            return 0;
    }

    public override double GetLeading()
    {
        if (this.tables.GetTheme() != null)
        {
            double lls = this.tables.GetTheme().GetBaseAdvance();
            return lls;
        }
        else
            return this.GetRotation();
    }

    /// <summary>
    /// Double-checked locking builds the box once. Without a timer table the box is all zeros.
    /// Later edits to the timer table are not reflected after the first call.
    /// </summary>
    public override BoundingBox2 GetFill()
    {
        if (this.boundingBox == null)
        {
            lock (this.boundingBoxLock)
            {
                if (this.boundingBox == null)
                {
                    this.boundingBox = this.tables.GetTimer() != null ? new BoundingBox2((double)this.tables.GetTimer().GetShiftA(), (double)this.tables.GetTimer().GetShiftB(),
                    (double)this.tables.GetTimer().GetLimit(), (double)this.tables.GetTimer().GetBound()) : new BoundingBox2(0d, 0d, 0d, 0d);

                }
            }
        }
        return this.boundingBox;
    }

    /// <summary>
    /// The matrix scales both axes by 1/GetZOrder; with 2048 units each scale is about 0.000488. It
    /// is cached, so a SetZOrder after the first call does not change it.
    /// </summary>
    public override AffineMatrix6 GetStroke()
    {
        if (this.fontMatrix == null)
        {
            lock (this.fontMatrixLock)
            {
                if (this.fontMatrix == null)
                {
                    this.fontMatrix = new AffineMatrix6(new double[] { 1d / this.GetZOrder(), 0, 0, 1d / this.GetZOrder(), 0, 0 });
                }
            }
        }
        return this.fontMatrix;
    }

    /// <summary>
    /// Kerning pairs held by this model take priority. Otherwise the network table's kerning
    /// answers, and with neither the distance is 0.
    /// </summary>
    public override double Distance(GlyphInfo cl1_0, GlyphInfo cl2_1)
    {
        if (this.pairs.Count > 0)
            return base.Distance(cl1_0, cl2_1);
        else if (this.tables.GetNetwork() != null && this.tables.GetNetwork().GetKerning().pairs.Count > 0)
            return this.tables.GetNetwork().GetKerning().Distance(cl1_0, cl2_1);
        else
            return 0;
    }

    /// <summary>
    /// 1000 is the unit count assumed when there is no timer table.
    /// </summary>
    public override uint GetZOrder()
    {
        if (this.tables.GetTimer() == null)
            return 1000;
        else
        {
            uint resultValue = this.tables.GetTimer().GetWidth();
            return resultValue;
        }
    }

    public override void SetZOrder(uint value)
    {
        ComponentRegistry3 cidFont_1 = this.tables;
        if (cidFont_1.GetTimer() != null)
        {
            cidFont_1.GetTimer().SetWidth(value);
        }
    }

    /// <summary>
    /// SymbolKeys hash by raw value, so two keys with the same raw value get the same key.
    /// </summary>
    internal override int GetKey(GlyphInfo str_0)
    {
        if (str_0 is SymbolKey)
        {
            SymbolKey cidCl_1 = (SymbolKey)str_0;

            return cidCl_1.GetRawValue().GetHashCode();
        }
        else
            return str_0.GetHashCode();
    }
}

internal abstract class ProcessorBase3 : PageElementHandler
{
    /// <summary>
    /// A top node whose frame is a TargetWrapper is released before the base refresh runs.
    /// </summary>
    public override void RefreshPage(HostObject starter_0, IDocumentModel2 dictE_1)
    {
        HostObject dict_2 = dictE_1.PeekNode();
        if (dict_2 != null)
        {
            if (dict_2.GetFrame() is TargetWrapper)
                dict_2.Release();
        }
        base.RefreshPage(starter_0, dictE_1);
    }

    /// <summary>
    /// Only BindableNode and Exporter containers receive the child; for any other container nothing
    /// is appended, yet attr_0 is still returned.
    /// </summary>
    private VisitableNode2 AppendToContainer(VisitableNode2 attr_0, TreeNode18 container_1)
    {
        TreeNode18 cons_2 = container_1;
        if (cons_2 is BindableNode)
        {
            ((BindableNode)container_1).AppendChild(attr_0);
        }
        else if (container_1 is Exporter)
        {
            ((Exporter)container_1).AppendChild(attr_0);
        }
        return attr_0;
    }
}

/// <summary>
/// Immutable pixel rectangle plus resolution. Dimensions are never recomputed after construction.
/// </summary>
internal sealed class ScaledBounds
{
    private readonly int left;
    private readonly int top;
    private readonly int width;
    private readonly int height;
    private double dpiX;
    private double dpiY;
    private bool isDefaultDpi;

    private ScaledBounds(int lfxPixel_0, int lfyPixel_1, int pixelWidth_2, int pixelHeight_3, double horzRes_4, double vertRes_5)
    {
        this.left = lfxPixel_0;
        this.top = lfyPixel_1;
        this.width = pixelWidth_2;
        this.height = pixelHeight_3;
        this.dpiX = horzRes_4;
        this.dpiY = vertRes_5;
        // If either resolution is zero, both axes are reset to 96 and the instance is flagged as
        // default. Example: (300, 0) becomes (96, 96).
        if (horzRes_4 == 0 || vertRes_5 == 0)
        {
            this.isDefaultDpi = true;
            this.dpiX = 96;
            this.dpiY = 96;
        }
    }


    public static ScaledBounds Empty()
    {
        return new ScaledBounds(0, 0, 0, 0, 0, 0);
    }

    public static ScaledBounds CreateWithDpi(int pixelWidth_0, int pixelHeight_1, double horzResolution_2, double vertResolution_3)
    {
        return new ScaledBounds(0, 0, pixelWidth_0, pixelHeight_1, horzResolution_2, vertResolution_3);
    }

    public static ScaledBounds FromCorners(int llxPixel_0, int llyPixel_1, int urxPixel_2, int uryPixel_3, double horzResolution_4, double vertResolution_5)
    {
        // Size comes from corner differences. Example: corners (10, 20) and (110, 70) give 100 by
        // 50.
        int pixelWidth_6 = urxPixel_2 - llxPixel_0;
        int pixelHeight_7 = uryPixel_3 - llyPixel_1;
        return new ScaledBounds(llxPixel_0, llyPixel_1, pixelWidth_6, pixelHeight_7, horzResolution_4, vertResolution_5);
    }

    public static ScaledBounds FromCornersScaled(int llxPixel_0, int llyPixel_1, int urxPixel_2, int uryPixel_3, int lfxPagePoints_4, int lfyPagePoints_5)
    {
        int pixelWidth_6 = urxPixel_2 - llxPixel_0;
        int pixelHeight_7 = uryPixel_3 - llyPixel_1;
        // Resolution is pixels divided by the page extent converted with EmuToInches. A zero
        // extent yields 0 here, which the constructor then replaces with the 96 default.
        double horzRes_8 = (lfxPagePoints_4) != 0 ? pixelWidth_6 / UnitConversion.EmuToInches(lfxPagePoints_4) : 0;
        double vertRes_9 = (lfyPagePoints_5) != 0 ? pixelHeight_7 / UnitConversion.EmuToInches(lfyPagePoints_5) : 0;
        return new ScaledBounds(llxPixel_0, llyPixel_1, pixelWidth_6, pixelHeight_7, horzRes_8, vertRes_9);
    }

    public int GetLeft()
    {
        return this.left;
    }

    public int GetTop()
    {
        return this.top;
    }

    /// <summary>
    /// Right and bottom are derived from origin plus size rather than stored.
    /// </summary>
    public int GetRight()
    {
        return this.GetLeft() + this.GetWidth();
    }

    public int GetBottom()
    {
        return this.GetTop() + this.GetHeight();
    }

    public int GetWidth()
    {
        return this.width;
    }

    public int GetHeight()
    {
        return this.height;
    }

    public double GetDpiX()
    {
        return this.dpiX;
    }

    public double GetDpiY()
    {
        return this.dpiY;
    }

    public bool IsDefaultDpi()
    {
        return this.isDefaultDpi;
    }

    /// <summary>
    /// Converts the pixel width to points using the horizontal resolution.
    /// </summary>
    public double GetScaledWidth()
    {
        double pagePoints_1 = UnitConversion.PixelsToPointsAtDpi(this.width, this.dpiX);
        return pagePoints_1;
    }

    public double GetScaledHeight()
    {
        double pagePoints_1 = UnitConversion.PixelsToPointsAtDpi(this.height, this.dpiY);
        return pagePoints_1;
    }

    /// <summary>
    /// Rounds the point width through PointsToRoundedEmu.
    /// </summary>
    public int GetRoundedWidth()
    {
        return UnitConversion.PointsToRoundedEmu(this.GetScaledWidth());
    }

    public int GetRoundedHeight()
    {
        return UnitConversion.PointsToRoundedEmu(this.GetScaledHeight());
    }

    /// <summary>
    /// Passes the raw pixel width and horizontal resolution to InchesToRoundedTwipsAtDpi.
    /// </summary>
    public int GetPixelWidth()
    {
        int pixels_1 = UnitConversion.InchesToRoundedTwipsAtDpi(this.GetWidth(), this.GetDpiX());
        return pixels_1;
    }

    public int GetPixelHeight()
    {
        int pixels_1 = UnitConversion.InchesToRoundedTwipsAtDpi(this.GetHeight(), this.GetDpiY());
        return pixels_1;
    }

    /// <summary>
    /// Uses raw pixel size only; position and resolution are ignored.
    /// </summary>
    public System.Drawing.Size ToSize()
    {
        System.Drawing.Size value_1 = new System.Drawing.Size(this.width, this.height);
        return value_1;
    }

}

[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Protected)]
internal abstract class ExcludingFilterBase : VisitableNode2
{
    /// <summary>
    /// Children of type RenderProcessorBase skip the base validation; all others are validated by
    /// the base class.
    /// </summary>
    protected override void ValidateChild(TreeNode18 cont_0)
    {
        if (!(cont_0 is RenderProcessorBase))
        {
            base.ValidateChild(cont_0);
        }
    }
}

internal sealed class ThresholdCollectionFilter : ResourceRegistry.GuardedCache<IFontHost, FontResourceRegistry>
{
    /// <summary>
    /// Defaults to 50 entries until SetThreshold changes it.
    /// </summary>
    private int maxCachedElements = 50;
    public ThresholdCollectionFilter(ResourceRegistry hasht_0) : base(hasht_0)
    {
    }
    /// <summary>
    /// The value is not checked; a threshold of 0 or less makes the cache report full at any size.
    /// </summary>
    public void SetThreshold(int maximumCachedElements_0)
    {
        this.maxCachedElements = maximumCachedElements_0;
    }
    protected override bool IsFull(SynchronizedDictionary<IFontHost, FontResourceRegistry> hasht_0)
    {
        // Full once the count reaches the threshold. Example: with a threshold of 50, 50 entries
        // already count as full.
        bool result_1 = hasht_0.Count >= this.maxCachedElements;
        return result_1;
    }

}
