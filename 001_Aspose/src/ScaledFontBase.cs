/*
 * Base for font descriptors built over a FontMetrics source. Create picks the concrete subtype.
 * The shared getters convert source metrics to a 1000-unit em scale through ToEmUnits and build a
 * style flag word. Two methods report when bold or italic must be simulated because the requested
 * style asks for it but the font lacks it. DisplayName is produced by the subclass's ComputeName
 * and cached.
 */
using System;
using System.Drawing;
using System.IO;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal abstract class ScaledFontBase : FontMetricsBase
{
    private FontStyle style;

    [FieldFlag]
    private FontMetrics font;

    private string displayName;

    private FontContext context;

    [BoolFlag(true)]
    internal abstract string GetFaceName();

    [BoolFlag(true)]
    protected abstract string ComputeName();

    internal abstract bool RequiresSyntheticStyle();

    protected ScaledFontBase(BlockStore store, FontMetrics font, FontStyle style, FontContext context) : base(store)
    {
        this.style = style;
        this.context = context;
        this.font = font;
    }

    /// <summary>
    /// Prefers the hint text and falls back to the source text, then applies one string
    /// replacement; if both texts are null, Replace throws NullReferenceException.
    /// </summary>
    protected string ResolveName()
    {
        string text = font.GetHintText();
        if (text == null)
        {
            text = font.GetSourceText();
        }
        return text.Replace(StringTable.Get(-301352415), StringTable.Get(-301246987));
    }

    [BoolFlag(true)]
    public virtual void WriteData(Stream stream)
    {
    }

    /// <summary>
    /// When useCmapTable is true, GlyphCmapTable is returned and embedSubset is ignored; the flag
    /// only reaches FontSubset.
    /// </summary>
    public static ScaledFontBase Create(BlockStore store, FontMetrics font, FontStyle style, FontContext context, bool useCmapTable, bool embedSubset)
    {
        if (useCmapTable)
        {
            return new GlyphCmapTable(store, font, style, context);
        }
        return new FontSubset(store, font, style, context, embedSubset);
    }

    /// <summary>
    /// Scales to 1000 units per base size, for example 1638 * 1000 / 2048 = 799.8, which rounds to
    /// 800. Math.Round rounds halves to even, so 0.5 becomes 0.
    /// </summary>
    protected int ToEmUnits(int value)
    {
        return (int)Math.Round((float)value * 1000f / (float)font.GetBaseSize());
    }

    /// <summary>
    /// Asking for Bold|Italic from a font whose own flags are Bold gives true here but false from
    /// NeedsBoldEmulation.
    /// </summary>
    public bool NeedsItalicEmulation()
    {
        if ((style & FontStyle.Italic) != 0)
        {
            return (font.GetStyleFlags() & FontStyle.Italic) == 0;
        }
        return false;
    }

    public bool NeedsBoldEmulation()
    {
        if ((style & FontStyle.Bold) != 0)
        {
            return (font.GetStyleFlags() & FontStyle.Bold) == 0;
        }
        return false;
    }

    [BoolFlag(true)]
    public string DisplayName
    {
        get
        {
            // A null result from ComputeName is not cached, so it is recomputed on each read.
            if (displayName == null)
            {
                displayName = ComputeName();
            }
            return displayName;
        }
    }

    public int GetAscent()
    {
        return -ToEmUnits(font.GetRightBearing());
    }

    public int GetDescent()
    {
        return ToEmUnits(font.GetLeftBearing());
    }

    public int GetLeading()
    {
        return ToEmUnits(font.GetMaxHeight());
    }

    public int GetStyleFlags()
    {
        // 32 is always set, 64 is added for an italic font and 262144 for a bold one; a bold,
        // upright font gives 262176.
        return 32 | (((font.GetStyleFlags() & FontStyle.Italic) != 0) ? 64 : 0) | (((font.GetStyleFlags() & FontStyle.Bold) != 0) ? 262144 : 0);
    }

    /// <summary>
    /// The width and height are differences of source metrics, each converted separately through
    /// ToEmUnits.
    /// </summary>
    public RectangleF GetBounds()
    {
        return new RectangleF(ToEmUnits(font.GetWeight()), ToEmUnits(font.GetOffsetX()), ToEmUnits(font.GetOffsetY() - font.GetWeight()), ToEmUnits(font.GetMaxWidth() - font.GetOffsetX()));
    }

    public float GetEmSize()
    {
        return font.GetScaleFactor();
    }

    internal override GraphicsUnitKind Unit()
    {
        return GraphicsUnitKind.Font;
    }

    internal FontContext GetContext()
    {
        return context;
    }

    internal virtual int GetIndex()
    {
        return -1;
    }

    internal FontMetrics GetFont()
    {
        return font;
    }

    /// <summary>
    /// Metrics read after this call use the new font, but a DisplayName already cached stays as it
    /// was.
    /// </summary>
    internal void SetFont(FontMetrics value)
    {
        font = value;
    }
}
