/// <summary>
/// Adjusts a point and a size in place by reference, returning a boolean.
/// </summary>
internal interface IPointSizeAdjuster
{
    bool AdjustPointSize(ref System.Drawing.PointF point, ref System.Drawing.SizeF size);
}
