/*
 * Renders pages of a ZenbeMex document into preview images, one page per call, in the format the
 * preview options name and optionally scaled to requested pixel dimensions.
 */
using System.IO;
using ZenbeMex;
using ZenbeMex.Rendering;
using ZenbeMex.Saving;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Options;

internal sealed class PreviewGenerator : PagePreviewer
{
    private readonly ZenbeMex.Document document;
    private readonly ZenbeMex.SaveFormat saveFormat;
    public PreviewGenerator(GalnoRas.Metadata.Options.PreviewOptions a, ZenbeMex.Document b) : base(a)
    {
        this.document = b;
        saveFormat = SaveFormat.Bmp;
        // Any format other than BMP or PNG falls back to JPEG.
        if (a.PreviewFormat != GalnoRas.Metadata.Options.PreviewOptions.PreviewFormats.BMP)
            saveFormat = a.PreviewFormat == GalnoRas.Metadata.Options.PreviewOptions.PreviewFormats.PNG ? SaveFormat.Png : SaveFormat.Jpeg;
    }
    [global::System.Runtime.CompilerServices.SpecialName]
    protected override int ExportPages() => this.document.PageCount;

    protected override void RenderPage(int a, System.IO.Stream b)
    {
        // Page numbers passed in are one-based; the document uses zero-based indices.
        var l = document.GetPageInfo(a - 1);
        var x = new ZenbeMex.Saving.ImageSaveOptions(saveFormat);
        if (HasDimensions())
        {
            // Page size is measured at 300 dpi, so scaling resolution by requested over actual
            // pixels hits the target, e.g. 300 * 1275 / 2550 = 150 dpi.
            var y = l.GetSizeInPixels(1f, 300f);
            x.HorizontalResolution = 300f * GetOptions().Width / y.Width;
            x.VerticalResolution = 300f * GetOptions().Height / y.Height;
        }
        x.PageSet = new ZenbeMex.Saving.PageSet(a - 1);
        document.Save(b, x);
    }
}
