/*
 * Holds the settings of one shape shadow: colors, offsets, size, blur, spread, angle, type and
 * show values, a gradient and a name. Each setting has a getter and a setter overload sharing one
 * name, with no checks on the values. Apart from the accessors, IsTransparent is the only method
 * that derives anything from the stored state.
 */
using System;
using System.Drawing;
using Aspose.Diagram;

#pragma warning disable 1591

internal sealed class ShadowStyle
{
    #region Constructors and Destructor

    public ShadowStyle()
    {
        // Type and show start as Undefined instances rather than null.
        shadowType = new ShapeShdwType(ShapeShdwTypeValue.Undefined);
        shadowShow = new ShapeShdwShow(ShapeShdwShowValue.Undefined);
    }

    #endregion

    #region Public Methods

    public Color FillColor()
    {
        return fillColor;
    }

    public void FillColor(Color color)
    {
        fillColor = color;
    }

    public Color LineColor()
    {
        return lineColor;
    }

    public void LineColor(Color color)
    {
        lineColor = color;
    }

    public int Flags()
    {
        return flags;
    }

    public void Flags(int flag)
    {
        flags = flag;
    }

    public double Width()
    {
        return width;
    }

    public void Width(double value)
    {
        width = value;
    }

    public double Height()
    {
        return height;
    }

    public void Height(double value)
    {
        height = value;
    }

    public double Blur()
    {
        return blur;
    }

    public void Blur(double value)
    {
        blur = value;
    }

    public double Spread()
    {
        return spread;
    }

    public void Spread(double value)
    {
        spread = value;
    }

    public ShapeShdwType ShadowType()
    {
        return shadowType;
    }

    public void ShadowType(ShapeShdwType type)
    {
        shadowType = type;
    }

    public ShapeShdwShow ShadowShow()
    {
        return shadowShow;
    }

    public void ShadowShow(ShapeShdwShow show)
    {
        shadowShow = show;
    }

    public double Angle()
    {
        return angle;
    }

    public void Angle(double angle)
    {
        this.angle = angle;
    }

    public double OffsetX()
    {
        return offsetX;
    }

    public void OffsetX(double offsetX)
    {
        this.offsetX = offsetX;
    }

    public double OffsetY()
    {
        return offsetY;
    }

    public void OffsetY(double offsetY)
    {
        this.offsetY = offsetY;
    }

    public int ArgbOverride()
    {
        return argbOverride;
    }

    public void ArgbOverride(int value)
    {
        argbOverride = value;
    }

    public Color ShadowColor()
    {
        return shadowColor;
    }

    public void ShadowColor(Color foreColor)
    {
        shadowColor = foreColor;
    }

    public Color ShadowSecondaryColor()
    {
        return shadowSecondaryColor;
    }

    public void ShadowSecondaryColor(Color backColor)
    {
        shadowSecondaryColor = backColor;
    }

    public RectangleF Bounds()
    {
        return bounds;
    }

    public void Bounds(RectangleF rc)
    {
        bounds = rc;
    }

    /// <summary>
    /// True when the ARGB override is still int.MinValue, when the shadow color is Color.Empty, or
    /// when its ARGB is -1 (opaque white, as in Color.White). Setting ArgbOverride(0) with
    /// ShadowColor(Color.Red) gives false. A color with ARGB 0, such as Color.Transparent, is not
    /// IsEmpty, so it counts as non-transparent once an override is set.
    /// </summary>
    public bool IsTransparent()
    {
        return argbOverride == int.MinValue || shadowColor.IsEmpty || shadowColor.ToArgb() == -1;
    }

    public GradientFill Gradient()
    {
        return gradient;
    }

    public void Gradient(GradientFill gradientFill)
    {
        gradient = gradientFill;
    }

    public string ShadowName()
    {
        return shadowName;
    }

    public void ShadowName(string name)
    {
        shadowName = name;
    }

    #endregion

    #region Private Fields

    private RectangleF bounds;
    private double offsetX;
    private double offsetY;
    private int flags;
    private double blur;
    private double spread;
    private ShapeShdwType shadowType;
    private ShapeShdwShow shadowShow;
    private double angle;
    private string shadowName;
    /// <summary>
    /// Internal, so code in the assembly can read and set it without the accessors; null until set.
    /// </summary>
    internal GradientFill gradient;
    /// <summary>
    /// Color.Empty, not Color.Transparent, is the unset value that IsTransparent checks.
    /// </summary>
    private Color shadowColor = Color.Empty;
    private Color shadowSecondaryColor = Color.Empty;
    /// <summary>
    /// int.MinValue means no override has been set, and IsTransparent depends on it.
    /// </summary>
    private int argbOverride = int.MinValue;
    private Color fillColor = Color.Empty;
    private Color lineColor = Color.Empty;
    /// <summary>
    /// Width and height start at -double.MaxValue, which stays until a setter stores another value.
    /// </summary>
    private double width = -double.MaxValue;
    private double height = -double.MaxValue;

    #endregion
}
