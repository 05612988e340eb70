/*
 * Renders an SVG filter element into a PNG-backed PathFill. Render sizes a bitmap from the filter
 * region and the source resolution. It registers each filter-primitive child on a shared
 * RenderContext in document order, then takes the last registered factory's output. BuildResult
 * scales that buffer by surface opacity and encodes it. It also turns the accumulated matrix into
 * the fill's transform. GetFilterElementUnits resolves each primitive's subregion, inheriting the
 * filter's geometry when an attribute is missing in one units mode.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;

internal sealed class SvgFilterRenderer
{
    private SvgFilterElement filter;

    internal SvgFilterRenderer(SvgFilterElement elem)
    {
        filter = elem;
    }

    public PathFill Render(IResourceSession session, Canvas canvas, CancellationToken ct)
    {
        int width;
        int height;
        Matrix PatternCTM;
        Bounds4 patternTmpRect;
        RenderContext context;
        Matrix CTMMatrix;
        Rectangle ug = FilterRegionCalculator.GetFilterRegion(filter, canvas, canvas.GetBounds());
        patternTmpRect = new Bounds4(ug.X, ug.Y, ug.Width, ug.Height);
        // A zero-width or zero-height filter region produces no fill at all.
        if (patternTmpRect.Width() == 0 || patternTmpRect.Height() == 0)
        {
            return null;
        }

        Tuple<int, int> size = BitmapHelpers.ComputeDpiSize(
                        (int)session.Source().GetResolution().GetHorizontal().ToValue(), (int)session.Source().GetResolution().GetVertical().ToValue(), patternTmpRect);
        width = size.Item1;
        height = size.Item2;
        NodeList4 children = Node4.NodeAccess.GetChildNodeList(filter);
        // Pixel size over 96 gives the bitmap scale, so a width of 192 pixels gives scaleX 2.
        float scaleX = width / 96.0f;
        float scaleY = height / 96.0f;
        Matrix bitmapMatrix = new Matrix(scaleX, 0, 0, scaleY, 0, 0);
        Bounds4 filterRect = patternTmpRect;
        SvgGraphicsElement ptm = canvas.GetElement() as SvgGraphicsElement;
        // Starts at identity and multiplies in every transform on the canvas element. Only the
        // scale terms are kept in PatternCTM, so translation, skew and rotation are dropped.
        var m = GeometryFactory.CreateVector6(1f, 0f, 0f, 1f, 0f, 0f);
        if (null != ptm)
        {
            foreach (SvgTransform x in ptm.Transform.AnimVal)
            {
                m = m.Multiply(x.Matrix);
            }
        }

        PatternCTM = new Matrix(m.ScaleX, 0, 0, m.ScaleY, 0, 0);
        context = new RenderContext(session, canvas, width, height, filter.FilterUnits.AnimVal, filter.PrimitiveUnits.AnimVal, PatternCTM);
        patternTmpRect = patternTmpRect.Transform(PatternCTM);
        // The pattern rectangle is moved into bitmap space and then clamped. Primitive subregions
        // below get the same two transforms so they share that space.
        patternTmpRect = BitmapHelpers.ClampSize(patternTmpRect.Transform(bitmapMatrix));
        foreach (Node4 item in children)
        {
            if (item is ISvgFilterPrimitive)
            {
                // The subregion is resolved against the untransformed filter rectangle, and
                // primitives with an empty subregion are skipped.
                Bounds4 PathRect = GetFilterElementUnits(item as SvgElement, canvas, canvas.GetBounds(), filterRect);
                if (!PathRect.IsEmpty())
                {
                    ColorSpace6 primitive = FilterPrimitiveFactory.CreatePrimitive(filter, item as SvgElement, context, canvas);
                    PathRect = PathRect.Transform(PatternCTM).Transform(bitmapMatrix);
                    if (primitive != null)
                    {
                        // The index is the factory count before registering, so primitives are
                        // numbered 0, 1, 2 in registration order.
                        primitive.SetIndex(context.GetFactories().Count);
                        primitive.Register(context, patternTmpRect, PathRect, ct);
                    }
                }
            }
        }

        // The clone keeps PatternCTM unchanged, because BuildResult inverts and multiplies the
        // matrix it receives in place.
        CTMMatrix = PatternCTM.Clone();
        CTMMatrix.Multiply(bitmapMatrix);
        // With no registered factories, null reaches BuildResult, which then returns null.
        return BuildResult(context.GetFactories().Count == 0
                                            ? null
                                            : context.GetFactories().Last().Item2.Invoke(),
                                        context.GetPixelWidth(),
                                        context.GetPixelHeight(),
                                        patternTmpRect,
                                        CTMMatrix,
                                        canvas);
    }

    internal static PathFill BuildResult(PixelBuffer svgShape, float patternRectX, float patternRectY, Bounds4 outPathRect, Matrix CTM, Canvas canvas)
    {
        // Only a buffer with both width and height zero is rejected here. A buffer with just one
        // zero dimension goes on to encoding.
        if (null == svgShape || svgShape.GetWidth() == 0 && svgShape.GetHeight() == 0)
        {
            return null;
        }

        // The buffer itself is scaled by the canvas surface opacity before it becomes a bitmap.
        svgShape.ScaleChannels(canvas.GetSurface().GetOpacity());
        using (var ms = new MemoryStream())
        {
            using (var bitmap = svgShape.ToBitmap(outPathRect, patternRectX, patternRectY))
            {
                bitmap.Save(ms, ImageFormat.Png);
                // The identity matrix is left as is. Any other CTM is inverted in place, so it
                // maps bitmap space back to user space.
                if (!CTM.IsIdentity)
                {
                    CTM.Invert();
                }

                // Prepending the translation to the clamped corner in device units positions the
                // image at the rectangle's origin.
                CTM.Multiply(new Matrix(1, 0, 0, 1, UnitConverter.ToDeviceUnits(outPathRect.ClampedPoint().X), UnitConverter.ToDeviceUnits(outPathRect.ClampedPoint().Y)), MatrixOrder.Prepend);
                return new PathFill(ms.ToArray(), (RectangleF)outPathRect.ClampedRectangle(), CTM);
            }
        }
    }

    private Bounds4 GetFilterElementUnits(SvgElement element, Canvas canvas, RectangleF viewport, Bounds4 filterRect)
    {
        ISvgFilterPrimitive primitive = (ISvgFilterPrimitive)element;
        // When PrimitiveUnits equals 2, each of x, y, width and height falls back to the filter's
        // own value if the element lacks that attribute. Otherwise the primitive's value is always
        // used.
        Rectangle rectanhapt = FilterRegionCalculator.ResolveRegion(element, canvas,
                                            viewport,
                                            filter.PrimitiveUnits.AnimVal != 2
                                                ? primitive.x.AnimVal
                                                : !element.HasAttribute(StringDecoder2.GetString(1580719855))
                                                    ? filter.X.AnimVal
                                                    : primitive.x.AnimVal,
                                            filter.PrimitiveUnits.AnimVal != 2
                                                ? primitive.y.AnimVal
                                                : !element.HasAttribute(StringDecoder2.GetString(1580719866))
                                                    ? filter.Y.AnimVal
                                                    : primitive.y.AnimVal,
                                            filter.PrimitiveUnits.AnimVal != 2
                                                ? primitive.width.AnimVal
                                                : !element.HasAttribute(StringDecoder2.GetString(1580724628))
                                                    ? filter.Width.AnimVal
                                                    : primitive.width.AnimVal,
                                            filter.PrimitiveUnits.AnimVal != 2
                                                ? primitive.height.AnimVal
                                                : !element.HasAttribute(StringDecoder2.GetString(1580725828))
                                                    ? filter.Height.AnimVal
                                                    : primitive.height.AnimVal,
                                            filter.PrimitiveUnits.AnimVal,
                                            filterRect.ToRectangle());
        return new Bounds4(rectanhapt.X, rectanhapt.Y, rectanhapt.Width, rectanhapt.Height);
    }
}
