/*
 * Turns page content into bitmaps. Each path builds a page description with CreatePage, draws
 * elements into a Renderer that writes to a MemoryStream, then loads that stream as a Bitmap and
 * wraps it in a RenderResult. RenderPage draws only the region covered by the elements.
 * RenderDocument either crops an existing bitmap or renders the elements merged into one container
 * through RenderElements. The file also renders gradient fills, renders a resource list straight
 * to a bitmap, and builds a field list with required defaults.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;

internal static partial class RenderHelper
{
    internal static DocumentSource2 CreatePage(Bounds2 rect, float scaleX, float scaleY)
    {
        DocumentSource2 pageSize = new DocumentSource2();
        // Width (bpib) and height (bpid) are converted through gcel with Currency.aipt before
        // becoming the page size, and the two scale factors are stored next to it.
        pageSize.auca().anzo().coec(new uux(IValue.evsw(IValue.evsx(rect.bpib()).gcel(Currency.aipt)), IValue.evsw(IValue.evsx(rect.bpid()).gcel(Currency.aipt))));
        pageSize.__na5ed04db710dd668d3a5bfdd(scaleX);
        pageSize.__n4e99bd9ba63e767e969cf3f5(scaleY);
        return pageSize;
    }

    internal static Bounds2 GetPageBounds(PageSource page)
    {
        // The origin is fixed at 0,0, and the width and height read from the current state are
        // truncated to int.
        return new Bounds2(0, 0, (int)page.GetPage().GetCurrentState().auca().anzo().coeb().fbji().gcel(Currency.aipu), (int)page.GetPage().GetCurrentState().auca().anzo().coeb().fbjg().gcel(Currency.aipu));
    }

    internal static RenderResult RenderPage(Bounds2 rect, ttw elements, PageSource pg, float scaleX, float scaleY, bool flipVertical, Matrix trans, CancellationToken cancellationToken)
    {
        return RenderPage(rect, elements, pg, scaleX, scaleY, flipVertical, out var _, trans, cancellationToken);
    }

    internal static Bounds2 ClampBounds(Bounds2 rc)
    {
        var localrc = rc;
        // Width and height are capped at 3000 each, so a 4500 by 1200 box comes back as 3000 by
        // 1200, and the position is left as it is.
        if (localrc.bpib() > 3000)
        {
            localrc.bpic(3000);
        }
        if (localrc.bpid() > 3000)
        {
            localrc.bpie(3000);
        }

        return localrc;
    }

    internal static RenderResult RenderPage(Bounds2 rect, ttw elements, PageSource pg, float scaleX, float scaleY, bool flipVertical, out bool isGraphicsException, Matrix trans, CancellationToken cancellationToken)
    {
        var pgRotationMatrix = trans.Clone();
        isGraphicsException = false;
        // Scale factors are divided by 96, so a scale of 192 draws at twice the base size and 96
        // at the base size.
        var tfm = new Matrix(scaleX / 96, 0, 0, scaleY / 96, 0, 0);
        var originalBbox = elements.eusi();
        originalBbox = ClampBounds(originalBbox.bpim(pgRotationMatrix));
        // A box with zero width or height after rotation and clamping returns an empty result and
        // nothing is rendered.
        if (originalBbox.bpib() == 0 || originalBbox.bpid() == 0)
        {
            return new RenderResult(new Bounds2(0, 0, 0, 0));
        }

        var pageSize = CreatePage(new Bounds2(0, 0, originalBbox.bpib(), originalBbox.bpid()), scaleX, scaleY);
        using var stream = new MemoryStream();
        var gc = new Renderer(pageSize, stream, pg.GetPage() as Renderer);
        using var page = pg.WithPage(gc);
        page.GetPage().AttachDocument(pg.GetResources());
        page.GetPage().__n7a5eee88914fa72a6cecdeb2(new SizeF(originalBbox.bpib(), originalBbox.bpid()));
        // The first transform moves the box's left and top to the origin so the page covers only
        // the content, and the rotation is applied after it.
        page.GetPage().GetBrushState().__nc119d824d8d7a7056184d191(new Matrix(1, 0, 0, 1, shp.endf((float)-originalBbox.bphv()), shp.endf((float)-originalBbox.bphz())));
        page.GetPage().GetBrushState().__nc119d824d8d7a7056184d191(pgRotationMatrix);

        try
        {
            foreach (RenderableElement element in elements)
            {
                element.__neb13bcde831d6a1d9d120942(page, cancellationToken);
            }
        }
        catch (lis)
        {
            // A lis failure stops the element loop but not the method, so the bitmap holds
            // whatever was drawn before it and the caller learns of it through the out flag.
            isGraphicsException = true;
        }

        page.GetPage().__n9aca8d167ff1960da11add9e();
        page.GetPage().SaveState();
        page.GetPage().Flush();
        using Bitmap bmp = (Bitmap)System.Drawing.Image.FromStream(stream);
        // The box is scaled by the output factors, then its width and height are replaced with the
        // real bitmap size, so rounding in the renderer cannot make the two differ.
        var adjustedbb = originalBbox.bpim(tfm);
        adjustedbb.bpic(bmp.Width);
        adjustedbb.bpie(bmp.Height);
        return new RenderResult(rect, adjustedbb, bmp, flipVertical);

    }

    internal static Tuple<int, int> GetClampedSize(int width, int height, Bounds2 originalBbox)
    {
        // The result is capped at 96 on each axis unless either input exceeds 96 and the box,
        // scaled by width/96 and height/96, covers at most 3,000,000 pixels. A 1000 by 1000 box at
        // 192 by 192 scales to 4,000,000 and gives 96 by 96, while an 800 by 800 box scales to
        // 2,560,000 and keeps 192 by 192.
        var adjustedresultResolutionX = Math.Min(width, 96);
        var adjustedresultResolutionY = Math.Min(height, 96);
        if (width > 96 || height > 96)
        {
            var adjustedScaleMatrix = new Matrix(width / 96f, 0f, 0f, height / 96f, 0f, 0f);

            var bboxLowResolutioned = originalBbox.bpim(adjustedScaleMatrix);

            if (bboxLowResolutioned.bpib() * bboxLowResolutioned.bpid() <= 3000000)
            {
                adjustedresultResolutionX = width;
                adjustedresultResolutionY = height;
            }
        }

        return Tuple.Create(adjustedresultResolutionX, adjustedresultResolutionY);
    }

    internal static RenderResult RenderDocument(Bounds2 rect, ttw elements, PageSource pg, float scaleX, float scaleY, bool flipVertical, CancellationToken cancellationToken)
    {
        var svgPage = pg.GetPage() as Renderer;
        // When the current page is a Renderer whose cgwr() is true, its existing bitmap cgwt() is
        // cropped and no rendering is done.
        if (svgPage != null && svgPage.cgwr())
        {
            var tfm = new Matrix(scaleX / 96, 0, 0, scaleY / 96, 0, 0);
            var rotationMatrix = new Matrix();
            if (svgPage.baai().__n1a9d3290ecf73dcf56f6e2d0() != null)
            {
                var hk = svgPage.baai().__n1a9d3290ecf73dcf56f6e2d0().Elements;
                // The first four elements become the linear part, and the last two are the
                // offsets, passed through shp.endg.
                rotationMatrix = new Matrix(hk[0], hk[1], hk[2], hk[3], shp.endg(hk[4]), shp.endg(hk[5]));
            }

            var originalbb = new Bounds2(elements.GetTransformedBounds((bb, el) => bb));
            originalbb = originalbb.bpim(rotationMatrix);
            var adjustedbb = originalbb.bpim(tfm);
            using Bitmap bmp = CropImage(rect, adjustedbb, svgPage.cgwt());
            // Both boxes in the result are rect, because CropImage has already scaled the content
            // to fill rect.
            return new RenderResult(rect, rect, bmp, flipVertical);
        }

        // Otherwise the elements are rendered onto a new page that has the full page size, and the
        // same bounds calculation is then used to crop that renderer's bitmap.
        var pageSize = CreatePage(GetPageBounds(pg), scaleX, scaleY);
        using var stream = new MemoryStream();
        using var outputPage = pg.WithPage(new Renderer(pageSize, stream, (Element2)elements.eusf()));
        using (var unzip = IStream.cxiw(outputPage.GetPage().GetCurrentState(), pg.GetResources()))
        {
            RenderElements(unzip, cancellationToken,
                (gc) => gc.gkhv(((SvgDocument)unzip.cxiz()).RootElement, cancellationToken),
                () => hea.bqll(outputPage.GetPage(), pg.GetResources()));

            var tfm = new Matrix(scaleX / 96, 0, 0, scaleY / 96, 0, 0);
            var rotationMatrix = new Matrix();
            if (outputPage.GetPage().GetBrushState().__n1a9d3290ecf73dcf56f6e2d0() != null)
            {
                var hk = outputPage.GetPage().GetBrushState().__n1a9d3290ecf73dcf56f6e2d0().Elements;
                rotationMatrix = new Matrix(hk[0], hk[1], hk[2], hk[3], shp.endg(hk[4]), shp.endg(hk[5]));
            }

            var originalbb = new Bounds2(elements.GetTransformedBounds((bb, el) => bb));
            originalbb = originalbb.bpim(rotationMatrix);
            var adjustedbb = originalbb.bpim(tfm);
            using (Bitmap bmp = CropImage(rect, adjustedbb, ((Renderer)outputPage.GetPage()).cgwt()))
            {
                return new RenderResult(rect, rect, bmp, flipVertical);
            }
        }

    }

    private static void RenderElements(IStream document, CancellationToken cancellationToken, Func<ImageLoader, rse> elementsFromGcGetter, Func<hea> gcCreator)
    {
        using var p = new lpf<bool>(() => bmt.bmu.anzu(document.cxix().auca()), (b) => bmt.bmu.anzv(document.cxix().auca(), b), true);
        ImageLoader gc = document.cxjb();
        using (var elements = elementsFromGcGetter(gc))
        using (var gfgc = gcCreator())
        {
            var flateFilter = new kfq(document.cxix());
            var loadedFonts = flateFilter.crpv(1).Item1;
            var mergedxr = new ldn(loadedFonts);
            // Every child is moved into one ldn container built with the loaded fonts, which is
            // then added back as the only child. cdif must remove the current element, or the loop
            // never ends.
            while (elements.cdih() != 0)
            {
                var current = elements[0];
                mergedxr.cdie(current);
                elements.cdif(current);
            }

            elements.cdie(mergedxr);
            try
            {
                elements.__neb13bcde831d6a1d9d120942(gfgc, cancellationToken);
            }
            catch (lis)
            {
                // A lis failure ends rendering without an error, and the caller still gets what
                // was drawn up to that point.
                return;
            }
        }

    }

    private static System.Drawing.Bitmap CropImage(Bounds2 rect, Bounds2 originalbb, System.Drawing.Bitmap svgBmp)
    {
        // A new ARGB bitmap of rect's size receives the region of svgBmp at originalbb's position
        // and size, stretched to fill it. The caller owns the returned bitmap.
        var bmp = new Bitmap(rect.bpib(), rect.bpid(), PixelFormat.Format32bppArgb);
        using (var graphics = Graphics.FromImage(bmp))
        {
            graphics.DrawImage(
                svgBmp,
                new Rectangle(0, 0, rect.bpib(), rect.bpid()),
                new Rectangle(originalbb.bphv(), originalbb.bphz(), originalbb.bpib(), originalbb.bpid()),
                GraphicsUnit.Pixel);

            return bmp;
        }
    }

    internal static RenderResult RenderGradientImage(IObjectFactory2 linearGradientColorSpace, Bounds2 rect, Func<BrushPaint> colors, float resolutionX, float resolutionY)
    {
        using var bmp = new Bitmap(rect.bpib(), rect.bpid(), PixelFormat.Format32bppArgb);
        bmp.SetResolution(resolutionX, resolutionY);
        using var graphics = Graphics.FromImage(bmp);
        graphics.PageUnit = GraphicsUnit.Point;
        graphics.PageScale = 1f;
        using var brush = fggk(linearGradientColorSpace, colors());
        if (brush is LinearGradientBrush linearGradientBrush)
        {
            // Moves the brush rectangle's left and top corner to the bitmap origin, so the
            // gradient starts at 0,0 and not at its page position.
            Matrix tfm = new Matrix(1, 0, 0, 1, -linearGradientBrush.Rectangle.Left, -linearGradientBrush.Rectangle.Top);
            if (linearGradientBrush.Transform != null)
            {
                // Matrix.Multiply prepends by default, so the brush's own transform is applied
                // before the shift to the origin.
                tfm.Multiply(linearGradientBrush.Transform);
            }

            linearGradientBrush.Transform = tfm;
        }

        graphics.FillRectangle(brush, new System.Drawing.Rectangle(0, 0, rect.bpib(), rect.bpid()));
        return new RenderResult(rect, rect, bmp, false);

    }

    public static System.Drawing.Bitmap RenderToBitmap(Document3 doc, List<IResource> elements, PageSource page, IEditSession rgb, float scaleX, float scaleY, Matrix trans, CancellationToken cancellationToken)
    {
        var pageSize = CreatePage(GetPageBounds(page), scaleX, scaleY);
        using var stream = new MemoryStream();
        using var gc = new Renderer(pageSize, stream, page.GetPage() as Renderer);
        using (var unzip = IStream.cxiw(gc.baag(), doc))
        {
            // The trans matrix is set on the renderer before any element is drawn, so it affects
            // everything that RenderElements draws.
            gc.cgwq(trans);
            RenderElements(unzip, cancellationToken, (loader) => loader.gkhv(elements, rgb.GetCurrent(), cancellationToken), () => hea.bqll(gc, doc));
            return (Bitmap)System.Drawing.Image.FromStream(stream);
        }
    }

    /// <summary>
    /// Converts the field names to a list of <see cref="IPrimitiveValue"/> and adds default fields if they don't exist.
    /// </summary>
    public static List<IPrimitiveValue> BuildEntryList(IValueList2 fieldNames)
    {
        var fields = new List<IPrimitiveValue>();
        foreach (Element3 field in fieldNames)
        {
            fields.Add((IPrimitiveValue)field);
        }

        // Each default field is added only when absent, in the order gmvr, gnxa, gnxn, after the
        // given fields. An input of [gnxa] gives [gnxa, gmvr, gnxn], and duplicates already in the
        // input are kept.
        if (!fields.Contains(FieldCatalog.FieldKinds.gmvr))
        {
            fields.Add(FieldCatalog.FieldKinds.gmvr);
        }

        if (!fields.Contains(FieldCatalog.FieldKinds.gnxa))
        {
            fields.Add(FieldCatalog.FieldKinds.gnxa);
        }

        if (!fields.Contains(FieldCatalog.FieldKinds.gnxn))
        {
            fields.Add(FieldCatalog.FieldKinds.gnxn);
        }

        return fields;
    }
}
