/*
 * Describes how a line is stroked: a required brush and width, plus caps, join, miter limit,
 * scale, alignment, dash settings, compound array and optional custom caps. Dash style and dash
 * pattern stay linked. Setting a predefined style selects one of the shared static patterns, while
 * setting a pattern directly switches the style to Custom. Clone copies fields one by one, so a
 * clone shares array and object references with its source.
 */
using System;
using System.Drawing.Drawing2D;

internal sealed class LineStyle2
{
    private af fill;

    private MarkupNode brush;

    private DashCap dashCap;

    private float dashOffset;

    private DashStyle dashStyle;

    private LineCap startCap;

    private LineJoin lineJoin;

    private LineCap endCap;

    private int alignment;

    private CustomLineCap startCustomCap;

    private CustomLineCap endCustomCap;

    /// <summary>
    /// Color constructors wrap the color in a solid fill brush; the width defaults to 1.
    /// </summary>
    public LineStyle2(ArgbColor color) : this(color, 1f)
    {
    }

    public LineStyle2(ArgbColor color, float width) : this(new SolidFillShape(color), width)
    {
    }

    public LineStyle2(MarkupNode brush) : this(brush, 1f)
    {
    }

    /// <summary>
    /// These start empty, SetDashStyle only assigns static arrays, and both setters reject null, so
    /// the two arrays are never null.
    /// </summary>
    private float[] compoundArray = emptyArray;

    private float[] dashPattern = emptyArray;

    /// <summary>
    /// Defaults apply until a setter changes them; the constructor always overwrites the width with
    /// its argument.
    /// </summary>
    private float miterLimit = 10f;

    private float width = 1f;

    private float scale = 1f;

    public LineStyle2(MarkupNode brush, float width)
    {
        // A null brush throws here, before any field is assigned.
        if (brush == null)
        {
            throw new ArgumentNullException(StringTable.GetString2(-231427576));
        }

        this.brush = brush;
        this.width = width;
    }

    /// <summary>
    /// Pattern tables hold alternating dash and gap lengths. Dash is 3 on then 1 off; DashDotDot
    /// follows the dash with the 1-on, 1-off dot twice.
    /// </summary>
    private static readonly float[] dashArray = new float[]
        {
            3f, 
            1f
        };

    private static readonly float[] dashDotArray = new float[]
        {
            3f, 
            1f, 
            1f, 
            1f
        };

    private static readonly float[] dashDotDotArray = new float[]
        {
            3f, 
            1f, 
            1f, 
            1f, 
            1f, 
            1f
        };

    private static readonly float[] dotArray = new float[]
        {
            1f, 
            1f
        };

    /// <summary>
    /// The pattern for Solid, shared by every instance that has never set a style or has set Solid.
    /// </summary>
    private static readonly float[] emptyArray = new float[0];

    public LineStyle2 Clone()
    {
        // Shallow copy: the clone shares the dash and compound arrays, brush, fill and custom caps
        // with the original, so changing an array's contents through one is seen by the other.
        return (LineStyle2)MemberwiseClone();
    }

    public af GetFill()
    {
        return fill;
    }

    public void SetFill(af value)
    {
        fill = value;
    }

    public float GetWidth()
    {
        return width;
    }

    public void SetWidth(float value)
    {
        width = value;
    }

    public LineCap GetEndCap()
    {
        return endCap;
    }

    public void SetEndCap(LineCap value)
    {
        endCap = value;
    }

    public LineCap GetStartCap()
    {
        return startCap;
    }

    public void SetStartCap(LineCap value)
    {
        startCap = value;
    }

    public LineJoin GetLineJoin()
    {
        return lineJoin;
    }

    public void SetLineJoin(LineJoin value)
    {
        lineJoin = value;
    }

    public MarkupNode GetBrush()
    {
        return brush;
    }

    public void SetBrush(MarkupNode value)
    {
        brush = value;
    }

    public float GetScale()
    {
        return scale;
    }

    public void SetScale(float value)
    {
        scale = value;
    }

    public float GetMiterLimit()
    {
        return miterLimit;
    }

    public void SetMiterLimit(float value)
    {
        miterLimit = value;
    }

    public float GetDashOffset()
    {
        return dashOffset;
    }

    public void SetDashOffset(float value)
    {
        dashOffset = value;
    }

    public int GetAlignment()
    {
        return alignment;
    }

    public void SetAlignment(int value)
    {
        alignment = value;
    }

    public DashCap GetDashCap()
    {
        return dashCap;
    }

    public void SetDashCap(DashCap value)
    {
        dashCap = value;
    }

    public DashStyle GetDashStyle()
    {
        return dashStyle;
    }

    public void SetDashStyle(DashStyle value)
    {
        dashStyle = value;
        // Each predefined style maps to a static pattern, Custom keeps the current pattern, and a
        // value that is none of the listed styles throws.
        switch (dashStyle)
        {
            case DashStyle.Solid:
                {
                    dashPattern = emptyArray;
                    break;
                }

            case DashStyle.Dash:
                {
                    dashPattern = dashArray;
                    break;
                }

            case DashStyle.DashDot:
                {
                    dashPattern = dashDotArray;
                    break;
                }

            case DashStyle.DashDotDot:
                {
                    dashPattern = dashDotDotArray;
                    break;
                }

            case DashStyle.Dot:
                {
                    dashPattern = dotArray;
                    break;
                }

            case DashStyle.Custom:
                {
                    break;
                }

            default:
                {
                    throw new ArgumentException(StringTable.GetString2(-231427581));
                }
        }
    }

    public float[] GetDashPattern()
    {
        // This may be one of the static patterns shared by all instances, so writing into the
        // returned array changes that pattern everywhere.
        return dashPattern;
    }

    public void SetDashPattern(float[] value)
    {
        if (value == null)
        {
            throw new ArgumentNullException(StringTable.GetString2(-231427355));
        }

        // The caller's array is stored by reference, and the style becomes Custom so that the
        // style reflects a hand-made pattern.
        dashPattern = value;
        dashStyle = DashStyle.Custom;
    }

    public float[] GetCompoundArray()
    {
        return compoundArray;
    }

    public void SetCompoundArray(float[] value)
    {
        if (value == null)
        {
            throw new ArgumentNullException(StringTable.GetString2(-231427336));
        }

        // Stored by reference, so later changes the caller makes to the array show through.
        compoundArray = value;
    }

    public CustomLineCap GetEndCustomCap()
    {
        return endCustomCap;
    }

    public void SetEndCustomCap(CustomLineCap value)
    {
        endCustomCap = value;
    }

    public CustomLineCap GetStartCustomCap()
    {
        return startCustomCap;
    }

    public void SetStartCustomCap(CustomLineCap value)
    {
        startCustomCap = value;
    }
}
