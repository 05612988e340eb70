/*
 * Base for surfaces that draw into a GDI+ bitmap. The constructor stores the render context and a
 * property set derived from it. CreateSurface turns a size in points into a Bitmap at the
 * context's resolution. It then prepares a Graphics in point units with smoothing and text hints
 * taken from the context, and clears to white unless the format is PNG or TIFF. Subclasses supply
 * CreateFactory and may override the page hooks and DisposeResources. Dispose releases the
 * Graphics and the Bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;

internal abstract class RenderSurfaceBase : IDisposable
{
    private PageRenderer3 renderContext;

    private Graphics graphics;

    private Bitmap bitmap;

    private IDictionary<PropertyKey2, object> properties;

    internal abstract RenderFactory<ImagingTypes.ijk, RequestHandler>.abgq CreateFactory();

    internal RenderSurfaceBase(PageRenderer3 context)
    {
        SetRenderContext(context);
        SetProperties(OptionStore.edm.bgiu(context));
    }

    protected PageRenderer3 GetRenderContext()
    {
        return renderContext;
    }

    private void SetRenderContext(PageRenderer3 value)
    {
        renderContext = value;
    }

    protected internal Graphics GetGraphics()
    {
        return graphics;
    }

    protected void SetGraphics(Graphics value)
    {
        graphics = value;
    }

    internal Bitmap GetBitmap()
    {
        return bitmap;
    }

    internal void SetBitmap(Bitmap value)
    {
        bitmap = value;
    }

    protected IDictionary<PropertyKey2, object> GetProperties()
    {
        return properties;
    }

    private void SetProperties(IDictionary<PropertyKey2, object> value)
    {
        properties = value;
    }

    internal virtual void CreateSurface(SizeF size)
    {
        // When the chained unit equals Unit.fjbe the resolution is 96. Otherwise it is the width
        // converted with Unit.fjbn. The vertical value below follows the same rule using the
        // height.
        float horizontalDpi = GetRenderContext().dlpo().GetMargins().cfhu().cxyi().gewz().egfg() == Unit.fjbe
            ? 96f
            : (float)GetRenderContext().dlpo().__ncfbbee35ed8f0cebb98cd5e7().ckui(Unit.fjbn);
        float verticalDpi = GetRenderContext().dlpo().GetMargins().cfhu().cxyi().gewx().egfg() == Unit.fjbe
            ? 96f
            : (float)GetRenderContext().dlpo().get_Height().ckui(Unit.fjbn);

        // The scale is relative to 96 dpi. At 192 dpi it is 2, so a 100-point width becomes 200
        // before PointsToRoundedPixels.
        float scaleX = horizontalDpi / 96f;
        float scaleY = verticalDpi / 96f;
        // Bitmap rejects zero dimensions, so a size that rounds to 0 becomes 1.
        Func<int, int> toNonZero = value => value == 0 ? 1 : value;

        int width = Math.Min(65535, toNonZero(UnitConversion.PointsToRoundedPixels(size.Width * scaleX)));
        int height = Math.Min(65535, toNonZero(UnitConversion.PointsToRoundedPixels(size.Height * scaleY)));
        // The long cast keeps 65535 * 65535 from overflowing int. Above the limit only the width
        // shrinks: with a height of 65535 it becomes 536848900 / 65535 = 8191.
        if ((long)width * height > 536848900L)
        {
            width = 536848900 / height;
        }

        SetBitmap(new Bitmap(width, height));
        // The resolution set here lets point-unit drawing map onto this bitmap's pixels.
        GetBitmap().SetResolution(horizontalDpi, verticalDpi);
        SetGraphics(Graphics.FromImage(GetBitmap()));
        // Drawing coordinates are in points, the same unit as the size passed in.
        GetGraphics().PageUnit = GraphicsUnit.Point;
        GetGraphics().PageScale = 1f;

        bool antiAlias = GetRenderContext().dlpo().IsEnabled();
        bool gridFit = GetRenderContext().dlpo().GetBuffer().fwva();
        GetGraphics().SmoothingMode = antiAlias ? SmoothingMode.AntiAlias : SmoothingMode.None;
        // The two flags choose one of four hints: antialiased or single-bit, each with or without
        // grid fitting.
        GetGraphics().TextRenderingHint = antiAlias
            ? (gridFit ? TextRenderingHint.AntiAliasGridFit : TextRenderingHint.AntiAlias)
            : (gridFit ? TextRenderingHint.SingleBitPerPixelGridFit : TextRenderingHint.SingleBitPerPixel);

        // PNG and TIFF surfaces are left uncleared, and every other format is painted white first.
        if (RequiresOpaqueBackground(GetRenderContext().dlpo().GetContext()))
        {
            GetGraphics().Clear(Color.White);
        }
    }

    private bool RequiresOpaqueBackground(ImageFormatType format)
    {
        if (format == ImageFormatType.Png || format == ImageFormatType.Tiff)
        {
            return false;
        }

        return true;
    }

    internal virtual void OnBeginPage()
    {
    }

    internal virtual void OnEndPage()
    {
    }

    /// <summary>
    /// Only the disposing path does anything: it drops the context and disposes whichever of the
    /// Graphics and Bitmap exist.
    /// </summary>
    internal virtual void DisposeResources(bool disposing)
    {
        if (disposing)
        {
            SetRenderContext(null);
            if (GetGraphics() != null)
            {
                GetGraphics().Dispose();
            }

            if (GetBitmap() != null)
            {
                GetBitmap().Dispose();
            }
        }
    }

    protected ImageFormat GetImageFormat(ImageFormatType format)
    {
        // Maps the five supported formats to GDI+ ImageFormat values. Any other value throws
        // NotSupportedException.
        switch (format)
        {
            case ImageFormatType.Bmp:
                return ImageFormat.Bmp;
            case ImageFormatType.Gif:
                return ImageFormat.Gif;
            case ImageFormatType.Jpeg:
                return ImageFormat.Jpeg;
            case ImageFormatType.Png:
                return ImageFormat.Png;
            case ImageFormatType.Tiff:
                return ImageFormat.Tiff;
            default:
                throw new NotSupportedException();
        }
    }

    public void Dispose()
    {
        DisposeResources(true);
        GC.SuppressFinalize(this);
    }
}
