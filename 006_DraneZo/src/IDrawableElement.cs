/// <summary>
/// Adds one Draw call taking a frj argument, a position and a size.
/// </summary>
internal interface IDrawableElement : IStyleMetrics, ISizeProvider3
{void Draw(frj p0, System.Drawing.PointF p1, System.Drawing.SizeF p2);
}
