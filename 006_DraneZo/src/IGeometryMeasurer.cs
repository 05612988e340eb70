/// <summary>
/// Measures shape bounds, an element's font and text size within a context.
/// </summary>
internal interface IGeometryMeasurer {
    System.Drawing.RectangleF MeasureBounds(exq shape);
    dts MeasureFont(IElement element);
    yhe MeasureText(ssq context, dts font, string text);
}
