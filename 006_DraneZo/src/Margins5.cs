using System.Drawing;

/// <summary>
/// Holds four margins as fractions of the rectangle they inset, not as absolute lengths.
/// </summary>
internal sealed class Margins5
{
    /// <summary>
    /// The bottom
    /// </summary>
    private ScaledCoordinate bottomBorder = new ScaledCoordinate();

    /// <summary>
    /// The left
    /// </summary>
    private ScaledCoordinate leftBorder = new ScaledCoordinate();

    /// <summary>
    /// The right
    /// </summary>
    private ScaledCoordinate rightBorder = new ScaledCoordinate();

    /// <summary>
    /// The top
    /// </summary>
    private ScaledCoordinate topBorder = new ScaledCoordinate();

    /// <summary>
    /// Initializes a new instance of the <see cref="Margins5" /> class.
    /// </summary>
    public Margins5()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Margins5" /> class.
    /// </summary>
    /// <param name="left">The left.</param>
    /// <param name="top">The top.</param>
    /// <param name="right">The right.</param>
    /// <param name="bottom">The bottom.</param>
    public Margins5(double left, double top, double right, double bottom)
    {
        // Each side is converted through FromValue, unlike the other constructor, which stores the
        // given instances as they are.
        this.bottomBorder = ScaledCoordinate.FromValue(bottom);
        this.leftBorder = ScaledCoordinate.FromValue(left);
        this.rightBorder = ScaledCoordinate.FromValue(right);
        this.topBorder = ScaledCoordinate.FromValue(top);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Margins5" /> class.
    /// </summary>
    /// <param name="left">The left.</param>
    /// <param name="top">The top.</param>
    /// <param name="right">The right.</param>
    /// <param name="bottom">The bottom.</param>
    public Margins5(ScaledCoordinate left, ScaledCoordinate top, ScaledCoordinate right, ScaledCoordinate bottom)
    {
        bottomBorder = bottom;
        leftBorder = left;
        rightBorder = right;
        topBorder = top;
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <param name="bottom">An object to compare with this object.</param>
    /// <returns>
    /// true if the current object is equal to the <paramref name="bottom" /> parameter; otherwise, false.
    /// </returns>
    public bool EqualsMargins(Margins5 bottom)
    {
        if (bottom == null)
        {
            return false;
        }

        // Inside the class this is a reference comparison, since no equality operator is declared.
        if (this == bottom)
        {
            return true;
        }

        // Null borders compare equal to each other through object.Equals.
        return object.Equals(bottom.bottomBorder, bottomBorder) && object.Equals(bottom.leftBorder, leftBorder) && object.Equals(bottom.rightBorder, rightBorder) && object.Equals(bottom.topBorder, topBorder);
    }

    /// <summary>
    /// Determines whether the specified <see cref="System.Object" /> is equal to this instance.
    /// </summary>
    /// <param name="bottom">The <see cref="System.Object" /> to compare with this instance.</param>
    /// <returns>
    /// <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(object bottom)
    {
        if (bottom == null)
        {
            return false;
        }

        if (this == bottom)
        {
            return true;
        }

        // Exact type match keeps equality symmetric.
        if (bottom.GetType() != typeof(Margins5))
        {
            return false;
        }

        return this.EqualsMargins((Margins5)bottom);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>
    /// A hash code for the current <see cref="System.Object" />.
    /// </returns>
    public override int GetHashCode()
    {
        unchecked
        {
            // Null borders hash as zero, consistent with null-tolerant equality.
            return (((((bottomBorder != null ? this.bottomBorder.GetHashCode() : 0) * 397) ^ (leftBorder != null ? this.leftBorder.GetHashCode() : 0)) * 397) ^ (rightBorder != null ? this.rightBorder.GetHashCode() : 0)) * 397 ^ (topBorder != null ? this.topBorder.GetHashCode() : 0);
        }
    }

    /// <summary>
    /// Clones this instance.
    /// </summary>
    /// <returns>Copy of object.</returns>
    public Margins5 Clone()
    {
        // The copy shares the same border instances; later changes to a border object show in both
        // copies.
        var result = new Margins5();
        result.SetTop(this.GetTop());
        result.SetBottom(GetBottom());
        result.SetLeft(GetLeft());
        result.SetRight(GetRight());

        return result;
    }

    /// <summary>
    /// Gets the clip rectangle given the original rectangle.
    /// </summary>
    /// <param name="originalRectangle">The original rectangle.</param>
    /// <returns>Clipped rectangle.</returns>
    public RectangleF InsetRectangle(RectangleF originalRectangle)
    {
        // Margins scale with the rectangle: left 0.1 on width 200 moves the left edge 20 units.
        double x = this.GetLeft().GetValue() * originalRectangle.Width;
        double y = this.GetTop().GetValue() * originalRectangle.Height;

        // Margins summing above 1 on an axis give a rectangle with negative width or height, with
        // no clamping.
        return RectangleF.FromLTRB(
            (float)(originalRectangle.Left + x),
            (float)(originalRectangle.Top + y),
            (float)(originalRectangle.Right - (this.GetRight().GetValue() * originalRectangle.Width)),
             (float)(originalRectangle.Bottom - (this.GetBottom().GetValue() * originalRectangle.Height)));
    }

    /// <summary>
    /// Gets the bottom clipping border.
    /// </summary>
    /// <value>
    /// The bottom clipping border value.
    /// </value>
    public ScaledCoordinate GetBottom()
    {
        return bottomBorder;
    }

    /// <summary>
    /// Sets the bottom clipping border.
    /// </summary>        
    /// <value>
    /// The bottom clipping border value.
    /// </value>
    public void SetBottom(ScaledCoordinate value)
    {
        bottomBorder = value;
    }

    /// <summary>
    /// Gets the top clipping border.
    /// </summary>
    /// <value>
    /// The top clipping border value.
    /// </value>
    public ScaledCoordinate GetTop()
    {
        return topBorder;
    }

    /// <summary>
    /// Sets the top clipping border.
    /// </summary>        
    /// <value>
    /// The top clipping border value.
    /// </value>
    public void SetTop(ScaledCoordinate value)
    {
        topBorder = value;
    }

    /// <summary>
    /// Gets the left clipping border.
    /// </summary>
    /// <value>
    /// The left clipping border value.
    /// </value>
    public ScaledCoordinate GetLeft()
    {
        return leftBorder;
    }

    /// <summary>
    /// Sets the left clipping border.
    /// </summary>        
    /// <value>
    /// The left clipping border value.
    /// </value>
    public void SetLeft(ScaledCoordinate value)
    {
        leftBorder = value;
    }

    /// <summary>
    /// Gets the right clipping border.
    /// </summary>
    /// <value>
    /// The right clipping border value.
    /// </value>
    public ScaledCoordinate GetRight()
    {
        return rightBorder;
    }

    /// <summary>
    /// Sets the right clipping border.
    /// </summary>        
    /// <value>
    /// The right clipping border value.
    /// </value>
    public void SetRight(ScaledCoordinate value)
    {
        rightBorder = value;
    }
}
