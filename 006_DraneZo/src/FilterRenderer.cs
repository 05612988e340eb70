/*
 * Renders a filter into a PNG image for a page. It resolves the filter region, sizes a raster, and
 * runs each primitive in turn against one shared render context. It then wraps the last named
 * result with a matrix that maps the image back to user space. ResolveRegion serves both the
 * filter and its primitives, and a primitive can take any coordinate it does not set from the
 * filter. Unit codes 1 and 2 follow SVG's userSpaceOnUse and objectBoundingBox; any other code
 * yields an empty region, which makes RenderFilter return null.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;

internal sealed class FilterRenderer
{
    private lmn filter;

    internal FilterRenderer(lmn filter)
    {
        this.filter = filter;
    }

    public tsa RenderFilter(PageSource page, IEditSession session, ttw context, CancellationToken cancellationToken)
    {
        RectangleF bounds = context.eusj(page);
        Bounds2 region = ComputeFilterRegion(session, bounds);
        // A zero width or height leaves nothing to draw, so there is no result.
        if (region.bpib() == 0 || region.bpid() == 0)
        {
            return null;
        }
        Tuple<int, int> size = RenderHelper.GetClampedSize((int)page.GetPage().GetNode().GetStartPoint().gcel(), (int)page.GetPage().GetNode().GetEndPoint().gcel(), region);
        int width = size.Item1;
        int height = size.Item2;
        drw primitives = Config.hgz.broi(filter);
        // A raster width of 192 gives scaleX 2.
        float scaleX = width / 96f;
        float scaleY = height / 96f;
        using Matrix scale = new Matrix(scaleX, 0f, 0f, scaleY, 0f, 0f);
        qhl contextTransform = context.awbm();
        using Matrix transform = new Matrix(contextTransform.A, 0f, 0f, contextTransform.D, 0f, 0f);
        RenderContext2 renderContext = new RenderContext2(page, session, context, width, height, filter.FilterUnits.AnimVal, filter.PrimitiveUnits.AnimVal, transform);
        // The untransformed region is kept for use as the default when primitive subregions are
        // resolved in user units.
        Bounds2 userRegion = region;
        region = region.bpim(transform);
        // The filter region goes through the context scaling, then the raster scaling, and only
        // then is clamped.
        region = RenderHelper.ClampBounds(region.bpim(scale));
        foreach (Config item in primitives)
        {
            IResource primitive = item as IResource;
            // Only primitives of type tgw are rendered; any other item is passed over.
            if (primitive is tgw)
            {
                Bounds2 subregion = ComputePrimitiveRegion(primitive, session, context.eusj(page), userRegion);
                if (subregion.bpif())
                {
                    continue;
                }
                miv renderer = nvf.dmhe(filter, primitive, renderContext, session);
                // The renderer is given the number of named results produced so far, before it
                // runs.
                renderer?.ddln(renderContext.GetNamedResults().Count);
                // The subregion gets the same two transforms as the filter region, but is not
                // clamped.
                subregion = subregion.bpim(transform).bpim(scale);
                if (renderer != null)
                {
                    renderer.__n760c03e7d65d247070721381(renderContext, region, subregion, cancellationToken);
                }
            }
        }
        // Combines both scalings into one matrix. It is a fresh clone because CreateFilterResult
        // inverts it in place.
        Matrix combined = transform.Clone();
        combined.Multiply(scale);
        // Only the last named result becomes the output. With none, a null result makes
        // CreateFilterResult return null.
        Func<kyy> lastResult = ((renderContext.GetNamedResults().Count == 0) ? null : renderContext.GetNamedResults().Last().Item2);
        return CreateFilterResult(lastResult?.Invoke(), renderContext.GetResolutionX(), renderContext.GetResolutionY(), region, combined, session);
    }

    internal static tsa CreateFilterResult(kyy result, float resolutionX, float resolutionY, Bounds2 bounds, Matrix transform, IEditSession session)
    {
        // A missing result, or one where cvqi and cvqj are both zero, produces no output.
        if (result == null || (result.cvqi() == 0 && result.cvqj() == 0))
        {
            return null;
        }
        result.cvqs(session.GetContainer().__nf5b88a688a8fee28caf8c999());
        using MemoryStream memoryStream = new MemoryStream();
        // The bitmap is released once it is encoded; only the PNG bytes are kept.
        using (Bitmap bitmap = result.cvqu(bounds, resolutionX, resolutionY))
        {
            bitmap.Save(memoryStream, ImageFormat.Png);
        }
        // Inverting maps raster coordinates back to user space; an identity matrix is left as it
        // is.
        if (!transform.IsIdentity)
        {
            transform.Invert();
        }
        PointF point = bounds.bpii();
        using Matrix translation = new Matrix(1f, 0f, 0f, 1f, shp.endf(point.X), shp.endf(point.Y));
        transform.Multiply(translation);
        return new tsa(memoryStream.ToArray(), bounds.bpih(), transform);
    }

    internal Bounds2 ComputeFilterRegion(IEditSession session, RectangleF bounds)
    {
        // The filter's own region uses its filter units and has no default to fall back on.
        return ResolveRegion(filter, session, bounds, filter.X.AnimVal, filter.Y.AnimVal, filter.Width.AnimVal, filter.Height.AnimVal, filter.FilterUnits.AnimVal, null);
    }

    private Bounds2 ComputePrimitiveRegion(IResource resource, IEditSession session, RectangleF bounds, Bounds2 defaultRegion)
    {
        tgw primitive = (tgw)resource;
        // In bounding-box units (2), each coordinate for which resource.ayrm reports false takes
        // the filter's own value. In other units the primitive's values go through as they are,
        // and the fallback to defaultRegion happens inside ResolveRegion.
        return ResolveRegion(resource, session, bounds, ((filter.PrimitiveUnits.AnimVal != 2) ? primitive.hglv.AnimVal : (resource.ayrm(StringTable.bjbg(391542985)) ? primitive.hglv.AnimVal : filter.X.AnimVal)), ((filter.PrimitiveUnits.AnimVal != 2) ? primitive.hglw.AnimVal : (resource.ayrm(StringTable.bjbg(391542994)) ? primitive.hglw.AnimVal : filter.Y.AnimVal)), ((filter.PrimitiveUnits.AnimVal != 2) ? primitive.hglx.AnimVal : (resource.ayrm(StringTable.bjbg(391534576)) ? primitive.hglx.AnimVal : filter.Width.AnimVal)), ((filter.PrimitiveUnits.AnimVal != 2) ? primitive.hgly.AnimVal : (resource.ayrm(StringTable.bjbg(391532576)) ? primitive.hgly.AnimVal : filter.Height.AnimVal)), filter.PrimitiveUnits.AnimVal, defaultRegion);
    }

    internal static Bounds2 ResolveRegion(IResource resource, IEditSession session, RectangleF bounds, qpe x, qpe y, qpe width, qpe height, ushort units, Bounds2? defaultRegion)
    {
        float regionX;
        float regionY;
        float regionWidth;
        float regionHeight;
        switch (units)
        {
            case 1:
                {
                    // The viewport size of the session's current element is the base for
                    // percentages in this unit mode.
                    float viewportWidth = (float)session.GetCurrent().dixl().gcel(Currency.aipu);
                    float viewportHeight = (float)session.GetCurrent().dixn().gcel(Currency.aipu);
                    // With a default region, each coordinate the resource does not set is copied
                    // from it. Otherwise a percentage scales the viewport, so x of 10 on width 800
                    // gives 80. Any other unit is converted through LengthFactory.
                    if (defaultRegion.HasValue && !resource.ayrm(StringTable.bjbg(391542985)))
                    {
                        Bounds2 region = defaultRegion.Value;
                        regionX = region.bphv();
                    }
                    else if (x.UnitType == 2)
                    {
                        regionX = x.Value * viewportWidth / 100f;
                    }
                    else
                    {
                        regionX = (float)LengthFactory.aqqt(x).gcel(Currency.aipu);
                    }
                    if (defaultRegion.HasValue && !resource.ayrm(StringTable.bjbg(391542994)))
                    {
                        Bounds2 region2 = defaultRegion.Value;
                        regionY = region2.bphz();
                    }
                    else if (y.UnitType == 2)
                    {
                        regionY = y.Value * viewportHeight / 100f;
                    }
                    else
                    {
                        regionY = (float)LengthFactory.aqqt(y).gcel(Currency.aipu);
                    }
                    if (defaultRegion.HasValue && !resource.ayrm(StringTable.bjbg(391534576)))
                    {
                        Bounds2 region3 = defaultRegion.Value;
                        regionWidth = region3.bpib();
                    }
                    else if (width.UnitType == 2)
                    {
                        regionWidth = width.Value * viewportWidth / 100f;
                    }
                    else
                    {
                        regionWidth = (float)LengthFactory.aqqt(width).gcel(Currency.aipu);
                    }
                    if (defaultRegion.HasValue && !resource.ayrm(StringTable.bjbg(391532576)))
                    {
                        Bounds2 region4 = defaultRegion.Value;
                        regionHeight = region4.bpid();
                    }
                    else if (height.UnitType == 2)
                    {
                        regionHeight = height.Value * viewportHeight / 100f;
                    }
                    else
                    {
                        regionHeight = (float)LengthFactory.aqqt(height).gcel(Currency.aipu);
                    }
                    break;
                }
            case 2:
                {
                    SizeF size = new SizeF(bounds.Width, bounds.Height);
                    // Values are fractions of the bounds size, and percentages are also divided by
                    // 100. So 0.1 or 10% on width 200 both give 20.
                    regionX = x.Value * size.Width;
                    if (x.UnitType == 2)
                    {
                        regionX /= 100f;
                    }
                    regionY = y.Value * size.Height;
                    if (y.UnitType == 2)
                    {
                        regionY /= 100f;
                    }
                    regionWidth = width.Value * size.Width;
                    if (width.UnitType == 2)
                    {
                        regionWidth /= 100f;
                    }
                    regionHeight = height.Value * size.Height;
                    if (height.UnitType == 2)
                    {
                        regionHeight /= 100f;
                    }
                    // Only the position is offset by the bounds origin; the width and height stay
                    // relative.
                    regionX += bounds.X;
                    regionY += bounds.Y;
                    break;
                }
            default:
                return new Bounds2(0, 0, 0, 0);
        }
        // The origin is floored and the size is ceiled. So x 10.2 with width 5.1 becomes 10 and 6,
        // which covers the original span 10.2 to 15.3.
        return new Bounds2((int)Math.Floor(regionX), (int)Math.Floor(regionY), (int)Math.Ceiling(regionWidth), (int)Math.Ceiling(regionHeight));
    }
}
