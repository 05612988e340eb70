/*
 * Holds an element's natural size and the size it is placed at, and turns formulas into positions
 * scaled between the two. SetSize must run before positions are requested, because it fixes the
 * target size, derives the scale for each axis and resets the origin. GetPosition evaluates
 * formulas against the stored number parser and scales the result. CreateContent runs the
 * evaluator with a temporary layout and paint on the shared render context, and GetStrokeStyle
 * adjusts the source's stroke style when the element is rotated.
 */
using System;
using System.Drawing;

internal sealed class PlacedElement : IPaintState
{
    private RenderContext6 context;

    private PointF origin = PointF.Empty;

    private EvaluatorBase evaluator;

    private ILocaleNumberParser parser;

    private IRenderSource source;

    /// <summary>
    /// Placed size, set only by SetSize.
    /// </summary>
    private double targetHeight;

    private double targetWidth;

    private bool rotated;

    private double height;

    private double width;

    /// <summary>
    /// Natural size divided by target size for each axis; both stay 0 until SetSize runs, so
    /// positions computed earlier come out as 0 for finite formula values.
    /// </summary>
    private double scaleX;

    private double scaleY;

    public PlacedElement(double width, double height, IRenderSource source, EvaluatorBase evaluator, RenderContext6 context, ILocaleNumberParser parser)
    {
        this.width = width;
        this.height = height;
        this.source = source;
        this.evaluator = evaluator;
        this.context = context;
        this.parser = parser;
    }

    public void SetSize(double newWidth, double newHeight)
    {
        // -1 keeps the natural size on that axis; any other value, 0 included, is taken as given
        // and checked below.
        this.targetWidth = ((newWidth == -1.0) ? this.width : newWidth);
        this.targetHeight = ((newHeight == -1.0) ? this.height : newHeight);
        // Zero or negative target sizes throw here before any scale is computed, so the divisions
        // below never divide by zero.
        if (this.GetWidth4() <= 0.0)
            throw new System.ArgumentOutOfRangeException(StringDecoder2.GetString(1580867573));
        if (this.GetHeight5() <= 0.0)
            throw new System.ArgumentOutOfRangeException(StringDecoder2.GetString(1580867470));
        // A natural width of 200 placed at width 100 gives scaleX 2, so a formula value of 10
        // becomes 20.
        this.scaleX = this.GetWidth() / this.GetWidth4();
        this.scaleY = this.GetHeight() / this.GetHeight5();
        // A new size discards any earlier origin.
        this.SetOrigin(System.Drawing.PointF.Empty);
    }

    public System.Drawing.PointF GetPosition(ValuePair6 pair)
    {
        // The first value of the pair is horizontal and uses scaleX; the second is vertical and
        // uses scaleY.
        float x = (float)this.GetPosition(pair.GetFirstValue(), true);
        return new System.Drawing.PointF(x, (float)this.GetPosition(pair.GetSecondValue(), false));
    }

    public double GetPosition(Formula2 formula, bool horizontal)
    {
        double value = formula.Evaluate(this.GetBox());
        // Math.Round rounds halves to even, so 2.5 gives 2 and 3.5 gives 4.
        return System.Math.Round(value * (horizontal ? this.scaleX : this.scaleY));
    }

    public StrokeStyle5 GetStrokeStyle()
    {
        StrokeStyle5 style = this.source.GetStrokeStyle(this.GetContext());
        if (this.IsRotated())
        {
            // Applies Outset only when rotated, to the style object the source returned.
            style.Modifier(BorderStyle3.Outset);
        }
        return style;
    }

    public ScaledSource CreateContent(IChainable2 layout, GraphicsPath2 paint)
    {
        // Saves the current layout and paint so that the shared context can be put back as it was.
        IChainable2 previousLayout = this.GetContext().GetLayout();
        GraphicsPath2 previousPaint = this.GetContext().GetPaint();
        ScaledSource result;
        try
        {
            this.GetContext().SetLayout(layout);
            this.GetContext().SetPaint(paint);
            result = this.evaluator.GetDefaultValue(this.GetContext());
        }
        finally
        {
            // Restores them in finally, so an exception from the evaluator does not leave the
            // context holding the temporary layout and paint.
            this.GetContext().SetLayout(previousLayout);
            this.GetContext().SetPaint(previousPaint);
        }
        return result;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public double GetWidth()
    {
        return this.width;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public double GetHeight()
    {
        return this.height;
    }

    public double GetWidth4()
    {
        return this.targetWidth;
    }

    public double GetHeight5()
    {
        return this.targetHeight;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public System.Drawing.PointF GetOrigin()
    {
        return this.origin;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetOrigin(System.Drawing.PointF value)
    {
        this.origin = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ILocaleNumberParser GetBox()
    {
        // Returns the number parser that GetPosition passes to Formula2.Evaluate.
        return this.parser;
    }

    public RenderContext6 GetContext()
    {
        return this.context;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsRotated()
    {
        return this.rotated;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetRotated(bool value)
    {
        this.rotated = value;
    }
}
