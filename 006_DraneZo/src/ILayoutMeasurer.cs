/// <summary>
/// Measures an element within an available width, returning width, height, lines and overflow
/// through out parameters; one overload adds force.
/// </summary>
internal interface ILayoutMeasurer {
    void Measure(IPageElement2 element, hms context, double availableWidth, out double width, out double height, out amf[] lines, out bool overflow, bool force);
    void Measure(IPageElement2 element, hms context, double availableWidth, out double width, out double height, out amf[] lines, out bool overflow);
}
