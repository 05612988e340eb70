/*
 * Stores line-drawing settings: a scale, ten enum values, an opacity and an offset, with defaults
 * set by the constructor. Clone copies all thirteen values. IsSameAs compares only the scale and
 * the enum values, so two objects that differ only in Opacity or offsetValue still compare as the
 * same.
 */
using System;

sealed class RenderSettings2 : ICloneable
{
    /// <summary>
    /// Defaults to 1 and is compared with != in IsSameAs, so a NaN scale never matches, not even a
    /// copy of itself.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private double scale;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private LineStyleCode borderStyle;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private DashStyleCode lineStyle;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private LineCapCode fillMode;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private LineJoinCode shapeType;

    /// <summary>
    /// innerBorder, glowStyle and reflection form one arrowhead style, width and length triple;
    /// outerShadow, outerGlow and softEdge form a second triple with the same defaults.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private ArrowheadStyleCode innerBorder;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private ArrowheadWidthCode glowStyle;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private ArrowheadLengthCode reflection;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private ArrowheadStyleCode outerShadow;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private ArrowheadWidthCode outerGlow;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private ArrowheadLengthCode softEdge;

    /// <summary>
    /// A plain field with no accessor pair; Clone copies it directly and IsSameAs ignores it.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal double Opacity;

    /// <summary>
    /// The constructor does not set this field, so it starts at 0 by the language default.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private double offsetValue;

    /// <summary>
    /// Defaults are scale 1, Single border style, Solid dashes, Flat caps, Round joins, and no
    /// arrowheads with Medium width and length, with opacity 0.
    /// </summary>
    internal RenderSettings2()
    {
        this.scale = 1d;
        this.borderStyle = LineStyleCode.Single;
        this.lineStyle = DashStyleCode.Solid;
        this.innerBorder = ArrowheadStyleCode.None;
        this.glowStyle = ArrowheadWidthCode.Medium;
        this.reflection = ArrowheadLengthCode.Medium;
        this.outerShadow = ArrowheadStyleCode.None;
        this.outerGlow = ArrowheadWidthCode.Medium;
        this.softEdge = ArrowheadLengthCode.Medium;
        this.fillMode = LineCapCode.Flat;
        this.shapeType = LineJoinCode.Round;
        this.Opacity = 0d;
    }

    /// <summary>
    /// Creates a fresh instance and copies each value over; since every value is an enum or a
    /// double, later changes to either object do not affect the other. It returns object as
    /// ICloneable requires, so callers cast the result back to RenderSettings2.
    /// </summary>
    public object Clone()
    {
        RenderSettings2 c = new RenderSettings2();
        c.SetScale(this.GetScale());
        c.SetBorderStyle(this.GetBorderStyle());
        c.SetLineStyle(this.GetLineStyle());
        c.SetFillMode(this.GetFillMode());
        c.SetShapeType(this.GetShapeType());
        c.SetInnerBorder(this.GetInnerBorder());
        c.SetGlowStyle(this.GetGlowStyle());
        c.SetReflection(this.GetReflection());
        c.SetOuterShadow(this.GetOuterShadow());
        c.SetOuterGlow(this.GetOuterGlow());
        c.SetSoftEdge(this.GetSoftEdge());
        c.Opacity = this.Opacity;
        c.SetOffsetValue(this.GetOffsetValue());
        return c;
    }

    public double GetScale()
    {
        return this.scale;
    }

    /// <summary>
    /// Accepts any double, including 0 or negative values, with no range validation.
    /// </summary>
    public void SetScale(double c)
    {
        this.scale = c;
    }

    /// <summary>
    /// Has the same effect as SetScale.
    /// </summary>
    internal void SetScaleInternal(double c)
    {
        this.scale = c;
    }

    public LineStyleCode GetBorderStyle()
    {
        return this.borderStyle;
    }

    public void SetBorderStyle(LineStyleCode c)
    {
        this.borderStyle = c;
    }

    public DashStyleCode GetLineStyle()
    {
        return this.lineStyle;
    }

    public void SetLineStyle(DashStyleCode c)
    {
        this.lineStyle = c;
    }

    public LineCapCode GetFillMode()
    {
        return this.fillMode;
    }

    public void SetFillMode(LineCapCode c)
    {
        this.fillMode = c;
    }

    public LineJoinCode GetShapeType()
    {
        return this.shapeType;
    }

    public void SetShapeType(LineJoinCode c)
    {
        this.shapeType = c;
    }

    public ArrowheadStyleCode GetInnerBorder()
    {
        return this.innerBorder;
    }

    public void SetInnerBorder(ArrowheadStyleCode c)
    {
        this.innerBorder = c;
    }

    public ArrowheadWidthCode GetGlowStyle()
    {
        return this.glowStyle;
    }

    public void SetGlowStyle(ArrowheadWidthCode c)
    {
        this.glowStyle = c;
    }

    public ArrowheadLengthCode GetReflection()
    {
        return this.reflection;
    }

    public void SetReflection(ArrowheadLengthCode c)
    {
        this.reflection = c;
    }

    public ArrowheadStyleCode GetOuterShadow()
    {
        return this.outerShadow;
    }

    public void SetOuterShadow(ArrowheadStyleCode c)
    {
        this.outerShadow = c;
    }

    public ArrowheadWidthCode GetOuterGlow()
    {
        return this.outerGlow;
    }

    public void SetOuterGlow(ArrowheadWidthCode c)
    {
        this.outerGlow = c;
    }

    public ArrowheadLengthCode GetSoftEdge()
    {
        return this.softEdge;
    }

    public void SetSoftEdge(ArrowheadLengthCode c)
    {
        this.softEdge = c;
    }

    /// <summary>
    /// Returns false at the first differing value among the scale and the ten enum settings, and a
    /// null c throws NullReferenceException.
    /// </summary>
    internal bool IsSameAs(RenderSettings2 c)
    {
        // For example, scales of 1.0 and 1.5 return false here before any enum is compared.
        if (this.GetScale() != c.GetScale())
        {
            return false;
        }
        if (this.GetBorderStyle() != c.GetBorderStyle())
        {
            return false;
        }
        if (this.GetLineStyle() != c.GetLineStyle())
        {
            return false;
        }
        if (this.GetFillMode() != c.GetFillMode())
        {
            return false;
        }
        if (this.GetShapeType() != c.GetShapeType())
        {
            return false;
        }
        if (this.GetInnerBorder() != c.GetInnerBorder())
        {
            return false;
        }
        if (this.GetGlowStyle() != c.GetGlowStyle())
        {
            return false;
        }
        if (this.GetReflection() != c.GetReflection())
        {
            return false;
        }
        if (this.GetOuterShadow() != c.GetOuterShadow())
        {
            return false;
        }
        if (this.GetOuterGlow() != c.GetOuterGlow())
        {
            return false;
        }
        if (this.GetSoftEdge() != c.GetSoftEdge())
        {
            return false;
        }
        if (this.GetInnerBorder() != c.GetInnerBorder())
        {
            return false;
        }
        if (this.GetOuterShadow() != c.GetOuterShadow())
        {
            return false;
        }
        return true;
    }

    public double GetOffsetValue()
    {
        return this.offsetValue;
    }

    /// <summary>
    /// Stores any double as given, including negative values, with no range check.
    /// </summary>
    public void SetOffsetValue(double c)
    {
        this.offsetValue = c;
    }
}
