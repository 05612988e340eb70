/// <summary>
/// Returns a rectangle's midpoint; for example, (10, 20, 4, 6) gives (12, 23).
/// </summary>
internal static class RectCenter
{
    public static System.Drawing.PointF GetCenter(System.Drawing.RectangleF rect)
    {
        return new System.Drawing.PointF(rect.X + (rect.Width / 2f), rect.Y + (rect.Height / 2f));
    }
}
