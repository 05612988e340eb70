/// <summary>
///     A rectangle given by its position and size.
/// </summary>
internal sealed class FloatRect2 : AlignmentBase
{
    /// <summary>
    ///     The x coordinate.
    /// </summary>
    public float X;

    /// <summary>
    ///     The y coordinate.
    /// </summary>
    public float Y;

    /// <summary>
    ///     The width.
    /// </summary>
    public float Width;

    /// <summary>
    ///     The height.
    /// </summary>
    public float Height;

    /// <summary>
    ///     Constructs an instance of <see cref="FloatRect2"/>.
    /// </summary>
    /// <param name="x">The x value.</param>
    /// <param name="y">The y value.</param>
    /// <param name="width">The width value.</param>
    /// <param name="height">The height value.</param>
    public FloatRect2(float x, float y, float width, float height)
    {
        this.X = x;
        this.Y = y;
        this.Width = width;
        this.Height = height;
    }

    /// <summary>
    /// Fields are compared within a tolerance, so equality may not be transitive. Null operands
    /// throw because fields are read directly.
    /// </summary>
    public static bool operator ==(FloatRect2 xyl, FloatRect2 xym)
    {
        // Each float is widened to double before the tolerance check.
        var flag = CommonHelpers.IsWithinEpsilon((double)xyl.X, (double)xym.X) && CommonHelpers.IsWithinEpsilon((double)xyl.Y, (double)xym.Y) && CommonHelpers.IsWithinEpsilon((double)xyl.Width, (double)xym.Width) && CommonHelpers.IsWithinEpsilon((double)xyl.Height, (double)xym.Height);
        return flag;
    }

    public static bool operator !=(FloatRect2 xyl, FloatRect2 xym)
    {
        // Defined as the exact negation of == so the two operators always agree.
        var flag = !(xyl == xym);

        return flag;
    }
}
