/// <summary>
/// Builds a marker's viewport matrix: resolves the parent marker's animated width and height to
/// pixels, maps its viewBox into a rectangle of that size at the origin under its
/// preserveAspectRatio, then zeroes the E and F entries (translation) before returning.
/// </summary>
internal sealed class MarkerTransformBuilder : ILayoutBuilder
{
    public IMatrix BuildLayout(IRenderingSession session, IRenderContext3 context)
    {
        var markerElem = (ElementKind47)context.GetParent();
        var markerWidth = (float)LengthConverter4.GetAbsoluteValue(markerElem.MarkerWidth.AnimVal, context, StringTable5.Lookup(-844738425)).ConvertTo(Unit.Pixel);
        var markerHeight = (float)LengthConverter4.GetAbsoluteValue(markerElem.MarkerHeight.AnimVal, context, StringTable5.Lookup(-844736841)).ConvertTo(Unit.Pixel);

        var result = AffineMatrix2.MatrixHelper.ToMatrix(TransformBuilder.CreateViewBoxTransform(markerElem.ViewBox.AnimVal, GeometryHelper.CreateRectangle(0f, 0f, markerWidth, markerHeight), markerElem.PreserveAspectRatio.AnimVal));
        result.SetE(0f);
        result.SetF(0f);
        return result;
    }
}
