using System;
using System.Drawing;
using System.Collections.Generic;

/// <summary>
/// Base for gradient shading builders; subclasses supply geometry, colours and growth steps, and
/// Build turns them into a paint.
/// </summary>
internal abstract class ShapeBase2
{
    #region Abstract Readers

    protected abstract float ReadPointAX();
    protected abstract float ReadPointAY();
    protected abstract float ReadPointBX();
    protected abstract float ReadPointBY();
    protected abstract float ReadRadiusA();
    protected abstract float ReadRadiusB();
    protected abstract float ReadSkew();
    protected abstract float ReadSpacing();
    protected abstract Color ReadFillColor();
    protected abstract Color ReadStrokeColor();
    protected abstract bool HasTopGrowth();
    protected abstract bool HasBottomGrowth();
    protected abstract bool IsFilled();
    protected abstract bool IsHollow();
    #endregion
    private readonly float _epsilon;

    protected RectangleF Bounds;

    private RectangleF _extent;
    private List<IColorSetting> _boundaryPoints;
    private IGraphicsFactory _colorSpace;
    private float _originX;
    private float _originY;
    private float _endX;
    private float _endY;

    #region Abstract Methods
    protected abstract void GrowTop();
    protected abstract void GrowBottom();
    protected abstract float ReadDelta();
    protected abstract float ReadScale();
    protected abstract void ApplyTopGrowth(float d);
    protected abstract void ApplyBottomGrowth(float d);
    #endregion
    /// <summary>
    ///     Initializes a new instance of the <see cref="ShapeBase2"/> class.
    /// </summary>
    /// <param name="colorSpace">The graphics factory.</param>
    /// <param name="boundaryPoints">The boundary points.</param>
    /// <param name="unitBounds">The extent.</param>
    /// <param name="bounds">The bounds.</param>
    /// <param name="epsilon">The opacity.</param>
    protected ShapeBase2(
        IGraphicsFactory colorSpace,
        List<IColorSetting> boundaryPoints,
        RectangleF unitBounds,
        RectangleF bounds,
        float epsilon)
    {
        // The epsilon value is applied as the opacity of the gradient brush produced by Build.
        _epsilon = epsilon;
        SetExtent(unitBounds);
        Bounds = bounds;
        SetPoints(boundaryPoints);
        SetStyle(colorSpace);
    }

    /// <summary>
    ///     Gets the extent.
    /// </summary>
    protected RectangleF GetExtent()
    {
        return _extent;
    }
    /// <summary>
    ///     Sets the extent.
    /// </summary>
    /// <param name="extent">The extent.</param>
    private void SetExtent(RectangleF extent)
    {
        _extent = extent;
    }

    /// <summary>
    ///     Gets the boundary points.
    /// </summary>
    protected List<IColorSetting> GetPoints()
    {
        return _boundaryPoints;
    }

    private void SetPoints(List<IColorSetting> boundaryPoints)
    {
        _boundaryPoints = boundaryPoints;
    }

    /// <summary>
    ///     Gets the graphics factory.
    /// </summary>
    protected IGraphicsFactory GetStyle()
    {
        return _colorSpace;
    }

    private void SetStyle(IGraphicsFactory colorSpace)
    {
        _colorSpace = colorSpace;
    }

    /// <summary>
    ///     Gets the origin x.
    /// </summary>
    protected float GetOriginX()
    {
        return _originX;
    }
    /// <summary>
    ///     Sets the origin x.
    /// </summary>
    /// <param name="value">The value.</param>
    private void SetOriginX(float value)
    {
        _originX = value;
    }

    /// <summary>
    ///     Gets the origin y.
    /// </summary>
    protected float GetOriginY()
    {
        return _originY;
    }

    private void SetOriginY(float value)
    {
        _originY = value;
    }

    /// <summary>
    ///     Gets the end x.
    /// </summary>
    protected float GetEndX()
    {
        return _endX;
    }
    /// <summary>
    ///     Sets the end x.
    /// </summary>
    /// <param name="value">The value.</param>
    private void SetEndX(float value)
    {
        _endX = value;
    }

    /// <summary>
    ///     Gets the end y.
    /// </summary>
    protected float GetEndY()
    {
        return _endY;
    }
    /// <summary>
    ///     Sets the end y.
    /// </summary>
    /// <param name="value">The value.</param>
    private void SetEndY(float value)
    {
        _endY = value;
    }
    /// <summary>
    /// Projects points A and B onto a line through (RadiusA, RadiusB) with direction (Delta,
    /// Scale); both the denominator and the X step divide by Delta or Delta²+Scale², so Delta and
    /// Scale must not both be zero.
    /// </summary>
    private void ComputeEndpoints()
    {
        SetOriginY((ReadScale() * ReadScale() * ReadPointAY() + ReadDelta() * ReadScale() * ReadPointAX() + ReadDelta() * ReadDelta() * ReadRadiusB() - ReadDelta() * ReadScale() * ReadRadiusA()) / (ReadDelta() * ReadDelta() + ReadScale() * ReadScale()));
        SetEndY((ReadScale() * ReadScale() * ReadPointBY() + ReadDelta() * ReadScale() * ReadPointBX() + ReadDelta() * ReadDelta() * ReadRadiusB() - ReadDelta() * ReadScale() * ReadRadiusA()) / (ReadDelta() * ReadDelta() + ReadScale() * ReadScale()));
        // With Delta zero the line is vertical at x = RadiusA, so both X values collapse onto it
        // instead of dividing by zero.
        if (ReadDelta() == 0.0f)
        {
            SetOriginX(ReadRadiusA());
            SetEndX(ReadRadiusA());
        }
        else
        {
            // X is recovered from the already computed Y, so SetOriginY and SetEndY must run
            // before these lines.
            SetOriginX(-ReadScale() * (GetOriginY() - ReadPointAY()) / ReadDelta() + ReadPointAX());
            SetEndX(-ReadScale() * (GetEndY() - ReadPointBY()) / ReadDelta() + ReadPointBX());
        }
    }

    /// <summary>
    ///     Extends the shading at its start.
    /// </summary>
    /// <param name="iClippingCornerLength">Length of the extending line.</param>
    protected void ExtendStart(float iClippingCornerLength)
    {
        // Rescales every stop width w to w + L·(1 − w), squeezing stops towards 1 so that a new
        // stop fits at 0; for example, L = 0.2 moves 0.5 to 0.6.
        foreach (IColorSetting point in GetPoints())
        {
            point.SetWidth(point.GetWidth() + iClippingCornerLength * (1 - point.GetWidth()));
        }

        // The inserted stop at width 0 repeats the first colour, so the extended start shows a
        // flat band; the list must not be empty.
        GetPoints().Insert(0, GetStyle().CreatePen(GetPoints()[0].GetColor(), 0));
    }

    /// <summary>
    ///     Extends the shading at its end.
    /// </summary>
    /// <param name="shrinkCoefficient">Length of the shrinking line.</param>
    protected void ExtendEnd(float shrinkCoefficient)
    {
        // Scales every stop width by (1 − k), freeing the range from 1 − k to 1 for the appended
        // end stop; for example, k = 0.25 moves 0.8 to 0.6.
        foreach (IColorSetting point in GetPoints())
        {
            point.SetWidth(point.GetWidth() - shrinkCoefficient * point.GetWidth());
        }

        // The appended stop at width 1 repeats the last colour, producing a flat band at the end.
        GetPoints().Add(GetStyle().CreatePen(GetPoints()[GetPoints().Count - 1].GetColor(), 1));
    }

    /// <summary>
    ///     Generates shading.
    /// </summary>
    public IPaint Build()
    {
        // Endpoints are computed first, even when a solid brush is returned below.
        ComputeEndpoints();

        // A filled shape takes precedence over a hollow one, and both skip the gradient entirely.
        if (IsFilled())
        {
            return GetStyle().CreateSolidBrush(ReadFillColor());
        }

        if (IsHollow())
        {
            return GetStyle().CreateSolidBrush(ReadStrokeColor());
        }

        if (HasTopGrowth())
        {
            // Bounds diagonal before growth; the fraction (b − a) / b is the share of the new
            // diagonal that the growth added. For example, 10 growing to 12.5 gives 0.2. If Bounds
            // is empty after growth, b is zero and the ratio is NaN.
            float a = (float) Math.Sqrt(Bounds.Width * Bounds.Width + Bounds.Height * Bounds.Height);
            GrowTop();
            float b = (float) Math.Sqrt(Bounds.Width * Bounds.Width + Bounds.Height * Bounds.Height);
            float c = (b - a) / b;
            ApplyTopGrowth(c);
        }

        if (HasBottomGrowth())
        {
            // The bottom growth is measured from the bounds as left by any top growth, so the
            // order of the two steps matters.
            float a = (float) Math.Sqrt(Bounds.Width * Bounds.Width + Bounds.Height * Bounds.Height);
            GrowBottom();
            float b = (float) Math.Sqrt(Bounds.Width * Bounds.Width + Bounds.Height * Bounds.Height);
            float c = (b - a) / b;
            ApplyBottomGrowth(c);
        }

        IBoundedElement Shading = GetStyle().CreateGradientBrush(UnitConverter.ToDeviceUnits(Bounds), GetPoints().ToArray());
        Shading.SetOpacity(_epsilon);
        // Tiling with an X flip mirrors the gradient outside its own range instead of repeating it
        // with a hard edge.
        Shading.SetLayout(TileMode.TileFlipX);
        return Shading;
    }
}
