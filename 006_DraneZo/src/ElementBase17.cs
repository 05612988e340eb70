/*
 * Wraps a font's render metrics as a layout element. Every dimension getter goes through
 * ToMilliseconds, so all of them share one scale taken from the metrics' Width. The style checks
 * compare the style that was requested with the style the metrics' Pen flags provide. Create picks
 * the concrete subclass from the architecture kind.
 */
using System.IO;

internal abstract class ElementBase17 : LayoutElementBase
{
    private FontStyle3 requestedStyle;

    protected IRenderSettings metrics;

    private ArchitectureKind kind;

    protected string label;

    private bool isDirty;

    [System.Runtime.CompilerServices.SpecialName]
    internal override BrushCategory GetKind()
    {
        return BrushCategory.Font;
    }

    protected ElementBase17(DocumentContext5 document, FontStyle3 pdfSettings, IRenderSettings fontProvider, ArchitectureKind type)
        : base(document)
    {
        requestedStyle = pdfSettings;
        metrics = fontProvider;
        kind = type;
    }

    public virtual void Save(Stream stream)
    {
    }

    /// <summary>
    /// Kinds ordered after Cff are accepted only when they are Type1, which gets a MirroredWriter.
    /// Any kind at or below Cff gets a ProductInfo, and that is the only path that uses the holder.
    /// </summary>
    public static ElementBase17 Create(DocumentContext5 document, FontStyle3 style, IRenderSettings settings, ArchitectureKind type, ValueHolder holder)
    {
        if (type > ArchitectureKind.Cff)
        {
            if (type != ArchitectureKind.Type1)
            {
                throw new System.InvalidOperationException(StringTable5.Lookup(-845090788));
            }
            return new MirroredWriter(document, style, settings, type);
        }
        return new ProductInfo(document, style, settings, type, holder);
    }

    /// <summary>
    /// Multiplies by 1000 and divides by the metrics' Width using integer division, so fractions
    /// are truncated: 512 with a Width of 2048 gives 250. A Width of zero throws.
    /// </summary>
    protected int ToMilliseconds(int value)
    {
        return value * 1000 / metrics.Width();
    }

    /// <summary>
    /// True only when Italic was requested but the metrics' Pen flags lack it; IsFillHidden makes
    /// the same test for Bold.
    /// </summary>
    public bool IsStrokeHidden()
    {
        if ((requestedStyle & FontStyle3.Italic) != 0)
        {
            return (metrics.Pen() & FontStyle3.Italic) == 0;
        }
        return false;
    }

    public bool IsFillHidden()
    {
        if ((requestedStyle & FontStyle3.Bold) != 0)
        {
            return (metrics.Pen() & FontStyle3.Bold) == 0;
        }
        return false;
    }

    public string GetLabel2()
    {
        return label;
    }

    public int GetLeftOffset()
    {
        return -ToMilliseconds(metrics.RightMargin());
    }

    public int GetWidth()
    {
        return ToMilliseconds(metrics.LeftMargin());
    }

    public int GetHeight()
    {
        return ToMilliseconds(metrics.Leading());
    }

    public int GetStyleFlags()
    {
        // Starts at 32, adds 0x40 for Italic and 0x40000 for Bold, so a face with both yields
        // 0x40060.
        int flags = 32;
        flags = (((metrics.Pen() & FontStyle3.Italic) != 0) ? (flags | 0x40) : flags);
        return (((metrics.Pen() & FontStyle3.Bold) != 0) ? (flags | 0x40000) : flags);
    }

    public System.Drawing.RectangleF GetBounds()
    {
        // Width and height subtract Left and Top before scaling, so they span from the origin to
        // Weight and Size.
        return new System.Drawing.RectangleF
        {
            X = ToMilliseconds(metrics.Left()),
            Y = ToMilliseconds(metrics.Top()),
            Width = ToMilliseconds(metrics.Weight() - metrics.Left()),
            Height = ToMilliseconds(metrics.Size() - metrics.Top())
        };
    }

    public float GetStrokeWidth()
    {
        return metrics.StrokeWidth();
    }

    internal ArchitectureKind GetKind2()
    {
        return kind;
    }

    internal bool GetIsDirty()
    {
        return isDirty;
    }

    internal void SetIsDirty(bool value)
    {
        isDirty = value;
    }

    protected string GetDisplayName()
    {
        string text = metrics.Subject();
        if (text == null)
        {
            text = metrics.Title().Replace(StringTable5.Lookup(-844756260), StringTable5.Lookup(-845090768));
        }
        return text;
    }
}
