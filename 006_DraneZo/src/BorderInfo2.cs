/*
 * Holds the settings of a stroked border and turns them into a StrokeDrawable for a given render
 * target. Resolve looks up a parent BorderInfo2 through the target and borrows its nested border
 * geometry and its width when this instance leaves them unset. It then applies, in order, the dash
 * pattern, line cap, position and fill, followed by the inner shadow and inner border when they
 * are present. Parent builds a new BorderInfo2 from these settings, passing the fill and each
 * non-null nested element through the same member call on that element. Accept hands a visitor
 * only to the nested border.
 */
using System;

internal sealed class BorderInfo2 : IStyleResolver2, IVisitable
{
    /// <summary>
    /// Dash arrays chosen by ApplyDashStyle, one for each DashStyle case it handles.
    /// </summary>
    private static readonly float[] DashPattern;
    private static readonly float[] SolidPattern;
    private static readonly float[] DotPattern;
    private static readonly float[] DashDotPattern;
    private static readonly float[] DashDotDotPattern;

    private DashStyle                       dashStyle;
    private FillStyle2                      fillStyle;
    private BorderElement                   nestedBorder;
    private ShadowElement                   innerShadow;
    private BorderPosition                  position;
    private InnerBorderElement              innerBorder;
    private double                          width;
    /// <summary>
    /// Starts as Flat; the other enum fields keep their type's default value until a setter runs.
    /// </summary>
    private LineCapStyle2                   lineCap = LineCapStyle2.Flat;

    public BorderInfo2()
    {
    }

    public StrokeDrawable Resolve(RenderTarget2 target)
    {
        // If the target yields no parent, or one that is not a BorderInfo2, the as-cast gives null
        // and GetGeometry and GetEffectiveWidth use only this instance's own values.
        BorderInfo2    parent         = target.fxqh().gabr(target) as BorderInfo2;
        Geometry2      geometry       = GetGeometry(target, parent);
        double         effectiveWidth = GetEffectiveWidth(parent);
        // The width is narrowed from double to float for the drawable.
        StrokeDrawable drawable       = new StrokeDrawable(geometry, (float)effectiveWidth);
        ApplyDashStyle(drawable);
        ApplyLineCap(drawable);
        ApplyPosition(drawable);
        // GetFillStyle creates a SolidFill on first use, so the fill is applied on every call,
        // after dash, cap and position have been set.
        GetFillStyle().__n8d119db381551aac87bdbe4b(drawable);
        if (GetInnerShadow() != null)
        {
            GetInnerShadow().__n8d119db381551aac87bdbe4b(drawable);
        }

        if (GetInnerBorder() != null)
        {
            GetInnerBorder().__n8d119db381551aac87bdbe4b(drawable);
        }

        return drawable;
    }

    private void ApplyPosition(StrokeDrawable drawable)
    {
        // Only Center and Inset are mapped; any other BorderPosition value throws, so a new enum
        // member needs a case here before Resolve can succeed with it.
        switch (GetPosition())
        {
            case BorderPosition.Center:
                drawable.engr(EdgeStyle.Center);
                return;
            case BorderPosition.Inset:
                drawable.engr(EdgeStyle.Inset);
                return;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private Geometry2 GetGeometry(RenderTarget2 target, BorderInfo2 parent)
    {
        // Geometry falls back in three steps: own nested border, then the parent's, then a new
        // DefaultGeometry, so the final call never has a null receiver.
        BorderElement border = GetNestedBorder();
        if (border == null && parent != null)
        {
            border = parent.GetNestedBorder();
        }

        if (border == null)
        {
            border = new DefaultGeometry();
        }

        return border.__n87a26982f04bbaeb8c28af27(target);
    }

    private double GetEffectiveWidth(BorderInfo2 parent)
    {
        // A width of exactly 0 counts as unset: own 0 with a parent width of 2.5 gives 2.5, and
        // own 0 with no parent stays 0. Any nonzero own width wins, including a negative one.
        double result = GetWidth();
        if (result == 0d && parent != null)
        {
            result = parent.GetWidth();
        }

        return result;
    }

    public IStyleResolver2 Parent()
    {
        var copy = new BorderInfo2();

        // Nested border, inner border and shadow are passed on only when non-null. Value settings
        // are copied directly. The fill goes through GetFillStyle, which creates a SolidFill first
        // if none was set, so the fill call never has a null receiver.
        if (GetNestedBorder() != null) copy.SetNestedBorder(GetNestedBorder().__n09da2f4c145bcc71270c679e());
        copy.SetWidth(GetWidth());
        if (GetInnerBorder() != null) copy.SetInnerBorder((InnerBorderElement)GetInnerBorder().__n09da2f4c145bcc71270c679e());
        if (GetInnerShadow() != null) copy.SetInnerShadow((ShadowElement)GetInnerShadow().__n09da2f4c145bcc71270c679e());
        copy.SetPosition(GetPosition());
        copy.SetLineCap(GetLineCap());
        copy.SetDashStyle(GetDashStyle());
        copy.SetFillStyle(GetFillStyle().__n09da2f4c145bcc71270c679e());

        return copy;
    }

    private void ApplyLineCap(StrokeDrawable drawable)
    {
        // Both line ends get the same LineCap. The dash cap is Round only for Round and Flat for
        // the other two cases, Square included. Unknown values throw.
        switch (GetLineCap())
        {
            case LineCapStyle2.Square:
                drawable.engx(System.Drawing.Drawing2D.LineCap.Square);
                drawable.engz(System.Drawing.Drawing2D.LineCap.Square);
                drawable.enhj(System.Drawing.Drawing2D.DashCap.Flat);
                return;
            case LineCapStyle2.Flat:
                drawable.engx(System.Drawing.Drawing2D.LineCap.Flat);
                drawable.engz(System.Drawing.Drawing2D.LineCap.Flat);
                drawable.enhj(System.Drawing.Drawing2D.DashCap.Flat);
                return;
            case LineCapStyle2.Round:
                drawable.engx(System.Drawing.Drawing2D.LineCap.Round);
                drawable.engz(System.Drawing.Drawing2D.LineCap.Round);
                drawable.enhj(System.Drawing.Drawing2D.DashCap.Round);
                return;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private void ApplyDashStyle(StrokeDrawable drawable)
    {
        // Each supported style maps to its static pattern array; an unknown style throws instead
        // of leaving the drawable without a pattern.
        switch (GetDashStyle())
        {
            case DashStyle.Solid:
                drawable.enhr(SolidPattern);
                return;
            case DashStyle.Dash:
                drawable.enhr(DashPattern);
                return;
            case DashStyle.Dot:
                drawable.enhr(DotPattern);
                return;
            case DashStyle.DashDot:
                drawable.enhr(DashDotPattern);
                return;
            case DashStyle.DashDotDot:
                drawable.enhr(DashDotDotPattern);
                return;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    public void Accept(IElementVisitor2 visitor)
    {
        // Only the nested border reaches the visitor; fill, shadow and inner border are not
        // visited.
        if (GetNestedBorder() != null)
        {
            GetNestedBorder().__n6677b1ec281b2b6598771b9c(visitor);
        }
    }

    public BorderElement GetNestedBorder()
    {
        return nestedBorder;
    }

    public void SetNestedBorder(BorderElement value)
    {
        nestedBorder = value;
    }

    public double GetWidth()
    {
        return width;
    }

    public void SetWidth(double value)
    {
        width = value;
    }

    public DashStyle GetDashStyle()
    {
        return dashStyle;
    }

    public void SetDashStyle(DashStyle value)
    {
        dashStyle = value;
    }

    public LineCapStyle2 GetLineCap()
    {
        return lineCap;
    }

    public void SetLineCap(LineCapStyle2 value)
    {
        lineCap = value;
    }

    public BorderPosition GetPosition()
    {
        return position;
    }

    public void SetPosition(BorderPosition value)
    {
        position = value;
    }

    public FillStyle2 GetFillStyle()
    {
        // Reading creates and stores a SolidFill when none is set, so the getter never returns
        // null, and a SetFillStyle(null) is replaced on the next read.
        if (fillStyle == null)
        {
            fillStyle = new SolidFill();
        }

        return fillStyle;
    }

    public void SetFillStyle(FillStyle2 value)
    {
        fillStyle = value;
    }

    public InnerBorderElement GetInnerBorder()
    {
        return innerBorder;
    }

    public void SetInnerBorder(InnerBorderElement value)
    {
        innerBorder = value;
    }

    public ShadowElement GetInnerShadow()
    {
        return innerShadow;
    }

    public void SetInnerShadow(ShadowElement value)
    {
        innerShadow = value;
    }
}
