/// <summary>
/// Adds a hatch-stroked path to an item and fills it with horizontal bands.
/// </summary>
internal sealed class HatchHelper
{
    /// <summary>
    /// The path is added even when count is zero or less, just with no bands. Each band is a closed
    /// rectangle 1.4 units tall, spans the item's full width and is centred at startY + i*step.
    /// Example: startY 10, step 5, count 3 gives bands at 9.3–10.7, 14.3–15.7 and 19.3–20.7. The
    /// same item is returned.
    /// </summary>
    public static SizedItem ApplyHatch(SizedItem item, float startY, float step, int count)
    {
        var path = new GraphicsPath2();
        path.SetStrokePaint(new HatchFill(System.Drawing.Drawing2D.HatchStyle.DashedHorizontal, ColorValue9.Black, ColorValue9.White));
        item.AddChild(path);

        float offsetY = startY;

        for (int i = 0; i < count; i++)
        {
            var tylingPattern = new ClosedPath();
            path.AddChild(tylingPattern);

            tylingPattern.AddChild(new PointPath(new float[] { 0, offsetY - 0.7f, item.GetWidth(), offsetY - 0.7f, item.GetWidth(), offsetY + 0.7f, 0, offsetY + 0.7f }));
            tylingPattern.SetClosed(true);

            offsetY += step;
        }

        return item;
    }
}
