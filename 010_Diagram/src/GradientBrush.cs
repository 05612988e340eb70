/*
 * Holds the settings of a linear-gradient fill: the bounds rectangle, start and end colors, angle,
 * scaled, tiled and mirrored flags, a list of gradient stops, a seed and an optional target
 * geometry. It has no drawing logic of its own. The only checks are the null guards on the two
 * colors, which the constructors run through the setters.
 */
using System;
using System.Collections;
using System.Drawing;

/// <summary>
/// Linear-gradient fill settings.
/// </summary>
internal sealed class GradientBrush : GeometryNodeBase
{
    private double angle = 0;
    private long seed = 0;
    private ArgbColor startColor;
    private bool scaled = false;
    private bool tiled = false;
    private bool mirrored = false;
    /// <summary>
    /// Starts as an empty list. SetGradientStops replaces the reference, so the brush and the
    /// caller share whatever list is passed in.
    /// </summary>
    private ArrayList gradientStops = new ArrayList();
    private RectangleF bounds = RectangleF.Empty;
    private ArgbColor endColor;
    /// <summary>
    /// Left null by the constructors that take no geometry.
    /// </summary>
    private ShapeGeometry target;

    public GradientBrush(ShapeGeometry diagram, RectangleF rect, ArgbColor c1, ArgbColor c2) : base(FillKind.LinearGradient)
    {
        target = diagram;
        SetBounds(rect);
        // The first color argument becomes the end color and the second the start color, e.g.
        // GradientBrush(r, red, blue) starts at blue and ends at red.
        SetEndColor(c1);
        SetStartColor(c2);
    }

    public GradientBrush(RectangleF rect, ArgbColor c1, ArgbColor c2) : base(FillKind.LinearGradient)
    {
        SetBounds(rect);
        SetEndColor(c1);
        SetStartColor(c2);
    }

    /// <summary>
    /// Both colors are ArgbColor.Empty here. The double is stored as the angle and the bool
    /// parameter is stored as Scaled.
    /// </summary>
    public GradientBrush(RectangleF rect, double ratio, bool vertical) : this(rect, ArgbColor.Empty, ArgbColor.Empty)
    {
        angle = ratio;
        scaled = vertical;
    }

    public GradientBrush(ShapeGeometry diagram, RectangleF rect, double ratio, bool vertical) : this(diagram, rect, ArgbColor.Empty, ArgbColor.Empty)
    {
        angle = ratio;
        scaled = vertical;
    }

    /// <summary>
    /// Gets the drawing rectangle.
    /// </summary>
    public RectangleF Bounds()
    {
        return this.bounds;
    }

    /// <summary>
    /// Sets the drawing rectangle.
    /// </summary>
    public void SetBounds(RectangleF value)
    {
        this.bounds = value;
    }

    public ArgbColor EndColor()
    {
        return this.endColor;
    }

    public void SetEndColor(ArgbColor value)
    {
        // A null color throws. Constructors without colors pass ArgbColor.Empty instead, which
        // passes this check.
        if (value == null)
        {
            throw new ArgumentNullException(StringTable.GetString2(-231427182));
        }

        this.endColor = value;
    }

    public ArgbColor StartColor()
    {
        return this.startColor;
    }

    public void SetStartColor(ArgbColor value)
    {
        if (value == null)
        {
            throw new ArgumentNullException(StringTable.GetString2(-231427483));
        }

        this.startColor = value;
    }

    public bool Scaled()
    {
        return this.scaled;
    }

    public void SetScaled(bool value)
    {
        this.scaled = value;
    }

    public bool Tiled()
    {
        return this.tiled;
    }

    public void SetTiled(bool value)
    {
        this.tiled = value;
    }

    public bool Mirrored()
    {
        return this.mirrored;
    }

    public void SetMirrored(bool value)
    {
        this.mirrored = value;
    }

    public ArrayList GradientStops()
    {
        return this.gradientStops;
    }

    public void SetGradientStops(ArrayList cs)
    {
        this.gradientStops = cs;
    }

    public ShapeGeometry Target()
    {
        return target;
    }

    public void SetTarget(ShapeGeometry diag)
    {
        target = diag;
    }

    public double Angle()
    {
        return this.angle;
    }

    public void SetAngle(double ratio)
    {
        this.angle = ratio;
    }

    public long Seed()
    {
        return this.seed;
    }

    public void SetSeed(long clrH)
    {
        this.seed = clrH;
    }
}
