/*
 * Base class for chart text styles. The drawing font and the text color are taken from the source
 * object: a ChartFillFormat, a ChartAxisCollection, or otherwise the style source element. The
 * font is resolved on first use and cached, while the color is looked up on every call until
 * SetColor fixes it. The class owns the cached font and disposes it through the standard Dispose
 * pattern.
 */
using System;
using System.Diagnostics;
using System.Drawing;

internal abstract class TextStyleBase : IDisposable
{
    /// <summary>
    /// Cached on first GetFont or GetBaseFont call. Fonts given to SetFont are cached here too and
    /// are disposed with this object.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Font font;
    /// <summary>
    /// Stays true until SetColor; no member sets it back.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool useDefaultColor = true;
    [FieldFlag, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected object source;
    [FieldFlag, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected ChartElement styleSource;
    [FieldFlag, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected CollectionItem extraStyle;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected Color color;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected bool isLinked;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Aspose.Cells.Font cellFont;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected SolidPen layout;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected int depth;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected string label;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected bool disposed;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected DataPoint format;
    [BoolFlag(true)]
    internal abstract void ApplyStyle();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected ItemRole mode = ItemRole.Default;

    /// <summary>
    /// The font is resolved later, so styleSource must be non-null whenever source is neither a
    /// ChartFillFormat nor a ChartAxisCollection.
    /// </summary>
    internal TextStyleBase(ChartElement styleSource, object source, int depth)
    {
        this.styleSource = styleSource;
        this.source = source;
        this.depth = depth;
        this.isLinked = false;
        this.layout = new SolidPen();
    }

    /// <summary>
    /// A shadowed or filled layout returns a new Font at 70% of the cached size, e.g. 10pt becomes
    /// 7pt. That font is neither cached nor disposed here, so the caller owns it.
    /// </summary>
    internal Font GetFont()
    {
        if (this.font == null)
        {
            if (this.source is ChartFillFormat)
            {
                this.font = ((ChartFillFormat) this.source).GetTextFont().GetFont();
            }
            else if (this.source is ChartAxisCollection)
            {
                this.font = ((ChartAxisCollection) this.source).GetFont();
            }
            else
            {
                this.font = DrawingUtils.ToDrawingFont(this.styleSource.GetFont());
            }
        }
        if (this.GetLayout().Shadowed() || this.GetLayout().Filled())
        {
            return new Font(this.font.FontFamily, 0.7f * this.font.Size, this.font.Style);
        }
        return this.font;
    }

    internal void SetFont(Font value)
    {
        this.font = value;
    }

    /// <summary>
    /// Same resolution as GetFont but never scaled; always returns the cached font.
    /// </summary>
    internal Font GetBaseFont()
    {
        if (this.font == null)
        {
            if (this.source is ChartFillFormat)
            {
                this.font = ((ChartFillFormat) this.source).GetTextFont().GetFont();
            }
            else if (this.source is ChartAxisCollection)
            {
                this.font = ((ChartAxisCollection) this.source).GetFont();
            }
            else
            {
                this.font = DrawingUtils.ToDrawingFont(this.styleSource.GetFont());
            }
        }
        return this.font;
    }

    /// <summary>
    /// Default colors are not cached, so later changes in the source show on the next call.
    /// </summary>
    internal Color GetColor()
    {
        if (this.useDefaultColor)
        {
            if (this.source is ChartFillFormat)
            {
                return ((ChartFillFormat) this.source).GetTextFont().GetColor();
            }
            if (this.source is ChartAxisCollection)
            {
                return ((ChartAxisCollection) this.source).GetFontColor();
            }
            return this.styleSource.GetTextColor();
        }
        return this.color;
    }

    internal void SetColor(Color value)
    {
        this.useDefaultColor = false;
        this.color = value;
    }

    internal object GetSource()
    {
        return this.source;
    }

    public bool IsLinked()
    {
        return this.isLinked;
    }

    public void SetLinked(bool value)
    {
        this.isLinked = value;
    }

    public virtual Aspose.Cells.Font GetCellFont()
    {
        return this.cellFont;
    }

    public virtual void SetCellFont(Aspose.Cells.Font value)
    {
        this.cellFont = value;
    }

    /// <summary>
    /// Returns the SolidPen created in the constructor.
    /// </summary>
    public IRenderOptions GetLayout()
    {
        return this.layout;
    }

    public int GetDepth()
    {
        return this.depth;
    }

    public void SetDepth(int value)
    {
        this.depth = value;
    }

    internal string GetLabel()
    {
        return this.label;
    }

    internal void SetLabel(string value)
    {
        this.label = value;
    }

    internal ItemRole GetMode()
    {
        return this.mode;
    }

    internal void SetMode(ItemRole value)
    {
        this.mode = value;
    }

    public void Dispose()
    {
        this.DisposeResources(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The disposed flag makes repeated calls do nothing. The finalizer passes false, which skips
    /// the font.
    /// </summary>
    protected virtual void DisposeResources(bool disposing)
    {
        if (this.disposed)
        {
            return;
        }
        if (disposing)
        {
            if (this.font != null)
            {
                this.font.Dispose();
            }
        }
        this.disposed = true;
    }

    internal DataPoint GetFormat()
    {
        return this.format;
    }

    internal void SetFormat(DataPoint value)
    {
        this.format = value;
    }

    ~TextStyleBase()
    {
        this.DisposeResources(false);
    }

    internal CollectionItem GetExtraStyle()
    {
        return this.extraStyle;
    }

    internal void SetExtraStyle(CollectionItem value)
    {
        this.extraStyle = value;
    }
}
