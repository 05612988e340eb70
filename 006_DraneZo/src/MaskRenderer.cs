/*
 * Applies an SVG mask to the element being drawn on a canvas and returns the masked result. Render
 * resolves the mask region first and returns null when it is empty. It then collects the mask's
 * element children, skipping those whose display or visibility matches particular catalog values,
 * and rasterizes them to a bitmap at a DPI derived from the region. The masked content is rendered
 * separately. Each mask pixel is passed through a colour matrix and, if the mask's property says
 * so, converted from linear to sRGB. The resulting alpha then scales the opacity of the matching
 * content pixel.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;

internal sealed class MaskRenderer
{
    private SvgMaskElement mask;

    internal MaskRenderer(SvgMaskElement maskElement)
    {
        mask = maskElement;
    }

    public PathFill Render(IResourceSession session, Canvas canvas, CancellationToken cancellationToken)
    {
        Bounds4 bounds = GetMaskBounds(canvas, canvas.__n9988eeca940c0766bed3aa47());
        // An empty region has no pixels to mask, so the method returns null before any rendering
        // work.
        if (bounds.Width() == 0 || bounds.Height() == 0)
        {
            return null;
        }
        System.Collections.Generic.List<SvgElement> children = new System.Collections.Generic.List<SvgElement>();
        foreach (Node4 item in Node4.NodeAccess.GetChildNodeList(mask))
        {
            // Only element children take part; text and other non-element nodes are skipped.
            if (!(item is SvgElement element))
            {
                continue;
            }
            ICssStyleDeclaration style = canvas.GetWindow().__n4dd7aadc9ca8e796bd337df2(element);
            if (style.Display2 == ValueCatalog.Palette.afni.CSSText || style.Visibility2 == ValueCatalog.Palette.afrh.CSSText)
            {
                continue;
            }
            children.Add(element);
        }
        System.Tuple<int, int> dpi = BitmapHelpers.ComputeDpiSize((int)session.Source().__n46a351f0634239d32d6e1171().__nea33832fbd3f3afd4c500986()
            .bbms(), (int)session.Source().__n46a351f0634239d32d6e1171().__na39f41435e9970ffbd1e6383().bbms(), bounds);
        int dpiX = dpi.Item1;
        int dpiY = dpi.Item2;
        // Scales from 96 units per inch to the chosen DPI; for example dpiX 192 gives an x factor
        // of 2.
        Matrix scaleMatrix = new Matrix(dpiX / 96f, 0f, 0f, (float)dpiY / 96f, 0f, 0f);
        Matrix contentMatrix = new Matrix();
        Matrix resultMatrix = scaleMatrix.Clone();
        Matrix elementMatrix;
        // Value 2 is the SVG objectBoundingBox unit type. The content matrix scales unit
        // coordinates by the fallback box's width and height and moves them to its location, and
        // only the DPI scale is applied to the region.
        if (mask.MaskContentUnits.AnimVal == 2)
        {
            RectangleF boundingBox = canvas.GetFallbackBounds();
            PointF location = UnitConverter.ToDeviceUnits(boundingBox.Location);
            contentMatrix = new Matrix(boundingBox.Width, 0f, 0f, boundingBox.Height, location.X, location.Y);
            elementMatrix = new Matrix();
            bounds = bounds.Transform(scaleMatrix);
        }
        else
        {
            // Otherwise, when the canvas element is a graphics element, its current transform maps
            // the region and the content before the DPI scale. The result matrix combines the DPI
            // scale with that transform.
            elementMatrix = new Matrix();
            if (canvas.GetElement() is SvgGraphicsElement graphicsElement)
            {
                SvgMatrix ctm = graphicsElement.GetCTM();
                elementMatrix = new Matrix(ctm.ScaleX, ctm.SkewY, ctm.SkewX, ctm.ScaleY, ctm.TranslateX, ctm.TranslateY);
                bounds = bounds.Transform(elementMatrix).Transform(scaleMatrix);
                contentMatrix.Multiply(elementMatrix);
                resultMatrix.Multiply(contentMatrix);
            }
        }

        // The mask bitmap stays alive until the pixel loop and the result build have finished, and
        // is disposed when the using block ends.
        using (Bitmap image = BitmapHelpers.duge(mask.OwnerDocument, children, session, canvas, dpiX, dpiY, contentMatrix, cancellationToken))
        {
            bool linearToSrgb = canvas.GetWindow().__n4dd7aadc9ca8e796bd337df2(mask)
                .GetPropertyCssValue(StringDecoder2.GetString(1580376227)).Equals(ValueCatalog.Palette.agqd);
            PixelBuffer maskBuffer = new PixelBuffer(bounds, new Bounds4(0, 0, image.Width, image.Height), image, false);
            maskBuffer.SetSrgbCurve(linearToSrgb);
            // Masked content is rendered with dpiX and dpiY for the two axes.
            PixelBuffer contentBuffer = BitmapHelpers.RenderImage(bounds, canvas, session, dpiX, dpiY, false, elementMatrix, cancellationToken);
            PixelBuffer resultBuffer = new PixelBuffer(bounds);
            float[][] luminanceMatrix = FilterPrimitiveFactory.coud(null, 4);
            float[] components = new float[5];
            // The fifth component stays 1 for every pixel; the loop overwrites only the first
            // four.
            components[4] = 1f;
            for (int x = bounds.Left(); x < bounds.Right(); x++)
            {
                // Cancellation is checked once per column, not for every pixel.
                cancellationToken.ThrowIfCancellationRequested();
                for (int y = bounds.Top(); y < bounds.Bottom(); y++)
                {
                    maskBuffer.GetColorComponents(x, y, out components[0], out components[1], out components[2], out components[3]);
                    float[] transformed = MatrixMath.avvf(luminanceMatrix, components);
                    if (linearToSrgb)
                    {
                        transformed = ColorSpace6.ApplyChannels(transformed, ColorSpace6.LinearToSrgb);
                    }

                    // Alpha is the transformed fourth channel times the mask pixel's own alpha.
                    // For example, 0.5 and 0.8 give 0.4, so the content pixel's opacity is
                    // multiplied by 0.4.
                    float alpha = transformed[3] * components[3];
                    contentBuffer.GetColorComponents(x, y, out var red, out var green, out var blue, out var opacity);
                    resultBuffer.SetPixel(x, y, red, green, blue, opacity * alpha);
                }
            }

            return dkh.BuildResult(resultBuffer, dpiX, dpiY, bounds, resultMatrix, canvas);
        }
    }

    /// <summary>
    /// Resolves the mask's x, y, width and height in its mask units against the given area and
    /// converts the rectangle to Bounds4.
    /// </summary>
    private Bounds4 GetMaskBounds(Canvas canvas, RectangleF area)
    {
        Rectangle rectangle = FilterRegionCalculator.ResolveRegion(mask, canvas, area, mask.X.AnimVal, mask.Y.AnimVal, mask.Width.AnimVal, mask.Height.AnimVal,
            mask.MaskUnits.AnimVal, null);
        return new Bounds4(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
    }
}
