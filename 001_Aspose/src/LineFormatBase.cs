using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Represents the base class for image/texture fills.
/// </summary>
abstract class LineFormatBase : IDisposable
{
    /// <summary>
    /// The fore color of the pattern.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected Color ForeColor;

    /// <summary>
    /// The style of the pattern
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected FillFormat2 FillFormat;

    /// <summary>
    /// The back color of the pattern.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected Color BackColor;

    /// <summary>
    /// The fill type.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected ChartLayoutOption FillType;

    /// <summary>
    /// Indicates whether the fill is visible.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected bool IsVisible;

    /// <summary>
    /// The fore color information.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected CellColor2 ForeColorInfo;

    /// <summary>
    /// The back color information.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected CellColor2 BackColorInfo;

    /// <summary>
    /// Indicates whether the fill is rotated.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected bool IsRotated;

    /// <summary>
    /// Indicates whether the fill is flipped.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected bool IsFlipped;

    /// <summary>
    /// Indicates whether the fill is hidden.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected bool IsHidden;

    /// <summary>
    /// Indicates whether the fill is locked.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected bool IsLocked;

    /// <summary>
    /// Whether or not this object has been disposed of.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool disposed;

    /// <summary>
    /// Indicates whether the visibility still has its default value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool IsVisibleDefault = true;

    /// <summary>
    /// Initializes a new instance of the <see cref="LineFormatBase" /> class.
    /// </summary>
    protected LineFormatBase()
    {
    }

    /// <summary>
    /// Returns whether the fill is visible.
    /// </summary>
    /// <returns>Whether the fill is visible.</returns>
    public bool GetVisible()
    {
        return this.IsVisible;
    }

    /// <summary>
    /// Sets whether the fill is visible.
    /// </summary>
    /// <param name="c">Whether the fill is visible.</param>
    public void SetVisible(bool c)
    {
        this.IsVisible = c;
        // Records that visibility was set explicitly, so later code can tell a chosen value from
        // the default true.
        IsVisibleDefault = false;
    }

    /// <summary>
    /// Returns the fore color of the pattern.
    /// </summary>
    /// <returns></returns>
    public Color GetForeColor()
    {
        // A None fill reports no fore color, but the stored ForeColor is kept and returns again
        // once the fill type changes.
        if (this.FillType == ChartLayoutOption.None)
        {
            return Color.Empty;
        }
        return this.ForeColor;
    }

    /// <summary>
    /// Sets the fore color of the pattern.
    /// </summary>
    /// <param name="c">The fore color of the pattern.</param>
    public void SetForeColor(Color c)
    {
        ForeColor = c;
    }

    /// <summary>
    /// Returns the back color of the pattern.
    /// </summary>
    /// <returns></returns>
    public Color GetBackColor()
    {
        // Same rule as the fore color: a None fill reports Color.Empty and the stored BackColor is
        // left untouched.
        if (this.FillType == ChartLayoutOption.None)
        {
            return Color.Empty;
        }
        return this.BackColor;
    }

    /// <summary>
    /// Sets the back color of the pattern.
    /// </summary>
    /// <param name="c">The back color of the pattern.</param>
    public void SetBackColor(Color c)
    {
        BackColor = c;
    }

    /// <summary>
    /// Returns the fill type.
    /// </summary>
    /// <returns></returns>
    public ChartLayoutOption GetFillType()
    {
        return FillType;
    }

    /// <summary>
    /// Sets the fill type.
    /// </summary>
    /// <param name="c">The fill type.</param>
    public void SetFillType(ChartLayoutOption c)
    {
        FillType = c;
    }

    /// <summary>
    /// Returns the fore color information.
    /// </summary>
    /// <returns>The fore color information.</returns>
    public CellColor2 GetForeColorInfo()
    {
        return ForeColorInfo;
    }

    /// <summary>
    /// Sets the fore color information.
    /// </summary>
    /// <param name="c">The fore color information.</param>
    public void SetForeColorInfo(CellColor2 c)
    {
        ForeColorInfo = c;
    }

    /// <summary>
    /// Returns the back color information.
    /// </summary>
    /// <returns>The back color information.</returns>
    public CellColor2 GetBackColorInfo()
    {
        return BackColorInfo;
    }

    /// <summary>
    /// Sets the back color information.
    /// </summary>
    /// <param name="c">The back color information.</param>
    public void SetBackColorInfo(CellColor2 c)
    {
        BackColorInfo = c;
    }

    /// <summary>
    /// Returns whether the fill is rotated.
    /// </summary>
    /// <returns></returns>
    public bool GetIsRotated()
    {
        return IsRotated;
    }

    /// <summary>
    /// Sets whether the fill is rotated.
    /// </summary>
    /// <param name="c">Whether the fill is rotated.</param>
    public void SetIsRotated(bool c)
    {
        IsRotated = c;
    }

    /// <summary>
    /// Returns whether the fill is flipped.
    /// </summary>
    /// <returns></returns>
    public bool GetIsFlipped()
    {
        return IsFlipped;
    }

    /// <summary>
    /// Sets whether the fill is flipped.
    /// </summary>
    /// <param name="c">Whether the fill is flipped.</param>
    public void SetIsFlipped(bool c)
    {
        IsFlipped = c;
    }

    /// <summary>
    /// Returns whether the fill is hidden.
    /// </summary>
    /// <returns></returns>
    public bool GetIsHidden()
    {
        return IsHidden;
    }

    /// <summary>
    /// Sets whether the fill is hidden.
    /// </summary>
    /// <param name="c">Whether the fill is hidden.</param>
    public void SetIsHidden(bool c)
    {
        IsHidden = c;
    }

    /// <summary>
    /// Returns whether the fill is locked.
    /// </summary>
    /// <returns></returns>
    public bool GetIsLocked()
    {
        return IsLocked;
    }

    /// <summary>
    /// Sets whether the fill is locked.
    /// </summary>
    /// <param name="c">Whether the fill is locked.</param>
    public void SetIsLocked(bool c)
    {
        IsLocked = c;
    }

    /// <summary>
    /// Returns whether the fill is transparent.
    /// </summary>
    internal bool IsTransparent()
    {
        // Texture, picture and pattern fills are never reported as transparent, and this check
        // runs first. A None fill always counts as transparent. Any other fill counts as
        // transparent when its stored back color alpha is 250 or less, so alpha 251 counts as
        // opaque.
        if (IsGradientFill())
        {
            return false;
        }
        if (this.FillType == ChartLayoutOption.None)
        {
            return true;
        }
        if (this.BackColor.A <= 250)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns whether the fill is a texture, pattern or picture.
    /// </summary>
    internal bool IsGradientFill()
    {
        // Returns true only for Texture, Picture and Pattern. Every other fill type, including
        // None and Solid, returns false.
        if (FillType == ChartLayoutOption.Texture || FillType == ChartLayoutOption.Picture || FillType == ChartLayoutOption.Pattern)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sets the pattern.
    /// </summary>
    internal void ApplyPresetPattern(int c)
    {
        // Folds the value into 0..18, so 20 selects case 1. A negative value keeps its sign in C#,
        // so -1 stays -1 and falls through to the default branch.
        c %= 19;
        Color black = Color.Black;
        Color white = Color.White;
        switch (c)
        {
            // Cases 0 and 1 give an Automatic fill with a plain black or white back color. Cases 2
            // to 18 leave the fill type as it is and set a hatch on the fill format, with a black
            // fore color and a white back color.
            case 0:
                SetFillType(ChartLayoutOption.Automatic);
                SetBackColor(black);
                break;
            case 1:
                SetFillType(ChartLayoutOption.Automatic);
                SetBackColor(white);
                break;
            case 2:
                GetFillFormat().SetHatch(black, white, HatchStyle.Percent50); break;
            case 3:
                GetFillFormat().SetHatch(black, white, HatchStyle.Percent75); break;
            case 4:
                GetFillFormat().SetHatch(black, white, HatchStyle.Percent25); break;
            case 5:
                GetFillFormat().SetHatch(black, white, HatchStyle.Percent20); break;
            case 6:
                GetFillFormat().SetHatch(black, white, HatchStyle.DarkHorizontal); break;
            case 7:
                GetFillFormat().SetHatch(black, white, HatchStyle.DarkVertical); break;
            case 8:
                GetFillFormat().SetHatch(black, white, HatchStyle.DarkDownwardDiagonal); break;
            case 9:
                GetFillFormat().SetHatch(black, white, HatchStyle.DarkUpwardDiagonal); break;
            case 10:
                GetFillFormat().SetHatch(black, white, HatchStyle.SmallCheckerBoard); break;
            case 11:
                GetFillFormat().SetHatch(black, white, HatchStyle.Trellis); break;
            case 12:
                GetFillFormat().SetHatch(black, white, HatchStyle.LightHorizontal); break;
            case 13:
                GetFillFormat().SetHatch(black, white, HatchStyle.LightVertical); break;
            case 14:
                GetFillFormat().SetHatch(black, white, HatchStyle.LightDownwardDiagonal); break;
            case 15:
                GetFillFormat().SetHatch(black, white, HatchStyle.LightUpwardDiagonal); break;
            case 16:
                GetFillFormat().SetHatch(black, white, HatchStyle.SmallGrid); break;
            case 17:
                GetFillFormat().SetHatch(black, white, HatchStyle.DiagonalCross); break;
            case 18:
                GetFillFormat().SetHatch(black, white, HatchStyle.Percent05); break;
            default:
                // This branch is reached only for negative input. It sets the back color and
                // nothing else.
                SetBackColor(black); break;
        }
    }

    /// <summary>
    /// Sets the current color as gray color.
    /// </summary>
    internal void ResetFill()
    {
        // A None fill is left unchanged. An Automatic fill has its back color converted to
        // grayscale. Any other fill is reset through its fill format.
        if (GetFillType() == ChartLayoutOption.None)
        {
            return;
        }
        if (GetFillType() == ChartLayoutOption.Automatic)
        {
            SetBackColor(GeometryHelpers.ToGrayscale(GetBackColor()));
            return;
        }
        GetFillFormat().Reset();
    }

    /// <summary>
    /// Creates and returns the fill format instance.
    /// </summary>
    internal FillFormat2 GetFillDetails()
    {
        // Uses the same lazily created instance as GetFillFormat. Whichever method runs first
        // creates it, and it is disposed together with this object.
        if (FillFormat == null)
        {
            FillFormat = new FillFormat2(this);
        }

        return FillFormat;
    }

    /// <summary>
    /// Returns the style of the pattern
    /// </summary>
    public IBrushSource GetFillFormat()
    {
        if (FillFormat == null)
        {
            FillFormat = new FillFormat2(this);
        }

        return FillFormat;
    }

    /// <summary>
    /// Sets the back color if the fill is solid.
    /// </summary>
    internal virtual void ApplyColorIfSolid(Color c)
    {
        // The color is ignored unless the fill type is Solid.
        if (FillType == ChartLayoutOption.Solid)
        {
            SetBackColor(c);
        }
    }

    /// <summary>
    /// Tests whether the attributes of two fill types are equal.
    /// </summary>
    /// <param name="c">Fill type.</param>
    public bool IsSameFillAs(LineFormatBase c)
    {
        // When neither fill is a texture, picture or pattern, only the type and the two colors are
        // compared. When either one is, both must be in that group and have equivalent fill
        // details; types and colors are not compared on that path. c must not be null.
        if (!IsGradientFill() && !c.IsGradientFill())
        {
            if (GetFillType() != c.GetFillType())
            {
                return false;
            }

            if (!GetForeColor().Equals(c.GetForeColor()))
            {
                return false;
            }

            if (!GetBackColor().Equals(c.GetBackColor()))
            {
                return false;
            }
        }
        else
        {
            if (IsGradientFill() != c.IsGradientFill())
            {
                return false;
            }

            if (!GetFillDetails().IsEquivalentTo(c.GetFillDetails()))
            {
                return false;
            }
            return true;
        }

        return true;
    }

    /// <summary>
    /// Destructor
    /// </summary>
    ~LineFormatBase()
    {
        // Passes false so the finalizer never touches FillFormat, which may already have been
        // finalized.
        Dispose6(false);
    }

    /// <summary>
    /// Implementation of IDisposable.Dispose.
    /// </summary>
    public void Dispose()
    {
        Dispose6(true);
        // Take yourself off the finalization queue
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Releases the resources held by this instance.
    /// </summary>
    /// <param name="disposing">Whether managed resources are released.</param>
    protected virtual void Dispose6(bool disposing)
    {
        // The disposed flag turns every later call into a no-op, so Dispose can be called more
        // than once.
        if (!disposed)
        {
            if (disposing)
            {
                if (FillFormat != null)
                {
                    FillFormat.Dispose();
                }
            }

            // Indicate that the instance has been disposed. 
            disposed = true;
        }
    }
}
