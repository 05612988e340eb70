/// <summary>
/// Builds a translation matrix that shifts a marker by minus its reference point. A refX or refY of
/// unit type 2 is a percentage of the viewBox width or height, so 50 on a width of 20 gives 10
/// before device conversion; other units go through CssValueConverter.
/// </summary>
internal sealed class ReferenceOffsetResolver : IPrinter
{
    private const ushort PercentageUnitType = 2;

    public IPathBuilder4 Print(IResourceSession session, Canvas canvas)
    {
        var marker = (SvgMarkerElement)canvas.GetElement();

        float offsetX;
        if (marker.RefX.AnimVal.UnitType == PercentageUnitType)
            offsetX = UnitConverter.ToDeviceUnits(marker.RefX.AnimVal.Value / 100f * marker.ViewBox.AnimVal.Width);
        else
            offsetX = (float)CssValueConverter.ConvertUnit(marker.RefX.AnimVal).bbms(TagKind.Option14);

        float offsetY;
        if (marker.RefY.AnimVal.UnitType == PercentageUnitType)
            offsetY = UnitConverter.ToDeviceUnits(marker.RefY.AnimVal.Value / 100f * marker.ViewBox.AnimVal.Height);
        else
            offsetY = (float)CssValueConverter.ConvertUnit(marker.RefY.AnimVal).bbms(TagKind.Option14);

        return ((IGraphicsFactory)canvas.GetContext()).SetMatrix(1f, 0f, 0f, 1f, -offsetX, -offsetY);
    }
}
