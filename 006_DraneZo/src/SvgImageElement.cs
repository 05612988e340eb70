/*
 * Renders an SVG image element. Its referenced image is loaded once on demand, and its bounds come
 * from fitting the image's own size into the host surface rectangle. Draw then paints the bytes at
 * those bounds, converted to device units. The loaded flag controls both the loading and the
 * caching of bounds, so GetBounds must run before hasImage or imageData mean anything.
 */
using System;
using System.Drawing;
using System.Threading;

internal sealed class SvgImageElement : HandleWrapper2<ImageElement3>
{
    /// <summary>
    /// Stays null when loading is skipped; otherwise it is set through TryLoadImage.
    /// </summary>
    private byte[] imageData;

    /// <summary>
    /// Becomes true after the first EnsureLoaded call whether or not an image was obtained, so a
    /// skipped or failed load is never retried.
    /// </summary>
    private bool loaded;

    private bool hasImage;

    private RectangleF bounds = Rectangle.Empty;

    private ImageFormat3 imageFormat = ImageFormat3.Unknown;

    public SvgImageElement(ImageElement3 ele, Canvas ctx)
        : base(ele, ctx)
    {
    }

    private void EnsureLoaded()
    {
        if (!loaded)
        {
            // The load happens only when the Images bit of the owner document's security flags is
            // clear. The href is resolved against the document's base URI, and no cancellation is
            // possible.
            if ((base.GetHost().GetOwnerDocument().Context.Security & SecurityFlags.Images) != SecurityFlags.Images)
            {
                hasImage = base.GetHost().TryLoadImage(new Url(base.GetTarget().Href.AnimVal, base.GetTarget().OwnerDocument.BaseURI), null, out imageData, out imageFormat, CancellationToken.None);
            }
            loaded = true;
        }
    }

    public override void Draw(IResourceSession renderingCanvas, CancellationToken cancellationToken)
    {
        // hasImage is set only by EnsureLoaded, so GetBounds is called first to trigger the load.
        GetBounds();
        if (!hasImage)
        {
            return;
        }
        RectangleF rectangleF = GetBounds();
        // An empty rectangle, coming from missing data or an image that could not be decoded,
        // means nothing is drawn.
        if (!rectangleF.IsEmpty)
        {
            renderingCanvas.Source().DrawImage(imageData, imageFormat, new RectangleF(UnitConverter.ToDeviceUnits(rectangleF.X), UnitConverter.ToDeviceUnits(rectangleF.Y), UnitConverter.ToDeviceUnits(rectangleF.Width), UnitConverter.ToDeviceUnits(rectangleF.Height)));
        }
    }

    private SizeF GetImageSize()
    {
        using (IImageDecoder2 decoder = base.GetHost().GetContext().CreateDecoder(imageData))
        {
            return new SizeF(decoder.GetRowCount(), decoder.GetColumnCount());
        }
    }

    /// <summary>
    /// Empty or missing data yields an empty rectangle, and so does an ArgumentException while
    /// reading the image size. Otherwise the view box is the image's own size at the origin, and
    /// the viewport is the surface's x, y, width and height in the Option15 unit.
    /// </summary>
    private RectangleF ComputeBounds()
    {
        EnsureLoaded();
        if (imageData == null || imageData.Length == 0)
        {
            return Rectangle.Empty;
        }
        SizeF sizeF = default(SizeF);
        try
        {
            sizeF = GetImageSize();
        }
        catch (ArgumentException)
        {
            return RectangleF.Empty;
        }
        SvgRectangle viewBox = GeometryFactory.CreateVector4(0f, 0f, sizeF.Width, sizeF.Height);
        SvgRectangle viewport = GeometryFactory.CreateVector4((float)base.GetHost().GetSurface().GetX().GetValue(TagKind.Option15), (float)base.GetHost().GetSurface().GetY().GetValue(TagKind.Option15), (float)base.GetHost().GetSurface().GetWidth().GetValue(TagKind.Option15), (float)base.GetHost().GetSurface().GetHeight().GetValue(TagKind.Option15));
        SvgMatrix matrix = GeometryHelpers.ComputeViewBoxTransform(viewBox, viewport, base.GetTarget().PreserveAspectRatio.AnimVal);
        // The matrix is passed in SVG a-to-f order (scaleX, skewY, skewX, scaleY, translateX,
        // translateY). The image's own rectangle is mapped through it to give the drawn bounds.
        return GeometryHelper4.TransformBounds(new RectangleF(0f, 0f, sizeF.Width, sizeF.Height), ((IGraphicsFactory)base.GetHost().GetContext()).SetMatrix(matrix.ScaleX, matrix.SkewY, matrix.SkewX, matrix.ScaleY, matrix.TranslateX, matrix.TranslateY));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override RectangleF GetBounds()
    {
        // ComputeBounds calls EnsureLoaded, which sets loaded. So the first call computes and
        // stores the bounds, and every later call returns the stored rectangle.
        if (!loaded)
        {
            bounds = ComputeBounds();
        }
        return bounds;
    }

    public override FilterNode Clone()
    {
        // The clone carries over the load state and cached bounds, so it never loads again. It
        // holds the same imageData array reference as the original.
        SvgImageElement clone = new SvgImageElement(base.GetTarget(), base.GetHost());
        clone.imageData = imageData;
        clone.loaded = loaded;
        clone.bounds = bounds;
        clone.hasImage = hasImage;
        clone.imageFormat = imageFormat;
        return clone;
    }
}
