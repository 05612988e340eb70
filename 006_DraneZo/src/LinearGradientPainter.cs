/*
 * Builds a paint object for a linear gradient from its stop colors and its two endpoints. The
 * paint method resolves the endpoints in one of two unit modes and maps them through the gradient
 * transform. It then derives a bounding box and an angle in degrees from the mapped points. With
 * spread method 1, the angle's quadrant picks one of four painter classes. Otherwise a gradient
 * brush from the element's context receives the box, the angle and a tile mode. Attribute values
 * are read through ResolveHandler, keyed by the same decoded names that the accessor dictionary
 * registers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;

/// <summary>
/// Represents a <see cref="SvgLinearGradientElement">gradient</see> that is based on a series of stop colors.
/// </summary>
/// <remarks>
/// The creation of the gradient is defined by <see cref="SvgLinearGradientElement.X1">X1</see>,
/// <see cref="SvgLinearGradientElement.Y1">Y1</see>, <see cref="SvgLinearGradientElement.X2">X2</see> and <see cref="SvgLinearGradientElement.Y2">Y2</see>.
///</remarks>
internal sealed class LinearGradientPainter : GradientBase2<SvgLinearGradientElement>
{
    /// <summary>
    /// Creates a brush based on a linear gradient.
    /// </summary>
    /// <inheritdoc/>
    /// <returns>A brush that is a linear gradient.</returns>
    public override IPaint __n8a78f05eaed868cfdfc916a2(IResourceSession graphics, Canvas element, float opacity, CancellationToken token)
    {
        // Without stops there is nothing to paint, so null is returned before any bounds or
        // transform work.
        if (GetStops(element.GetContext()).Length == 0)
        {
            return null;
        }

        // Without a resource session, a transparent solid brush from the element's context stands
        // in for the gradient.
        if (graphics == null)
        {
            return element.GetContext().CreateSolidBrush(Color.Transparent);
        }

        RectangleF boundingBox = RectangleF.Empty;
        SvgTransform trans;
        // Each gradient transform entry is appended to this matrix in list order, so reordering
        // the list changes the combined mapping applied to both endpoints.
        IPathBuilder4 ctmvtm = ((IGraphicsFactory)element.GetContext()).GetMatrix();
        foreach (SvgTransform item in GetGradientTransform())
        {
            trans = item;
            ctmvtm.AppendPath(SvgMatrix.MatrixAccessor.GetMatrix(trans.Matrix));
        }

        float angle;
        PointF sPoint = PointF.Empty, ePoint = PointF.Empty;
        // Active elements use their transformed bounds; other elements use fallback bounds. Both
        // endpoint branches scale by this rectangle.
        RectangleF boundsRect = element.GetActive() ? element.GetTransformedBounds(true) : element.GetFallbackBounds();
        // Units value 2 treats coordinates as fractions of the bounds. A percentage is divided by
        // 100 and scaled, and a converted value is multiplied by width or height. For example,
        // with width 200, x1 of 50 percent gives 100, and a converted 0.25 gives 50.
        if (GetGradientUnits() == 2)
        {
            // An empty width or height would collapse every coordinate, so null is returned.
            if (boundsRect.Height == 0 || boundsRect.Width == 0)
            {
                return null;
            }

            float x1, y1, x2, y2;
            if (GetX1().UnitType == 2)
            {
                x1 = GetX1().Value / 100f * boundsRect.Width;
            }
            else
            {
                x1 = (float)CssValueConverter.ConvertUnit(GetX1()).bbms(TagKind.Option15);
                x1 *= boundsRect.Width;
            }

            if (GetY1().UnitType == 2)
            {
                y1 = GetY1().Value / 100f * boundsRect.Height;
            }
            else
            {
                y1 = (float)CssValueConverter.ConvertUnit(GetY1()).bbms(TagKind.Option15);
                y1 *= boundsRect.Height;
            }

            if (GetX2().UnitType == 2)
            {
                x2 = GetX2().Value / 100f * boundsRect.Width;
            }
            else
            {
                x2 = (float)CssValueConverter.ConvertUnit(GetX2()).bbms(TagKind.Option15);
                x2 *= boundsRect.Width;
            }

            if (GetY2().UnitType == 2)
            {
                y2 = GetY2().Value / 100f * boundsRect.Height;
            }
            else
            {
                y2 = (float)CssValueConverter.ConvertUnit(GetY2()).bbms(TagKind.Option15);
                y2 *= boundsRect.Height;
            }

            sPoint = ctmvtm.TransformPoint(new PointF(x1, y1));
            ePoint = ctmvtm.TransformPoint(new PointF(x2, y2));
            // The box takes the smaller coordinate as its origin and the larger as a temporary far
            // edge, then subtracts. For example, s=(30,10) and e=(10,40) give X=10, Y=10, width 20
            // and height 30.
            boundingBox.X = sPoint.X > ePoint.X ? ePoint.X : sPoint.X;
            boundingBox.Y = sPoint.Y > ePoint.Y ? ePoint.Y : sPoint.Y;
            boundingBox.Width = sPoint.X > ePoint.X ? sPoint.X : ePoint.X;
            boundingBox.Height = sPoint.Y > ePoint.Y ? sPoint.Y : ePoint.Y;
            boundingBox.Height -= boundingBox.Y;
            boundingBox.Width -= boundingBox.X;
            // Only this branch offsets the box by the bounds origin, because the points were
            // computed relative to the bounds size alone.
            boundingBox.X += boundsRect.X;
            boundingBox.Y += boundsRect.Y;
            // This branch takes the arctangent of dx/dy. When the points share a coordinate, the
            // ratio is zero, infinite or NaN; the checks after both branches overwrite the angle
            // in those cases.
            angle = (float)(Math.Atan((ePoint.X - sPoint.X) / (ePoint.Y - sPoint.Y)) * 180 / Math.PI);
        }
        else if (GetGradientUnits() == 1)
        {
            // Units value 1 uses converted lengths as given. Percentages are still taken of the
            // bounds width or height, and no bounds offset is added afterwards.
            float x1, y1, x2, y2;
            if (GetX1().UnitType == 2)
            {
                x1 = GetX1().Value / 100f * boundsRect.Width;
            }
            else
            {
                x1 = (float)CssValueConverter.ConvertUnit(GetX1()).bbms(TagKind.Option15);
            }

            if (GetY1().UnitType == 2)
            {
                y1 = GetY1().Value / 100f * boundsRect.Height;
            }
            else
            {
                y1 = (float)CssValueConverter.ConvertUnit(GetY1()).bbms(TagKind.Option15);
            }

            if (GetX2().UnitType == 2)
            {
                x2 = GetX2().Value / 100f * boundsRect.Width;
            }
            else
            {
                x2 = (float)CssValueConverter.ConvertUnit(GetX2()).bbms(TagKind.Option15);
            }

            if (GetY2().UnitType == 2)
            {
                y2 = GetY2().Value / 100f * boundsRect.Height;
            }
            else
            {
                y2 = (float)CssValueConverter.ConvertUnit(GetY2()).bbms(TagKind.Option15);
            }

            sPoint = ctmvtm.TransformPoint(new PointF(x1, y1));
            ePoint = ctmvtm.TransformPoint(new PointF(x2, y2));
            boundingBox.X = sPoint.X > ePoint.X ? ePoint.X : sPoint.X;
            boundingBox.Y = sPoint.Y > ePoint.Y ? ePoint.Y : sPoint.Y;
            boundingBox.Width = sPoint.X > ePoint.X ? sPoint.X : ePoint.X;
            boundingBox.Height = sPoint.Y > ePoint.Y ? sPoint.Y : ePoint.Y;
            boundingBox.Height -= boundingBox.Y;
            boundingBox.Width -= boundingBox.X;
            // This branch takes the arctangent of dy/dx, a value between -90 and 90 degrees before
            // the quadrant correction below.
            angle = (float)(Math.Atan((ePoint.Y - sPoint.Y) / (ePoint.X - sPoint.X)) * 180 / Math.PI);
        }
        else
        {
            // Any units value other than 1 or 2 produces no paint.
            return null;
        }

        // Coincident endpoints have no direction, so a solid brush of the first opacity-adjusted
        // stop is returned. A purely vertical line gets 90 or 270.
        if (sPoint.X == ePoint.X)
        {
            if (sPoint.Y == ePoint.Y)
            {
                return element.GetContext().CreateSolidBrush(CreateStopsWithOpacity(element.GetContext(), opacity)[0].GetColor());
            }

            angle = sPoint.Y > ePoint.Y ? 270 : 90;
        }
        else if (sPoint.Y == ePoint.Y)
        {
            // A purely horizontal line gets 0 when pointing right and 180 when pointing left.
            angle = sPoint.X > ePoint.X ? 180 : 0;
        }
        else if (sPoint.X > ePoint.X)
        {
            // Pointing left moves the arctangent into the 90 to 270 range. For example, with the
            // dy/dx form, s=(10,10) and e=(0,0) give 45, then 225.
            angle += 180;
        }
        else if (sPoint.Y > ePoint.Y)
        {
            // Pointing right and upward gives a negative arctangent, which is lifted into the 270
            // to 360 range. For example, with the dy/dx form, s=(0,10) and e=(10,0) give -45, then
            // 315.
            angle += 360;
        }

        if (GetSpreadMethod() == 1)
        {
            // The stops are copied into a new list before the quadrant-specific painter is built
            // from both rectangles and the angle.
            return CreateLinearPainter(element.GetContext(), new List<IColorSetting>(CreateStopsWithOpacity(element.GetContext(), opacity)), boundsRect, boundingBox, angle).Build();
        }

        // Other spread methods use a context brush with the box converted to device units. The
        // angle is passed through SetOpacity, and the tile mode comes from ToTileMode.
        IBoundedElement shader = ((IGraphicsFactory)element.GetContext()).CreateGradientBrush(UnitConverter.ToDeviceUnits(boundingBox), CreateStopsWithOpacity(element.GetContext(), opacity));
        shader.SetOpacity(angle);
        shader.SetLayout(ToTileMode(GetSpreadMethod()));
        return shader;
    }

    /// <summary>
    /// Creates the painter of a linear gradient, chosen by the quadrant of its angle.
    /// </summary>
    /// <returns>The painter for the gradient.</returns>
    private ShapeBase2 CreateLinearPainter(IGraphicsFactory graphics, List<IColorSetting> stops, RectangleF boundsRect, RectangleF boundingBox, float angle)
    {
        // Upper bounds are inclusive: 90 goes to GradientFill, 91 to GradientStopRange, and
        // anything above 270 to GradientStripView.
        if (angle <= 90f)
        {
            return new GradientFill(graphics, stops, boundsRect, boundingBox, angle);
        }

        if (angle <= 180f)
        {
            return new GradientStopRange(graphics, stops, boundsRect, boundingBox, angle);
        }

        if (angle <= 270f)
        {
            return new GradientColorStops(graphics, stops, boundsRect, boundingBox, angle);
        }

        return new GradientStripView(graphics, stops, boundsRect, boundingBox, angle);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override DocumentNode2 Descriptor()
    {
        // Identifies this painter as the linear gradient kind of document node.
        return DocumentNode2.LinearGradient;
    }

    /// <summary>
    /// Creates a dictionary containing the animated attributes and their accessors.
    /// </summary>
    /// <returns>A dictionary of the attribute accessors of a linear gradient.</returns>
    protected override Dictionary<string, Func<SvgLinearGradientElement, FlaggedDisposable>> __n5dbd851acba19bb70a7f7f68()
    {
        // Seven attribute names map to element accessors. Dictionary.Add throws on a duplicate
        // key, so each decoded name must be distinct.
        var attributes = new Dictionary<string, Func<SvgLinearGradientElement, FlaggedDisposable>>();
        attributes.Add(StringDecoder2.GetString(1580455716), x => x.X1);
        attributes.Add(StringDecoder2.GetString(1580455743), x => x.Y1);
        attributes.Add(StringDecoder2.GetString(1580695955), x => x.X2);
        attributes.Add(StringDecoder2.GetString(1580453909), x => x.Y2);
        attributes.Add(StringDecoder2.GetString(1580392060), x => x.GradientTransform);
        attributes.Add(StringDecoder2.GetString(1580392016), x => x.GradientUnits);
        attributes.Add(StringDecoder2.GetString(1580391940), x => x.SpreadMethod);
        return attributes;
    }

    /// <summary>
    /// Get the computed x1 attribute value.
    /// </summary>
    /// <returns>The x1 attribute.</returns>
    private LengthValue GetX1()
    {
        // Each endpoint getter returns the animated value of the handler registered under the same
        // key used in the accessor dictionary. It is re-read on every call, which the paint method
        // does several times per coordinate.
        return this.ResolveHandler<LengthBinder>(StringDecoder2.GetString(1580455716)).AnimVal;
    }

    /// <summary>
    /// Get the computed y1 attribute value.
    /// </summary>
    /// <returns>The y1 attribute.</returns>
    private LengthValue GetY1()
    {
        return this.ResolveHandler<LengthBinder>(StringDecoder2.GetString(1580455743)).AnimVal;
    }

    /// <summary>
    /// Get the computed x2 attribute value.
    /// </summary>
    /// <returns>The x2 attribute.</returns>
    private LengthValue GetX2()
    {
        return this.ResolveHandler<LengthBinder>(StringDecoder2.GetString(1580695955)).AnimVal;
    }

    /// <summary>
    /// Get the computed y2 attribute value.
    /// </summary>
    /// <returns>The y2 attribute.</returns>
    private LengthValue GetY2()
    {
        return this.ResolveHandler<LengthBinder>(StringDecoder2.GetString(1580453909)).AnimVal;
    }

    /// <summary>
    /// Get the computed gradientTransform attribute value.
    /// </summary>
    /// <returns>The gradientTransform attribute.</returns>
    private TransformList GetGradientTransform()
    {
        return this.ResolveHandler<CombinedMap>(StringDecoder2.GetString(1580392060)).AnimVal;
    }

    /// <summary>
    /// Get the computed gradientUnits attribute value.
    /// </summary>
    /// <returns>The gradientUnits attribute.</returns>
    private ushort GetGradientUnits()
    {
        // The paint method recognizes only the values 1 and 2 here and returns null for any other.
        return this.ResolveHandler<BlendMode5>(StringDecoder2.GetString(1580392016)).AnimVal;
    }

    /// <summary>
    /// Get the computed spreadMethod attribute value.
    /// </summary>
    /// <returns>The spreadMethod attribute.</returns>
    private ushort GetSpreadMethod()
    {
        // The paint method compares this value with 1 to choose between the quadrant painters and
        // the tiled brush.
        return this.ResolveHandler<BlendMode5>(StringDecoder2.GetString(1580391940)).AnimVal;
    }
}
