/// <summary>
/// Class used for modification the position.
/// </summary>
internal sealed class PointValue3 : IScalePair, IProducer<System.Drawing.PointF>
{
    /// <summary>
    /// The stored point also serves as the scale pair.
    /// </summary>
    private System.Drawing.PointF point;

    #region Constructors

    public PointValue3(int x, int y)
    {
        // Ints are widened to float, which can round values beyond 2^24.
        point = new System.Drawing.PointF(x, y);
    }

    public PointValue3(float x, float y)
    {
        point = new System.Drawing.PointF(x, y);
    }

    #endregion

    public System.Drawing.PointF Produce()
    {
        return point;
    }

    /// <summary>
    /// The point's X and Y are returned directly as the horizontal and vertical scale factors.
    /// </summary>
    public float GetScaleX()
    {
        return point.X;
    }

    public float GetScaleY()
    {
        return point.Y;
    }
}
