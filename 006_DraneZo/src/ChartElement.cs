/*
 * Holds the drawing settings of one element (matrix, fill, stroke, caps, clip path, mask, dash
 * array, effect and numeric values such as weight, alpha, margin, rotation and skew) behind get
 * and set pairs. Matrix, fill and stroke are built on first read through ObjectFactory6 from
 * GetSource(), so an empty slot is filled the first time it is read. Clone builds a new element
 * from the same source, clones matrix and fill, duplicates whichever caps are set and assigns the
 * other values as they are. Refresh disposes a cap's ImageResource unless a handle reached through
 * the frozen chain holds one that compares equal.
 */
using System;

internal sealed class ChartElement : Node, IDocumentNode5, ICloneableHandle, IRangeSetter, System.ICloneable, System.IDisposable
{
    /// <summary>
    /// Matrix, fill and stroke stay null until their getter first runs.
    /// </summary>
    private IMatrix matrix;
    private double weight;
    private LineCapKind2 textStyle;
    private BrushInfo lineJoin;
    private float[] dashArray;
    private float margin = 10f;
    private float alpha = 1f;
    private RenderingIntent2 parent;
    private IRelativeLocation fill;
    private IPathBuilder7 stroke;
    private IByteCursor startCap;
    private IByteCursor endCap;
    /// <summary>
    /// ClipPath and mask each start as a separate GrayscaleColorSpace instance, so their getters
    /// return non-null values unless a setter stores null.
    /// </summary>
    private IImageProcessor clipPath = new GrayscaleColorSpace();
    private IImageProcessor mask = new GrayscaleColorSpace();
    private BlendMode2 style;
    private IPaintEventArgs effect;
    private float padding = 1f;
    private float spacing = 1f;
    private bool isLocked;
    private float rotation = 1f;
    private float skew = 1f;

    public ChartElement(RenderFlags2 flags)
        : base(flags)
    {
    }

    public override void Dispose()
    {
    }

    public override object Clone()
    {
        // Matrix and fill are read through their getters, so cloning also creates them in this
        // element if they were still empty.
        ChartElement obj = new ChartElement(GetSource())
        {
            matrix = GetMatrix().Clone(),
            weight = GetWeight(),
            textStyle = GetTextStyle(),
            dashArray = GetDashArray(),
            lineJoin = GetLineJoin(),
            alpha = GetAlpha(),
            margin = GetMargin(),
            parent = GetParent(),
            fill = GetFill().Clone()
        };
        // A cap may be null; only a set cap is duplicated, and a null cap stays null in the copy.
        if (GetStartCap() != null)
        {
            obj.startCap = GetStartCap().Duplicate();
        }
        if (GetEndCap() != null)
        {
            obj.endCap = GetEndCap().Duplicate();
        }
        obj.clipPath = GetClipPath();
        obj.mask = GetMask();
        obj.spacing = GetSpacing();
        obj.padding = GetPadding();
        obj.rotation = GetRotation();
        obj.skew = GetSkew();
        obj.style = GetStyle();
        obj.SetEffect(GetEffect());
        obj.SetIsLocked(GetIsLocked());
        return obj;
    }

    public IMatrix GetMatrix()
    {
        if (matrix == null)
        {
            matrix = ObjectFactory6.CreateStyle(GetSource());
        }
        return matrix;
    }

    public bool GetIsLocked()
    {
        return isLocked;
    }

    public void SetIsLocked(bool value)
    {
        isLocked = value;
    }

    public RenderingIntent2 GetParent()
    {
        return parent;
    }

    public void SetParent(RenderingIntent2 value)
    {
        parent = value;
    }

    public BlendMode2 GetStyle()
    {
        return style;
    }

    public void SetStyle(BlendMode2 value)
    {
        style = value;
    }

    public double GetWeight()
    {
        return weight;
    }

    public void SetWeight(double value)
    {
        weight = value;
    }

    public LineCapKind2 GetTextStyle()
    {
        return textStyle;
    }

    public void SetTextStyle(LineCapKind2 value)
    {
        textStyle = value;
    }

    public BrushInfo GetLineJoin()
    {
        return lineJoin;
    }

    public void SetLineJoin(BrushInfo value)
    {
        lineJoin = value;
    }

    public float[] GetDashArray()
    {
        return dashArray;
    }

    public void SetDashArray(float[] value)
    {
        dashArray = value;
    }

    public float GetMargin()
    {
        return margin;
    }

    public void SetMargin(float value)
    {
        margin = value;
    }

    public float GetAlpha()
    {
        return alpha;
    }

    public void SetAlpha(float value)
    {
        alpha = value;
    }

    public float GetPadding()
    {
        return padding;
    }

    public void SetPadding(float value)
    {
        padding = value;
    }

    public float GetSpacing()
    {
        return spacing;
    }

    public void SetSpacing(float value)
    {
        spacing = value;
    }

    public float GetRotation()
    {
        return rotation;
    }

    public void SetRotation(float value)
    {
        rotation = value;
    }

    public float GetSkew()
    {
        return skew;
    }

    public void SetSkew(float value)
    {
        skew = value;
    }

    public IRelativeLocation GetFill()
    {
        if (fill == null)
        {
            fill = ObjectFactory6.CreateFill(GetSource());
        }
        return fill;
    }

    public void SetFill(IRelativeLocation value)
    {
        fill = value;
    }

    public IPathBuilder7 GetStroke()
    {
        if (stroke == null)
        {
            stroke = ObjectFactory6.CreateBorder(GetSource());
        }
        return stroke;
    }

    public void SetStroke(IPathBuilder7 value)
    {
        stroke = value;
    }

    public IByteCursor GetStartCap()
    {
        return startCap;
    }

    public void SetStartCap(IByteCursor value)
    {
        startCap = value;
    }

    public IByteCursor GetEndCap()
    {
        return endCap;
    }

    public void SetEndCap(IByteCursor value)
    {
        endCap = value;
    }

    public IImageProcessor GetClipPath()
    {
        return clipPath;
    }

    public void SetClipPath(IImageProcessor value)
    {
        clipPath = value;
    }

    public IImageProcessor GetMask()
    {
        return mask;
    }

    public void SetMask(IImageProcessor value)
    {
        mask = value;
    }

    public IPaintEventArgs GetEffect()
    {
        return effect;
    }

    public void SetEffect(IPaintEventArgs value)
    {
        effect = value;
    }

    /// <summary>
    /// For each cap that holds an ImageResource, this walks the handle chain: while the current
    /// handle is frozen, it moves to Invert() and compares that node's matching cap's Produce()
    /// result with this one using ==. The resource is disposed only when no match is found. If this
    /// element is not frozen, the loop never runs and the resource is disposed at once.
    /// </summary>
    public void Refresh()
    {
        if (GetEndCap() is ImageResource)
        {
            ImageResource imageResource = GetEndCap() as ImageResource;
            bool flag = false;
            ICloneableHandle handle = this;
            // The walk stops only at a match or at a handle whose IsFrozen returns false.
            while (handle.IsFrozen())
            {
                handle = handle.Invert();
                // This is a direct cast, so a handle that does not implement IDocumentNode5 throws
                // InvalidCastException.
                ImageResource other = ((IDocumentNode5)handle).GetEndCap() as ImageResource;
                if (other != null && other.Produce() == imageResource.Produce())
                {
                    flag = true;
                    break;
                }
            }
            if (!flag)
            {
                imageResource.Dispose();
            }
        }
        // The end cap has been handled above, so nothing is left to do when the start cap is not
        // an ImageResource.
        if (!(GetStartCap() is ImageResource))
        {
            return;
        }
        ImageResource startResource = GetStartCap() as ImageResource;
        bool flag2 = false;
        ICloneableHandle handle2 = this;
        // This repeats the end-cap walk for the start cap and starts again from this element.
        while (handle2.IsFrozen())
        {
            handle2 = handle2.Invert();
            ImageResource other2 = ((IDocumentNode5)handle2).GetStartCap() as ImageResource;
            if (other2 != null && other2.Produce() == startResource.Produce())
            {
                flag2 = true;
                break;
            }
        }
        if (!flag2)
        {
            startResource.Dispose();
        }
    }
}
