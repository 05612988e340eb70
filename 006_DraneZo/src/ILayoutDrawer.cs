/// <summary>
/// Metrics and size provider that also draws an ahp at a given point and size.
/// </summary>
internal interface ILayoutDrawer : IMetrics, ISizeProvider
{
    void DrawAt(ahp p0, System.Drawing.PointF p1, System.Drawing.SizeF p2);
}
