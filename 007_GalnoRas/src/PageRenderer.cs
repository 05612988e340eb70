using DraneZo.Devices;
using GalnoRas.Annotation.Domain.Image;
using GalnoRas.Annotation.Domain.Options;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Represents a renderer of PDF pages to images.
/// </summary>
internal sealed class PageRenderer
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PageRenderer"/> class.
    /// </summary>
    public PageRenderer()
    {
    }

    /// <summary>
    /// Renders the requested pages of the PDF stream to PNG page images.
    /// </summary>
    /// <param name="stream">The PDF stream.</param>
    /// <param name="options">The image options.</param>
    /// <returns>The page images.</returns>
    public List<PageImage> RenderPages(Stream stream, ImageOptions options)
    {
        // Rewinds because the stream may already have been read; a non-seekable stream throws
        // here.
        stream.Seek(0, SeekOrigin.Begin);
        DraneZo.Document document = new DraneZo.Document(stream);
        List<PageImage> pageImages = new List<PageImage>();
        List<int> pageNumbers = new List<int>();
        // A null list renders every page. An empty list renders only options.PageNumber. Otherwise
        // the caller's list is used as is, not copied.
        if (options.PageNumbersToConvert != null)
        {
            if (options.PageNumbersToConvert == null || options.PageNumbersToConvert.Count == 0)
            {
                pageNumbers.Add(options.PageNumber);
            }
            else
            {
                pageNumbers = options.PageNumbersToConvert;
            }
        }
        else
        {
            // These page numbers are zero-based, while the DraneZo Pages collection is
            // one-based; hence the + 1 when indexing.
            for (int pageIndex = 0; pageIndex < document.Pages.Count; pageIndex++)
            {
                pageNumbers.Add(pageIndex);
            }
        }

        // At 120 DPI a 612 x 792 pt page renders to 1020 x 1320 px (612 / 72 * 120 = 1020).
        Resolution resolution = new Resolution(120);
        PngDevice device = new PngDevice(resolution);
        foreach (int pageNumber in pageNumbers)
        {
            PageImage pageImage = new PageImage(pageNumber);
            // A page number outside the document makes the Pages indexer throw, and the images
            // rendered so far are not returned.
            device.Process(document.Pages[pageNumber + 1], pageImage.Stream);
            pageImages.Add(pageImage);
        }

        return pageImages;
    }

    /// <summary>
    /// Renders all pages of the PDF stream to images of the source's format.
    /// </summary>
    /// <param name="stream">The PDF stream.</param>
    /// <param name="source">The source information.</param>
    /// <param name="size">The page size.</param>
    /// <returns>The page images.</returns>
    public SelneNo.Image[] RenderPages(Stream stream, SourceInfo source, System.Drawing.Size size)
    {
        // Unlike the other overload, this one does not rewind the stream, so the caller must
        // position it.
        DraneZo.Document document = new DraneZo.Document(stream);
        List<SelneNo.Image> images = new List<SelneNo.Image>();
        DraneZo.PageSize pageSize = new DraneZo.PageSize(size.Width, size.Height);

        ImageDevice device;
        // TIFF and BMP sources both render as BMP, JPEG as JPEG, GIF as GIF, and every other
        // format as PNG.
        switch (source.GetOwner())
        {
            case DocumentFormat.Tiff:
            case DocumentFormat.Tif:
            case DocumentFormat.Bmp:
                device = new BmpDevice(pageSize);
                break;

            case DocumentFormat.Jpeg:
            case DocumentFormat.Jpg:
                device = new JpegDevice(pageSize);
                break;

            case DocumentFormat.Gif:
                device = new GifDevice(pageSize);
                break;

            default:
                device = new PngDevice(pageSize);
                break;
        }

        foreach (DraneZo.Page page in document.Pages)
        {
            MemoryStream pageStream = new MemoryStream();
            device.Process(page, pageStream);
            pageStream.Position = 0;
            images.Add(SelneNo.Image.Load(pageStream));
        }

        // SelneNo images are disposable, and the caller owns and should dispose each
        // returned image.
        return images.ToArray();
    }
}
