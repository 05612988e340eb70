using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

internal sealed class ImagePainter : ImageFilterBase
{
    private IRenderingSession session;
    private Hyperlink2 link;
    private ImageFilter2 filter;

    public ImagePainter(DocumentContext document, string id, IRenderingSession session, string href, ImageFilter2 filter, bool unused)
		: base(id, false)
    {
        this.session = session;
        link = new Hyperlink2(href, document.BaseURI);
        this.filter = filter;
    }
    
    protected override ImageSurface BeginRender(RenderContext6 context, Dimensions2 bounds, Dimensions2 target)
    {
        // PaintContent reads targetBounds, so it keeps its default value unless BeginRender has
        // run first.
        targetBounds = target;
		return base.BeginRender(context, bounds, target);
    }

    /// <summary>
    /// Takes one of two paths: if the check on the link passes, the element named by the link's
    /// Hash is rendered and placed; otherwise the link's data is fetched as bytes, decoded and
    /// drawn fitted to targetBounds.
    /// </summary>
    protected override void PaintContent(RenderContext6 context, Dimensions2 bounds, ImageSurface surface, System.Threading.CancellationToken token)
    {
        DocumentContext document = context.fseo().__n6bec40015defe97b261752b5().OwnerDocument;
        if (Hyperlink2.nts.dkyq(DocumentContext.DocumentKeys.gwxe(document), link, true)) {
            // An empty Hash ends the call with nothing painted.
            if (link.Hash == string.Empty) {
                return;
            }
			// Substring(1) drops the first character of Hash before the lookup, and the as cast
			// yields null if the result is not an SvgElement.
			SvgElement element = document.__n6d0159565d384d40d6ffc7fa(link.Hash.Substring(1)) as SvgElement;
            Tuple<MemoryStream, Dimensions2> rendered = context.fsey(element, token);
            using (Bitmap bitmap = (Bitmap)Image.FromStream(rendered.Item1))
            {
				Dimensions2 area = rendered.Item2;
                if (context.fses() != 1.0f || context.fset() != 1.0f) {
					// Example with factors 1.5 and 1 and area (3, 4, 10, 20): truncation gives 4
					// and 4, while the last two become ceil(15)+1 = 16 and ceil(20)+1 = 21.
					area = new Dimensions2((int)(area.casz() * context.fses()), (int)(area.catd() * context.fset()), (int)Math.Ceiling(area.catf() * context.fses()) + 1, (int)Math.Ceiling(area.cath() * context.fset()) + 1);
                }
                surface.cuaw(area);
                surface.cuax(new Dimensions2(0, 0, area.casz() + area.catf(), area.catd() + area.cath()), bitmap, false);
                // The second cuaw call offsets the first two components of area by those of
                // targetBounds.
                surface.cuaw(new Dimensions2(targetBounds.casz() + area.casz(), targetBounds.catd() + area.catd(), area.catf(), area.cath()));
            }
            return;
        }
        MemoryStream stream;
        // Each target dimension is divided by its factor and multiplied by 0.75, so 200 with
        // factor 2 gives 75; if the call returns false, nothing is painted.
        if (context.fseo().__ndb8a1b903d1f69226fd84234(link, new Frame2(UnitConverter4.egfp(targetBounds.catf() / context.fses() * 0.75f), UnitConverter4.egfp(targetBounds.cath() / context.fset() * 0.75f)), out byte[] data, out CodecKind codec, token)) {
            using (stream = new MemoryStream(data)) {
                using (Bitmap bitmap = new Bitmap(stream)) {
                    DrawFitted(bitmap, targetBounds, GeometryHelper.bdis(0f, 0f, bitmap.Width, bitmap.Height), surface);
                }
            }
        }
    }

    /// <summary>
    /// Draws source, mapped onto the bounds' size by the matrix that TransformBuilder.bzis builds
    /// from sourceRect, targetRect and filter, into a transparent 32-bit ARGB canvas that is then
    /// copied onto surface at bounds.
    /// </summary>
    private void DrawFitted(Bitmap source, Dimensions2 bounds, AnimatedRect sourceRect, ImageSurface surface)
    {
        using (Bitmap canvas = new Bitmap(bounds.catf(), bounds.cath(), PixelFormat.Format32bppArgb))
        {
            AnimatedRect targetRect = GeometryHelper.bdis(0f, 0f, bounds.catf(), bounds.cath());
            AffineMatrix2 matrix = TransformBuilder.bzis(sourceRect, targetRect, filter);
            using (Graphics graphics = Graphics.FromImage(canvas))
            {
                graphics.Transform = new Matrix(matrix.A, matrix.B, matrix.C, matrix.D, matrix.E, matrix.F);
                graphics.DrawImage(source, 0, 0, source.Width, source.Height);
            }
            surface.cuax(bounds, canvas, false);
        }
    }

    private Dimensions2 targetBounds;

}
