/*
 * Builds a paint for a radial gradient on a canvas. It reads the animated centre, radius and focus
 * lengths, the gradient units and the transform list, resolves the lengths against the canvas
 * bounds by unit mode, converts them to device units and hands the focus, matrix, stops and
 * ellipse box to the graphics context. No stops, an unknown unit mode or a non-positive radius
 * give null; a null session gives a transparent brush.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;

internal sealed class RadialGradientRenderer : GradientBase2<RadialGradientElement>
{
    /// <summary>
    /// Unit codes as in the SVG DOM: 1 is userSpaceOnUse and 2 is objectBoundingBox; PercentageUnit
    /// is the SVGLength percentage type, also 2.
    /// </summary>
    private const ushort UserSpaceOnUse = 1;
    private const ushort ObjectBoundingBox = 2;
    private const ushort PercentageUnit = 2;

    public override IPaint __n8a78f05eaed868cfdfc916a2(IResourceSession session, Canvas canvas, float opacity, CancellationToken cancellationToken)
    {
        // Checked before the session, so an empty stop list yields null even when no session is
        // given.
        if (GetStops(canvas.GetContext()).Length == 0)
        {
            return null;
        }
        if (session == null)
        {
            return canvas.GetContext().CreateSolidBrush(Color.Transparent);
        }

        float centerX, centerY, radiusX, radiusY, focusX, focusY;
        // An active canvas is measured by its transformed bounds, otherwise by its fallback
        // bounds.
        RectangleF bounds = canvas.GetActive() ? canvas.GetTransformedBounds(true) : canvas.GetFallbackBounds();
        ushort units = GetGradientUnits();
        if (units == ObjectBoundingBox)
        {
            LengthValue radius = GetRLength();
            // With cx = 50%, bounds X 10 and width 200, the centre is 0.5 × 200 + 10 = 110.
            centerX = ResolveBoundingBoxLength(GetCxLength(), bounds.Width, bounds.X);
            centerY = ResolveBoundingBoxLength(GetCyLength(), bounds.Height, bounds.Y);
            // Both radii come from the single r length, one scaled by width and one by height with
            // origin 0, so r = 50% over a 200×100 box gives radii 100 and 50, an ellipse.
            radiusX = ResolveBoundingBoxLength(radius, bounds.Width, 0f);
            radiusY = ResolveBoundingBoxLength(radius, bounds.Height, 0f);
            focusX = ResolveBoundingBoxLength(GetFxLength(), bounds.Width, bounds.X);
            focusY = ResolveBoundingBoxLength(GetFyLength(), bounds.Height, bounds.Y);
        }
        else if (units == UserSpaceOnUse)
        {
            LengthValue radius = GetRLength();
            // In user space only percentages depend on the bounds; any other length is taken as
            // its converted absolute value.
            centerX = ResolveUserSpaceLength(GetCxLength(), bounds.Width);
            centerY = ResolveUserSpaceLength(GetCyLength(), bounds.Height);
            radiusX = ResolveUserSpaceLength(radius, bounds.Width);
            radiusY = ResolveUserSpaceLength(radius, bounds.Height);
            focusX = ResolveUserSpaceLength(GetFxLength(), bounds.Width);
            focusY = ResolveUserSpaceLength(GetFyLength(), bounds.Height);
        }
        else
        {
            return null;
        }

        centerX = UnitConverter.ToDeviceUnits(centerX);
        centerY = UnitConverter.ToDeviceUnits(centerY);
        radiusX = UnitConverter.ToDeviceUnits(radiusX);
        radiusY = UnitConverter.ToDeviceUnits(radiusY);
        focusX = UnitConverter.ToDeviceUnits(focusX);
        focusY = UnitConverter.ToDeviceUnits(focusY);

        // A zero or negative radius on either axis gives null instead of a paint.
        if (radiusX > 0f && radiusY > 0f)
        {
            IPathBuilder4 transform = ((IGraphicsFactory)canvas.GetContext()).GetMatrix();
            foreach (SvgTransform item in GetTransformList())
            {
                transform.AppendPath(SvgMatrix.MatrixAccessor.GetMatrix(item.Matrix));
            }
            transform.SetRadius(UnitConverter.ToDeviceUnits(transform.GetRadius()));
            transform.SetAngle(UnitConverter.ToDeviceUnits(transform.GetAngle()));
            // The last argument is the ellipse's box: centre 110,60 with radii 100,50 gives a
            // rectangle at 10,10 sized 200 by 100.
            return canvas.GetContext().__nb77562259354efed61063d8c(
                new PointF(focusX, focusY),
                transform,
                GetStops(canvas.GetContext()),
                UnitConverter.ToDeviceUnits(bounds),
                opacity,
                new RectangleF(centerX - radiusX, centerY - radiusY, radiusX * 2f, radiusY * 2f));
        }
        return null;
    }

    protected override void NormalizeStops(IGraphicsFactory factory, List<IColorSetting> stops)
    {
        // Each offset t becomes |t − 1|, then the list is reversed, so offsets [0, 0.3, 1] end as
        // [0, 0.7, 1] with the colour from 0.3 now at 0.7, mirroring the gradient.
        for (int i = 0; i < stops.Count; i++)
        {
            stops[i].SetWidth(Math.Abs(stops[i].GetWidth() - 1f));
        }
        stops.Reverse();
        base.NormalizeStops(factory, stops);
    }

    public override DocumentNode2 Descriptor()
    {
        return DocumentNode2.RadialGradient;
    }

    protected override Dictionary<string, Func<RadialGradientElement, FlaggedDisposable>> __n5dbd851acba19bb70a7f7f68()
    {
        // Maps each attribute key to the element property that holds it, using the same string ids
        // as the private getters below.
        Dictionary<string, Func<RadialGradientElement, FlaggedDisposable>> accessors = new Dictionary<string, Func<RadialGradientElement, FlaggedDisposable>>();
        accessors.Add(StringDecoder2.GetString(1580377695), element => element.Cx);
        accessors.Add(StringDecoder2.GetString(1580630770), element => element.Cy);
        accessors.Add(StringDecoder2.GetString(1580717644), element => element.R);
        accessors.Add(StringDecoder2.GetString(1580346370), element => element.Fx);
        accessors.Add(StringDecoder2.GetString(1580645214), element => element.Fy);
        accessors.Add(StringDecoder2.GetString(1580644529), element => element.Fr);
        accessors.Add(StringDecoder2.GetString(1580392060), element => element.GradientTransform);
        accessors.Add(StringDecoder2.GetString(1580392016), element => element.GradientUnits);
        accessors.Add(StringDecoder2.GetString(1580391940), element => element.SpreadMethod);
        return accessors;
    }

    private static float ResolveBoundingBoxLength(LengthValue length, float size, float origin)
    {
        // Any non-percentage unit is also multiplied by size, so in bounding-box mode a plain 0.5
        // and 50% give the same result.
        if (length.UnitType == PercentageUnit)
        {
            return length.Value / 100f * size + origin;
        }
        return (float)CssValueConverter.ConvertUnit(length).bbms(TagKind.Option15) * size + origin;
    }

    private static float ResolveUserSpaceLength(LengthValue length, float size)
    {
        if (length.UnitType == PercentageUnit)
        {
            return length.Value / 100f * size;
        }
        return (float)CssValueConverter.ConvertUnit(length).bbms(TagKind.Option15);
    }

    private LengthValue GetCxLength()
    {
        return this.ResolveHandler<LengthBinder>(StringDecoder2.GetString(1580377695)).AnimVal;
    }

    private LengthValue GetCyLength()
    {
        return this.ResolveHandler<LengthBinder>(StringDecoder2.GetString(1580630770)).AnimVal;
    }

    private LengthValue GetRLength()
    {
        return this.ResolveHandler<LengthBinder>(StringDecoder2.GetString(1580717644)).AnimVal;
    }

    private LengthValue GetFxLength()
    {
        // The focus getters pass the cx or cy key as a second key to ResolveHandler after their
        // own.
        return this.ResolveHandler<LengthBinder>(StringDecoder2.GetString(1580346370), StringDecoder2.GetString(1580377695)).AnimVal;
    }

    private LengthValue GetFyLength()
    {
        return this.ResolveHandler<LengthBinder>(StringDecoder2.GetString(1580645214), StringDecoder2.GetString(1580630770)).AnimVal;
    }

    private LengthValue GetFrLength()
    {
        return this.ResolveHandler<LengthBinder>(StringDecoder2.GetString(1580644529)).AnimVal;
    }

    private TransformList GetTransformList()
    {
        return this.ResolveHandler<CombinedMap>(StringDecoder2.GetString(1580392060)).AnimVal;
    }

    private ushort GetGradientUnits()
    {
        return this.ResolveHandler<BlendMode5>(StringDecoder2.GetString(1580392016)).AnimVal;
    }

    private ushort GetSpreadMethod()
    {
        return this.ResolveHandler<BlendMode5>(StringDecoder2.GetString(1580391940)).AnimVal;
    }
}
