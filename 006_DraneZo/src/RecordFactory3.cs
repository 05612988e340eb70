internal sealed partial class RecordFactory3 : MarkerRenderer<SvgPolygonElement>
{
    /// <summary>
    /// Creates a new instance from the current GetElement() and GetStyle() results; neither is
    /// cloned here.
    /// </summary>
    public override FilterNode Clone()
    {
        SvgPolygonElement element = GetElement();
        return new RecordFactory3(element, GetStyle());
    }
}
