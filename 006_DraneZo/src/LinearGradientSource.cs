/*
 * Holds the settings of a linear gradient brush: bounds, start and end points, angle, an axial
 * flag and two colours, with the linear-gradient kind passed to LayoutBase2. Colours are checked
 * for null on every set, including from the constructors.
 */
using System;
using System.Text;
using System.Drawing;

internal sealed class LinearGradientSource : LayoutBase2
{
    private RectangleF _outBounds = RectangleF.Empty;
    private PointF _start = PointF.Empty;
    private PointF _end = PointF.Empty;
    private double _angle;
    private ColorValue9 _startColor;
    private ColorValue9 _endColor;
    private bool _isAxial;

    public LinearGradientSource(RectangleF bounds, ColorValue9 startColor, ColorValue9 endColor)
        : base(BrushKind.LinearGradient)
    {
        SetBounds(bounds);
        SetStartColor(startColor);
        SetEndColor(endColor);
    }

    /// <summary>
    /// Both colours start as transparent; the angle and axial flag are set after the colour checks
    /// pass.
    /// </summary>
    public LinearGradientSource(RectangleF bounds, double angle, bool isAxial) : this(bounds, ColorValue9.Transparent, ColorValue9.Transparent)
    {
        _angle = angle;
        _isAxial = isAxial;
    }

    /// <summary>
    /// Bounds stay RectangleF.Empty with this constructor, and the angle and flag keep their
    /// defaults.
    /// </summary>
    public LinearGradientSource(PointF start, PointF end, ColorValue9 startColor, ColorValue9 endColor)
        : base(BrushKind.LinearGradient)
    {
        SetStartColor(startColor);
        SetEndColor(endColor);
        _start = start;
        _end = end;
    }

    public RectangleF GetBounds()
    {
        return _outBounds;
    }

    public void SetBounds(RectangleF bounds)
    {
        _outBounds = bounds;
    }

    public ColorValue9 GetStartColor()
    {
        return _startColor;
    }

    public void SetStartColor(ColorValue9 value)
    {
        // A null colour throws before the field changes, so the previous colour is kept.
        if (value == null) throw new ArgumentNullException(StringDecoder2.GetString(1580495153));
        _startColor = value;
    }

    public ColorValue9 GetEndColor()
    {
        return _endColor;
    }

    public void SetEndColor(ColorValue9 value)
    {
        if (value == null) throw new ArgumentNullException(StringDecoder2.GetString(1580495306));
        _endColor = value;
    }

    /// <summary>
    /// Reads the same flag the angle constructor sets through its isAxial argument.
    /// </summary>
    public bool GetIsScaled()
    {
        return _isAxial;
    }

    public void SetIsScaled(bool value)
    {
        _isAxial = value;
    }

    public double GetAngle()
    {
        return _angle;
    }

    public void SetAngle(double value)
    {
        _angle = value;
    }

    public PointF GetStartPoint()
    {
        return _start;
    }

    public void SetStartPoint(PointF value)
    {
        _start = value;
    }

    public PointF GetEndPoint()
    {
        return _end;
    }

    public void SetEndPoint(PointF value)
    {
        _end = value;
    }
}
