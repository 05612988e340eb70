/*
 * Converts single images to PDF. For whole-document output, TIFF, TIF, PNG, JPEG, JPG, BMP and GIF
 * sources go to imageConverter when PDF/UA-1 is requested, or otherwise to WriteImageToPdf, which
 * puts the image on one page. Every other type goes to WriteDocumentToPdf. Page output exists only
 * for TIFF frames, each saved as PNG in memory and then sent down the same PDF/UA or plain path.
 */
using System.Linq;

internal sealed partial class PdfConverter5 : ConverterBase<FrameCountingImage, GalnoRas.Conversion.Options.Convert.PdfConvertOptions> {
    /// <summary>
    /// Built once per converter from the request's context and convert options, and used only on
    /// the PDF/UA-1 path.
    /// </summary>
    private readonly ImageToWordConverter imageConverter;

    public PdfConverter5(ConversionRequest request) : base(request) {
        this.imageConverter = new ImageToWordConverter(request.GetContext(), request.GetConvertOptions());
    }

    public static readonly System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo =
    CreateSourceTargetPairs(
        FontAwareImageConverter.CanLoad.Concat(EpsLoaderFactory.CanLoad).Concat(HeicImageLoader.CanLoad).Concat(IcoLoadHandler.CanLoad),
        new GalnoRas.Conversion.FileTypes.FileType[] { GalnoRas.Conversion.FileTypes.PdfFileType.Pdf });

    private bool IsPdfUa() {
        // Only PdfUA_1 counts here; any other PDF format takes the plain WriteImageToPdf route.
        return GetConvertOptions().PdfOptions.PdfFormat == GalnoRas.Conversion.Options.Convert.PdfFormats.PdfUA_1;
    }

    protected override void WriteOutput(FrameCountingImage source, System.IO.Stream output, System.Threading.CancellationToken cancellationToken = default) {
        FrameCountingImage image = source;
        // For these formats the original source stream is handed on, not the loaded image object.
        // The file type is fetched again for each comparison.
        if (((LoadedDocument<SelneNo.Image>)source).GetFileType() == GalnoRas.Conversion.FileTypes.ImageFileType.Tiff ||
            ((LoadedDocument<SelneNo.Image>)source).GetFileType() == GalnoRas.Conversion.FileTypes.ImageFileType.Tif ||
            ((LoadedDocument<SelneNo.Image>)source).GetFileType() == GalnoRas.Conversion.FileTypes.ImageFileType.Png ||
            ((LoadedDocument<SelneNo.Image>)source).GetFileType() == GalnoRas.Conversion.FileTypes.ImageFileType.Jpeg ||
            ((LoadedDocument<SelneNo.Image>)source).GetFileType() == GalnoRas.Conversion.FileTypes.ImageFileType.Jpg ||
            ((LoadedDocument<SelneNo.Image>)source).GetFileType() == GalnoRas.Conversion.FileTypes.ImageFileType.Bmp ||
            ((LoadedDocument<SelneNo.Image>)source).GetFileType() == GalnoRas.Conversion.FileTypes.ImageFileType.Gif)
        {
            if (this.IsPdfUa()) {
                this.imageConverter.ConvertImage(output, ((LoadedDocument<SelneNo.Image>)image).GetSourceStream());
            }
            else {
                this.WriteImageToPdf(output, ((LoadedDocument<SelneNo.Image>)image).GetSourceStream());
            }
        }
        else {
            this.WriteDocumentToPdf(image, output);
        }
    }

    protected override void WritePage(FrameCountingImage source, System.IO.Stream output, int pageNumber, System.Threading.CancellationToken cancellationToken = default) {
        if (!object.Equals(((LoadedDocument<SelneNo.Image>)source).GetFileType(), GalnoRas.Conversion.FileTypes.ImageFileType.Tiff)
            && !object.Equals(((LoadedDocument<SelneNo.Image>)source).GetFileType(), GalnoRas.Conversion.FileTypes.ImageFileType.Tif)) {
            // Any source other than TIFF or TIF fails here, before any frame is read.
            throw new System.NotSupportedException(ResourceStrings.GetString(1061102998));
        }

        // pageNumber is treated as 1-based, so page 1 maps to frame 0.
        SelneNo.FileFormats.Tiff.TiffFrame frame = ((SelneNo.FileFormats.Tiff.TiffImage)source.GetDocument()).Frames[pageNumber - 1];

        using (System.IO.Stream frameStream = new System.IO.MemoryStream()) {
            // The PNG is written into frameStream and leaves it positioned at its end;
            // WriteImageToPdf seeks back to 0 before using it.
            frame.Save(frameStream, new SelneNo.ImageOptions.PngOptions { ColorType = SelneNo.FileFormats.Png.PngColorType.TruecolorWithAlpha });
            if (this.IsPdfUa()) {
                this.imageConverter.ConvertImage(output, frameStream);
            }
            else {
                this.WriteImageToPdf(output, frameStream);
            }
        }
    }

    /// <summary>
    /// Places one image on a single transparent page and saves the PDF to output. Page size comes
    /// from the convert options, or from the bitmap's pixel size when either dimension is zero.
    /// Unset margins count as 0. An image larger than the area inside the margins is scaled down
    /// with its aspect ratio kept, and a smaller one is never enlarged.
    /// </summary>
    private void WriteImageToPdf(System.IO.Stream output, System.IO.Stream imageStream) {
        float pageWidth = 0f;
        float pageHeight = 0f;
        GalnoRas.Conversion.Options.Convert.IPageSizeConvertOptions sizeOptions = GetConvertOptions();
        if (sizeOptions != null) {
            pageHeight = (float)PageSizeExtensions.GetPageHeight(sizeOptions);
            pageWidth = (float)PageSizeExtensions.GetPageWidth(sizeOptions);
        }

        double marginTop = 0;
        double marginBottom = 0;
        double marginLeft = 0;
        double marginRight = 0;
        GalnoRas.Conversion.Options.Convert.IPageMarginConvertOptions marginOptions = GetConvertOptions();
        if (marginOptions != null) {
            marginTop = marginOptions.MarginTop ?? 0;
            marginBottom = marginOptions.MarginBottom ?? 0;
            marginLeft = marginOptions.MarginLeft ?? 0;
            marginRight = marginOptions.MarginRight ?? 0;
        }

        using (DraneZo.Document pdf = DocumentLoader2.CreatePdf()) {
            using (DraneZo.Page page = pdf.Pages.Add()) {
                page.Background = DraneZo.Color.Transparent;

                DraneZo.Image pdfImage = new DraneZo.Image();
                // The stream may sit at its end after a caller wrote into it, so it is rewound
                // before the PDF image takes it.
                imageStream.Seek(0, System.IO.SeekOrigin.Begin);
                pdfImage.ImageStream = imageStream;

                // Example: with no page size set, an 800x600 bitmap gives a page of width 800 and
                // height 600, taking the pixel counts directly as page units.
                if (pageWidth == 0 || pageHeight == 0) {
                    using (System.Drawing.Bitmap bitmap = DocumentLoader2.LoadBitmap(imageStream)) {
                        pageWidth = bitmap.Width;
                        pageHeight = bitmap.Height;
                    }
                }

                // Example: a 600 by 800 page with every margin 50 leaves an area of 500 by 700.
                double availableWidth = pageWidth - marginLeft - marginRight;
                double availableHeight = pageHeight - marginBottom - marginTop;

                // Example: a 1000x500 bitmap in a 500x700 area gives ratios 2.0 and about 0.71.
                // Width is then fixed at 500 and height at 500 / 2 = 250.
                if (pdfImage.BitmapSize.Width > availableWidth || pdfImage.BitmapSize.Height > availableHeight) {
                    double aspectRatio = pdfImage.BitmapSize.Width / pdfImage.BitmapSize.Height;
                    if (pdfImage.BitmapSize.Width / availableWidth >= pdfImage.BitmapSize.Height / availableHeight) {
                        pdfImage.FixWidth = availableWidth;
                        pdfImage.FixHeight = availableWidth / aspectRatio;
                    }
                    else if (pdfImage.BitmapSize.Height > availableHeight) {
                        pdfImage.FixHeight = availableHeight;
                        pdfImage.FixWidth = availableHeight * aspectRatio;
                    }
                }

                page.Paragraphs.Add(pdfImage);
                page.PageInfo.Width = pageWidth;
                page.PageInfo.Height = pageHeight;
                page.PageInfo.Margin.Bottom = marginBottom;
                page.PageInfo.Margin.Top = marginTop;
                page.PageInfo.Margin.Left = marginLeft;
                page.PageInfo.Margin.Right = marginRight;
                // The crop box spans the full page from the origin, margins included.
                page.CropBox = new DraneZo.Rectangle(0, 0, pageWidth, pageHeight, true);

                pdf.Save(output);
            }
        }
    }
}
