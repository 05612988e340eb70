/// <summary>
/// Computes an integer rectangle for an element's region from four lengths and a units code.
/// GetFilterRegion feeds in a filter's animated x, y, width, height and filterUnits without a
/// fallback. Code 1 treats lengths as absolute, with unit type 2 taken as a percentage of the
/// viewport; a given fallback fills in attributes the element lacks. Code 2 scales each length by
/// the bounds size and offsets it by the bounds origin. Any other code yields an empty rectangle.
/// </summary>
internal static class FilterRegionCalculator
{
    public static System.Drawing.Rectangle GetFilterRegion(SvgFilterElement filter, Canvas canvas, System.Drawing.RectangleF bounds)
    {
        // With no fallback, attribute presence is never checked and every component comes from the
        // lengths.
        return ResolveRegion(filter, canvas, bounds, filter.X.AnimVal, filter.Y.AnimVal, filter.Width.AnimVal, filter.Height.AnimVal, filter.FilterUnits.AnimVal, default(System.Nullable<System.Drawing.Rectangle>));
    }
    public static System.Drawing.Rectangle ResolveRegion(SvgElement element, Canvas canvas, System.Drawing.RectangleF bounds, LengthValue xLength, LengthValue yLength, LengthValue widthLength, LengthValue heightLength, ushort units, System.Nullable<System.Drawing.Rectangle> fallback)
    {
        float x, y, width, height;
        switch (units)
        {
            case 1:
                {
                    float viewportWidth = (float)canvas.GetSession().GetViewportWidth().GetValue(TagKind.Option15);
                    float viewportHeight = (float)canvas.GetSession().GetViewportHeight().GetValue(TagKind.Option15);
                    // The fallback applies only when the attribute is absent from the element, not
                    // when it merely holds a default value.
                    if (fallback.HasValue && element.Attributes.GetNamedItem(StringDecoder2.GetString(1580719855)) == null)
                    {
                        x = fallback.Value.X;
                    }
                    else if (xLength.UnitType == 2)
                    {
                        // Unit type 2 is scaled by one hundredth of the viewport size: a value of
                        // 50 with a viewport width of 800 gives 400.
                        x = xLength.Value * viewportWidth / 100f;
                    }
                    else
                    {
                        x = (float)CssValueConverter.ConvertUnit(xLength).GetValue(TagKind.Option15);
                    }
                    if (fallback.HasValue && element.Attributes.GetNamedItem(StringDecoder2.GetString(1580719866)) == null)
                    {
                        y = fallback.Value.Y;
                    }
                    else if (yLength.UnitType == 2)
                    {
                        y = yLength.Value * viewportHeight / 100f;
                    }
                    else
                    {
                        y = (float)CssValueConverter.ConvertUnit(yLength).GetValue(TagKind.Option15);
                    }
                    if (fallback.HasValue && element.Attributes.GetNamedItem(StringDecoder2.GetString(1580724628)) == null)
                    {
                        width = fallback.Value.Width;
                    }
                    else if (widthLength.UnitType == 2)
                    {
                        width = widthLength.Value * viewportWidth / 100f;
                    }
                    else
                    {
                        width = (float)CssValueConverter.ConvertUnit(widthLength).GetValue(TagKind.Option15);
                    }
                    if (fallback.HasValue && element.Attributes.GetNamedItem(StringDecoder2.GetString(1580725828)) == null)
                    {
                        height = fallback.Value.Height;
                    }
                    else if (heightLength.UnitType == 2)
                    {
                        height = heightLength.Value * viewportHeight / 100f;
                    }
                    else
                    {
                        height = (float)CssValueConverter.ConvertUnit(heightLength).GetValue(TagKind.Option15);
                    }
                    break;
                }
            case 2:
                {
                    // Lengths act as fractions of the bounds: 0.1 with a width of 200 gives 20,
                    // and a unit-type-2 value of 10 gives 10 × 200 / 100 = 20. Only x and y are
                    // then shifted by the bounds origin.
                    System.Drawing.SizeF size = new System.Drawing.SizeF(bounds.Width, bounds.Height);
                    x = xLength.Value * size.Width;
                    if (xLength.UnitType == 2)
                    {
                        x /= 100;
                    }
                    y = yLength.Value * size.Height;
                    if (yLength.UnitType == 2)
                    {
                        y /= 100;
                    }
                    width = widthLength.Value * size.Width;
                    if (widthLength.UnitType == 2)
                    {
                        width /= 100;
                    }
                    height = heightLength.Value * size.Height;
                    if (heightLength.UnitType == 2)
                    {
                        height /= 100;
                    }
                    x += bounds.X;
                    y += bounds.Y;
                    break;
                }
            default:
                return new System.Drawing.Rectangle(0, 0, 0, 0);
        }
        // The origin is floored and the size ceiled separately: x 10.6 and width 20.2 become 10
        // and 21.
        return new System.Drawing.Rectangle((int)System.Math.Floor(x), (int)System.Math.Floor(y), (int)System.Math.Ceiling(width), (int)System.Math.Ceiling(height));
    }
}
