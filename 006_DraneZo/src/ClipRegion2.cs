/// <summary>
/// Base class for regions whose bounds are checked against, and grown towards, an outer extent.
/// </summary>
internal abstract class ClipRegion2 : ShapeBase2
{
    /// <summary>
    /// Gets the left side of the rectangle.
    /// </summary>
    /// <returns>Returns the rectangle left side value.</returns>
    protected override float ReadRadiusA()
    {
        return Bounds.X;
    }

    /// <summary>
    /// Gets the top of the rectangle.
    /// </summary>
    /// <returns>Returns the rectangle top value.</returns>
    protected override float ReadRadiusB()
    {
        return Bounds.Y;
    }

    /// <summary>
    /// Gets the right side of the rectangle.
    /// </summary>
    /// <returns>Returns the rectangle right side value.</returns>
    protected override float ReadSkew()
    {
        return Bounds.X + Bounds.Width;
    }

    /// <summary>
    /// Gets the bottom of the rectangle.
    /// </summary>
    /// <returns>Returns the rectangle bottom value.</returns>
    protected override float ReadSpacing()
    {
        return Bounds.Y + Bounds.Height;
    }

    protected override float ReadPointAX()
    {
        return GetExtent().X;
    }

    protected override float ReadPointAY()
    {
        return GetExtent().Y;
    }

    protected override float ReadPointBX()
    {
        return GetExtent().X + GetExtent().Width;
    }

    protected override float ReadPointBY()
    {
        return GetExtent().Y + GetExtent().Height;
    }

    protected override bool IsFilled()
    {
        // True when the left and top edges lie at or beyond the extent end on both axes.
        return ReadRadiusA() >= GetEndX() && ReadRadiusB() >= GetEndY();
    }

    protected override bool IsHollow()
    {
        // True when the right and bottom edges lie at or before the extent origin on both axes.
        return ReadSkew() <= GetOriginX() && ReadSpacing() <= GetOriginY();
    }

    /// <summary>
    /// Gets the width of the rectangle.
    /// </summary>
    /// <returns>Returns the rectangle width value.</returns>
    protected override float ReadWidth()
    {
        return Bounds.Width;
    }

    /// <summary>
    /// Gets the height of the rectangle.
    /// </summary>
    /// <returns>Returns the rectangle height value.</returns>
    protected override float ReadScale()
    {
        return Bounds.Height;
    }

    protected override bool HasTopGrowth()
    {
        // Growth is needed if the extent starts before the bounds on either axis.
        return GetOriginX() < ReadRadiusA() || GetOriginY() < ReadRadiusB();
    }

    protected override bool HasBottomGrowth()
    {
        // Growth is needed if the extent ends after the bounds on either axis.
        return GetEndX() > ReadSkew() || GetEndY() > ReadSpacing();
    }

    protected override void GrowTop()
    {
        // Moves the top-left corner out to the extent origin, widening by the same amount so the
        // right and bottom edges stay put; with X=10, width 20 and origin X=4, width becomes 26
        // and X becomes 4.
        float width = Bounds.Width + (Bounds.X - GetOriginX());
        Bounds.Width = width;
        float height = Bounds.Height + (Bounds.Y - GetOriginY());
        Bounds.Height = height;
        // Width and height must be computed from the old X and Y before they are overwritten here.
        Bounds.X = GetOriginX();
        Bounds.Y = GetOriginY();
    }

    protected override void GrowBottom()
    {
        // Distance from the current right and bottom edges to the extent end; a negative value
        // shrinks the bounds.
        float deltaX = GetEndX() - (Bounds.X + Bounds.Width);
        float deltaY = GetEndY() - (Bounds.Y + Bounds.Height);
        Bounds.Width += deltaX;
        Bounds.Height += deltaY;
    }
}
