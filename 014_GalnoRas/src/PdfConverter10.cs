using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Psd to Pdf <see cref="ConverterBase{T0, T1}"/>
/// </summary>
sealed partial class PdfConverter10 : ConverterBase<PsdDocument, PdfConvertOptions>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PdfConverter10"/> class.
    /// </summary>
    /// <param name="converter"><see cref="ConversionRequest"/></param>
    public PdfConverter10(ConversionRequest converter) : base(converter) { }

    /// <summary>
    /// <see cref="IEnumerable{T}"/> of <see cref="KeyValuePair{TKey, TValue}"/>
    /// values of which descibe all possible ="from, to" conversions.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo
        = ConverterBase<PsdDocument, PdfConvertOptions>.CreateSourceTargetPairs(ImageLoader.CanLoad, new FileType[] { PdfFileType.Pdf });

    /// <summary>
    /// Converts the specified document instance and saves result into stream.
    /// </summary>
    /// <param name="document"><see cref="PsdDocument"/></param>
    /// <param name="outputStream"><see cref="Stream"/></param>
    /// <param name="cancellationToken"><see cref="System.Threading.CancellationToken"/></param>
    protected override void WriteOutput(PsdDocument document, Stream outputStream, System.Threading.CancellationToken cancellationToken = default) {
        var doc = document;
        ConvertToPdf(doc, outputStream);
    }

    /// <summary>
    /// Converting a single page is not supported.
    /// </summary>
    /// <param name="document"><see cref="PsdDocument"/></param>
    /// <param name="outputStream"><see cref="Stream"/></param>
    /// <param name="pageNumber">The number of the first page to convert.
    /// If there is only one page, this parameter should be 1.(Not null, Not Empty, > 0)</param>
    /// <param name="cancellationToken"><see cref="System.Threading.CancellationToken"/></param>
    protected override void WritePage(PsdDocument document, Stream outputStream, int pageNumber, System.Threading.CancellationToken cancellationToken = default) {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Places an image on a single PDF page of the image's size and saves the PDF.
    /// </summary>
    /// <param name="outputStream">Stream the PDF is saved into</param>
    /// <param name="imageStream">Stream holding the image</param>
    private static void ConvertToPdf(Stream outputStream, Stream imageStream) {
        using (DraneZo.Document pdfDocument = DocumentLoader2.CreatePdf())
        using (DraneZo.Page page = pdfDocument.Pages.Add()) {
            page.Background = DraneZo.Color.Transparent;
            DraneZo.Image image = new DraneZo.Image();
            imageStream.Seek(0, SeekOrigin.Begin);
            image.ImageStream = imageStream;
            page.Paragraphs.Add(image);
            using (System.Drawing.Bitmap bitmap = DocumentLoader2.LoadBitmap(imageStream)) {
                page.PageInfo.Width = bitmap.Width;
                page.PageInfo.Height = bitmap.Height;
                page.PageInfo.Margin.Bottom = 0;
                page.PageInfo.Margin.Top = 0;
                page.PageInfo.Margin.Left = 0;
                page.PageInfo.Margin.Right = 0;
                page.CropBox = new DraneZo.Rectangle(0, 0, bitmap.Width, bitmap.Height, true);
            }
            pdfDocument.Save(outputStream);
        }
    }
}
