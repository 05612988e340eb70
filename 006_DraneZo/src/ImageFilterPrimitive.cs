/*
 * Fills an SVG image filter primitive's buffer from its href. A reference equivalent to the
 * current document draws the element named by its fragment, exported by the render context. Any
 * other reference is loaded through the surface and fitted into the filter region by DrawFitted
 * under the aspect-ratio setting. BuildResult records the region that OnProcessed later reads, so
 * it has to run first.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;

internal sealed class ImageFilterPrimitive : ColorSpace6
{
    private IResourceSession session;
    private Url href;
    private SvgAspectRatio aspectRatio;
    /// <summary>
    /// Set by BuildResult and read by OnProcessed, both for placement and for the requested load
    /// size.
    /// </summary>
    private Bounds4 region;

    public ImageFilterPrimitive(DomDocument document, string result, IResourceSession session, string href, SvgAspectRatio aspectRatio, bool flag)
        : base(result, false)
    {
        this.session = session;
        // The href string is combined with the document's base URI.
        this.href = new Url(href, document.BaseURI);
        this.aspectRatio = aspectRatio;
    }

    protected override PixelBuffer BuildResult(RenderContext context, Bounds4 bounds, Bounds4 region)
    {
        this.region = region;
        return base.BuildResult(context, bounds, region);
    }

    protected override void OnProcessed(RenderContext context, Bounds4 bounds, PixelBuffer buffer, CancellationToken cancellationToken)
    {
        DomDocument document = context.GetSurface().GetElement().OwnerDocument;
        // A same-document reference needs a fragment; without one the buffer is left as it is.
        if (Url.UrlExtensions.AreEquivalent(DomDocument.DocumentAccessors.GetResolver(document), href, true))
        {
            if (href.Hash == string.Empty)
            {
                return;
            }

            // Substring(1) drops the leading '#' of the hash before it is passed to QuerySelector.
            SvgElement element = document.QuerySelector(href.Hash.Substring(1)) as SvgElement;
            Tuple<MemoryStream, Bounds4> exported = context.ExportStream(element, cancellationToken);
            using (Bitmap bitmap = (Bitmap)Image.FromStream(exported.Item1))
            {
                Bounds4 imageBounds = exported.Item2;
                // The exported bounds are scaled to device pixels, with width and height rounded
                // up and then padded by one; width 10 at scale 1.5 becomes 16, and x 3 becomes 4.
                if (context.GetScaleX() != 1f || context.GetScaleY() != 1f)
                {
                    imageBounds = new Bounds4(
                        (int)(imageBounds.X() * context.GetScaleX()),
                        (int)(imageBounds.Y() * context.GetScaleY()),
                        (int)Math.Ceiling((double)(imageBounds.Width() * context.GetScaleX())) + 1,
                        (int)Math.Ceiling((double)(imageBounds.Height() * context.GetScaleY())) + 1);
                }

                // The buffer bounds are first set to the image bounds, the bitmap is loaded over a
                // rectangle from the origin to their far corner, and the bounds are then shifted
                // by the region's origin.
                buffer.LoadBounds(imageBounds);
                buffer.LoadBitmap(new Bounds4(0, 0, imageBounds.X() + imageBounds.Width(), imageBounds.Y() + imageBounds.Height()), bitmap, false);
                buffer.LoadBounds(new Bounds4(region.X() + imageBounds.X(), region.Y() + imageBounds.Y(), imageBounds.Width(), imageBounds.Height()));
            }
            return;
        }

        byte[] data;
        ImageFormat3 format;
        // The requested size is the region in unscaled units times 0.75; a 200-pixel region at
        // scale 2 asks for 75.
        LineSegment2 size = new LineSegment2(
            Measurement.CreateHzmSixth(region.Width() / context.GetScaleX() * 0.75f),
            Measurement.CreateHzmSixth(region.Height() / context.GetScaleY() * 0.75f));
        // If loading fails, the buffer is left untouched.
        if (context.GetSurface().TryLoadImage(href, size, out data, out format, cancellationToken))
        {
            using (MemoryStream stream = new MemoryStream(data))
            using (Bitmap bitmap = new Bitmap(stream))
            {
                DrawFitted(bitmap, region, GeometryFactory.CreateVector4(0f, 0f, bitmap.Width, bitmap.Height), buffer);
            }
        }
    }

    /// <summary>
    /// Draws the image onto a transparent ARGB canvas the size of target, mapping the viewBox (here
    /// the whole bitmap) into the viewport through the aspect-ratio transform, then loads the
    /// canvas into the buffer at target.
    /// </summary>
    private void DrawFitted(Bitmap image, Bounds4 target, SvgRectangle viewBox, PixelBuffer buffer)
    {
        using (Bitmap canvas = new Bitmap(target.Width(), target.Height(), PixelFormat.Format32bppArgb))
        {
            SvgRectangle viewport = GeometryFactory.CreateVector4(0f, 0f, target.Width(), target.Height());
            SvgMatrix transform = GeometryHelpers.ComputeViewBoxTransform(viewBox, viewport, aspectRatio);
            using (Graphics graphics = Graphics.FromImage(canvas))
            {
                // System.Drawing's Matrix takes m11, m12, m21, m22, dx, dy, which is why the
                // arguments come in ScaleX, SkewY, SkewX, ScaleY order.
                graphics.Transform = new Matrix(transform.ScaleX, transform.SkewY, transform.SkewX, transform.ScaleY, transform.TranslateX, transform.TranslateY);
                graphics.DrawImage(image, 0, 0, image.Width, image.Height);
            }
            buffer.LoadBitmap(target, canvas, false);
        }
    }
}
