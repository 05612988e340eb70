/*
 * Holds the drawable pieces of a fill and turns them into GDI+ brushes, while the fill kind lives
 * in the wrapped LineFormatBase. Kind 3 means a path gradient, 5 a hatch and 4 a texture; any
 * other kind draws solid white. The gradient and texture objects are created lazily by the Ensure
 * methods and the Brush and Pattern properties. The hatch brush appears only through SetHatch or
 * CopyFrom. CreateBrush and ReleaseBrush both branch on the current kind, so a brush should be
 * released before that kind changes. Dispose releases only the texture.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class FillFormat2 : IBrushSource, IDisposable {
    /// <summary>
    /// The fill kind is read from here by every switch in this class and written by SetHatch.
    /// </summary>
    [FieldFlag]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private LineFormatBase fill;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private HatchBrushWrapper hatchBrush;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private PictureFill2 texture;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private hsh pathGradient;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private CellColor2 gradient;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private CellColor2 transform;

    /// <summary>
    /// Guards against a second Dispose2 call.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool disposed;

    internal FillFormat2(LineFormatBase fill) {
        this.fill = fill;
    }

    /// <summary>
    /// Null until SetHatch or CopyFrom supplies a brush.
    /// </summary>
    internal HatchBrushWrapper GetHatchBrush() {
        return this.hatchBrush;
    }

    public CellColor2 Gradient {
        get {
            return this.gradient;
        }
        set {
            this.gradient = value;
        }
    }

    public CellColor2 Transform {
        get {
            return this.transform;
        }
        set {
            this.transform = value;
        }
    }

    internal hsh EnsurePathGradient() {
        if (this.pathGradient == null) {
            this.pathGradient = new hsh();
        }

        return this.pathGradient;
    }

    internal PictureFill2 EnsureTexture() {
        if (this.texture == null) {
            this.texture = new PictureFill2();
        }

        return this.texture;
    }

    /// <summary>
    /// Returns the same lazily created object as EnsurePathGradient.
    /// </summary>
    public bcq Brush {
        get {
            if (this.pathGradient == null) {
                this.pathGradient = new hsh();
            }

            return this.pathGradient;
        }
    }

    /// <summary>
    /// Returns the same lazily created object as EnsureTexture.
    /// </summary>
    public wa Pattern {
        get {
            if (this.texture == null) {
                this.texture = new PictureFill2();
            }

            return this.texture;
        }
    }

    public void SetHatch(Color color1, Color color2, HatchStyle hatchStyle) {
        // The kind is switched to hatch so that CreateBrush and Reset take the hatch branch and
        // find this brush.
        this.fill.acpr((ChartLayoutOption)5);
        this.hatchBrush = new HatchBrushWrapper(hatchStyle, color1, color2);
    }

    internal ChartLayoutOption GetFillType() {
        return this.fill.acpu();
    }

    internal System.Drawing.Brush CreateBrush(Rectangle rectangle) {
        // The rectangle becomes a path and is drawn with no flag, full brightness and wrap mode 0.
        var graphicsPath = new GraphicsPath();
        graphicsPath.AddRectangle(rectangle);
        return this.CreateBrush(graphicsPath, false, 1f, (BrushWrapMode)0);
    }

    internal System.Drawing.Brush CreateBrush(RectangleF rectangle) {
        var graphicsPath = new GraphicsPath();
        graphicsPath.AddRectangle(rectangle);
        return this.CreateBrush(graphicsPath, false, 1f, (BrushWrapMode)0);
    }

    public System.Drawing.Brush CreateBrush(GraphicsPath path, bool flag, float brightness, BrushWrapMode wrapMode) {
        var jbc = this.GetFillType();
        switch (jbc) {
        case (ChartLayoutOption)3:
            return this.EnsurePathGradient().bjug(path, (LinePen)null, flag, brightness, wrapMode);
        case (ChartLayoutOption)5: {
            var color = this.hatchBrush.GetForegroundColor();
            var a = color.A;
            color = this.hatchBrush.GetForegroundColor();
            // Brightness scales RGB and keeps alpha, so 0.5 turns (200,100,50) into (100,50,25). A
            // factor that pushes a channel past 255 makes FromArgb throw ArgumentException.
            var color2 = System.Drawing.Color.FromArgb(a, (int)(color.R * brightness),
                (int)(color.G * brightness),
                (int)(color.B * brightness));
            color = this.hatchBrush.GetBackgroundColor();
            var a2 = color.A;
            color = this.hatchBrush.GetBackgroundColor();
            var color3 = System.Drawing.Color.FromArgb(a2, (int)(color.R * brightness),
                (int)(color.G * brightness),
                (int)(color.B * brightness));
            // A new brush is built on each call, and the caller hands it back through
            // ReleaseBrush.
            return new HatchBrushWrapper(this.hatchBrush.GetHatchStyle(), color2, color3);
        }
        case (ChartLayoutOption)4:
            // The texture must already exist from EnsureTexture, Pattern or CopyFrom, because it
            // is not created here.
            return this.texture.CreateBrush(path, brightness);
        default:
            return new SolidBrush(System.Drawing.Color.White);
        }
    }

    /// <summary>
    /// The choice follows the current kind, not the brush passed in. Kinds 3, 4 and 5 dispose the
    /// brush, while the default white brush is left to the caller.
    /// </summary>
    public void ReleaseBrush(System.Drawing.Brush brush) {
        var jbc = this.GetFillType();
        switch (jbc) {
        default:
            return;
        case (ChartLayoutOption)3:
        case (ChartLayoutOption)5:
            brush.Dispose();
            return;
        case (ChartLayoutOption)4:
            brush.Dispose();
            return;
        }
    }

    public bool IsEquivalentTo(FillFormat2 other) {
        if (other == null) {
            return false;
        }

        if (this.GetFillType() != other.GetFillType()) {
            return false;
        }

        if (this.GetFillType() == (ChartLayoutOption)3) {
            // Calling EnsurePathGradient on both sides may create empty gradients as a side
            // effect.
            return this.EnsurePathGradient().bjug(other.EnsurePathGradient());
        }

        if (this.GetFillType() == (ChartLayoutOption)5) {
            if (this.GetHatchBrush().GetHatchStyle() != other.GetHatchBrush().GetHatchStyle()) {
                return false;
            }

            // Channels are compared one by one, so two colours with equal ARGB match even where
            // Color.Equals would not.
            if (this.GetHatchBrush().GetBackgroundColor().A != other.GetHatchBrush().GetBackgroundColor().A ||
                this.GetHatchBrush().GetBackgroundColor().R != other.GetHatchBrush().GetBackgroundColor().R ||
                this.GetHatchBrush().GetBackgroundColor().G != other.GetHatchBrush().GetBackgroundColor().G ||
                this.GetHatchBrush().GetBackgroundColor().B != other.GetHatchBrush().GetBackgroundColor().B) {
                return false;
            }

            if (this.GetHatchBrush().GetForegroundColor().A != other.GetHatchBrush().GetForegroundColor().A ||
                this.GetHatchBrush().GetForegroundColor().R != other.GetHatchBrush().GetForegroundColor().R ||
                this.GetHatchBrush().GetForegroundColor().G != other.GetHatchBrush().GetForegroundColor().G ||
                this.GetHatchBrush().GetForegroundColor().B != other.GetHatchBrush().GetForegroundColor().B) {
                return false;
            }

            return true;
        }

        // Two fills of the same kind other than 3, 4 or 5 compare as not equivalent.
        return this.GetFillType() == (ChartLayoutOption)4 && this.EnsureTexture().MatchesSettings(other.EnsureTexture());
    }

    internal void CopyFrom(FillFormat2 other) {
        // The hatch brush and texture are shared by reference with other, so disposing either
        // object releases the same texture. The path gradient is instead copied into this object's
        // own instance.
        this.hatchBrush = other.hatchBrush;
        this.texture = other.texture;
        if (other.pathGradient != null) {
            this.EnsurePathGradient().bjuh(other.pathGradient);
        }

        this.gradient = other.gradient;
        // The fill kind itself is not copied, since it lives in the wrapped LineFormatBase.
        this.Transform = other.transform;
    }

    [BoolFlag(true)]
    public void Reset() {
        if (this.GetFillType() == (ChartLayoutOption)3) {
            this.EnsurePathGradient().ycc();
            return;
        }

        if (this.GetFillType() == (ChartLayoutOption)4) {
            this.EnsureTexture().RefreshCachedImage();
            return;
        }

        if (this.GetFillType() == (ChartLayoutOption)5) {
            // Keeps the current hatch style and resets the colours to black on white, so a hatch
            // brush must already exist.
            this.SetHatch(System.Drawing.Color.Black, System.Drawing.Color.White,
                this.hatchBrush.GetHatchStyle());
        }
    }

    ~FillFormat2() {
        // The finalizer passes false, so the managed texture is not touched during finalization.
        this.Dispose2(false);
    }

    public void Dispose() {
        this.Dispose2(true);
        GC.SuppressFinalize(this);
    }

    protected void Dispose2(bool disposing) {
        if (this.disposed) {
            return;
        }

        if (disposing) {
            // Only the texture is disposed; the hatch brush and gradient are left as they are.
            if (this.texture != null) {
                this.texture.Dispose();
            }
        }

        this.disposed = true;
    }
}
