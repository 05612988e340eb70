/// <summary>
/// Takes the fill color from the first point and the stroke color from the last, so at least one
/// point is needed; top growth extends the start and bottom growth the end.
/// </summary>
internal sealed class GradientStopRange : RectangleResizer
{
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Drawing.Color ReadFillColor()
    {
        return GetPoints()[0].GetColor();
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Drawing.Color ReadStrokeColor()
    {
        System.Collections.Generic.List<IColorSetting> points = GetPoints();
        return points[GetPoints().Count - 1].GetColor();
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
