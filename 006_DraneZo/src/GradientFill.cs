/*
 * Gradient region whose fill color comes from the first point and whose stroke color comes from
 * the last, so a single point gives both. Growth at the top extends the start, and growth at the
 * bottom extends the end.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class GradientFill : ClipRegion2
{
    protected override Color ReadFillColor()
    {
        Color result = GetPoints()[0].GetColor();
        return result;
    }

    protected override Color ReadStrokeColor()
    {
        List<IColorSetting> list = GetPoints();

        int index = GetPoints().Count - 1;

        Color result = list[index].GetColor();
        return result;
    }

    protected override void ApplyTopGrowth(float amount)
    {
        ExtendStart(amount);
    }

    protected override void ApplyBottomGrowth(float amount)
    {
        ExtendEnd(amount);
    }
}
