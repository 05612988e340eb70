/*
 * Renders documents loaded by NoteDocumentLoader as images. Page-by-page output renders one page
 * with Note image save options; when the target is TIF or TIFF, it re-encodes that render as TIFF
 * with the chosen compression, and then ImageConverter.ConvertImage post-processes the result.
 * Whole-document output is accepted only for TIF or TIFF and is built by SaveMultiFrameTiff, which
 * gets the page count and SavePageToStream as its page callback.
 */
using System;
using System.Collections.Generic;
using System.Threading;

internal sealed partial class ImageToTiffConverter : ConverterBase<NoteDocumentLoader, GalnoRas.Conversion.Options.Convert.ImageConvertOptions>
{
    public ImageToTiffConverter(ConversionRequest converterCommon) : base(converterCommon)
    {
    }

    public static readonly IEnumerable<KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo =
        CreateSourceTargetPairs(
             OneNoteLoader.CanLoad,
        new GalnoRas.Conversion.FileTypes.FileType[]
        {
            GalnoRas.Conversion.FileTypes.ImageFileType.Tiff,
            GalnoRas.Conversion.FileTypes.ImageFileType.Tif,
            GalnoRas.Conversion.FileTypes.ImageFileType.Jpeg,
            GalnoRas.Conversion.FileTypes.ImageFileType.Jpg,
            GalnoRas.Conversion.FileTypes.ImageFileType.Png,
            GalnoRas.Conversion.FileTypes.ImageFileType.Gif,
            GalnoRas.Conversion.FileTypes.ImageFileType.Bmp,
            GalnoRas.Conversion.FileTypes.ImageFileType.Ico,
            GalnoRas.Conversion.FileTypes.ImageFileType.Psd,
            GalnoRas.Conversion.FileTypes.ImageFileType.Webp,
            GalnoRas.Conversion.FileTypes.ImageFileType.Jp2,
            GalnoRas.Conversion.FileTypes.ImageFileType.Emf,
            GalnoRas.Conversion.FileTypes.ImageFileType.Wmf,
            GalnoRas.Conversion.FileTypes.ImageFileType.Dcm,
            GalnoRas.Conversion.FileTypes.ImageFileType.Dicom,
            GalnoRas.Conversion.FileTypes.ImageFileType.Emz,
            GalnoRas.Conversion.FileTypes.ImageFileType.Wmz,
            GalnoRas.Conversion.FileTypes.ImageFileType.Tga,
            GalnoRas.Conversion.FileTypes.ImageFileType.Jfif,
            GalnoRas.Conversion.FileTypes.ImageFileType.J2k
        });

    protected override void WriteOutput(NoteDocumentLoader document, System.IO.Stream output, System.Threading.CancellationToken cancellation = default(CancellationToken))
    {
        // Any other target, for example Png, is refused for whole-document output and can be
        // produced only page by page.
        if (!((GalnoRas.Conversion.Contracts.Enumeration)GetConvertOptions().Format == GalnoRas.Conversion.FileTypes.ImageFileType.Tif) &&
            !((GalnoRas.Conversion.Contracts.Enumeration)GetConvertOptions().Format == GalnoRas.Conversion.FileTypes.ImageFileType.Tiff))
        {
            throw new NotSupportedException(ResourceStrings.dgc(1061102064));
        }
        GalnoRas.Conversion.Options.Convert.ImageConvertOptions imageOptions = GetConvertOptions();
        // The page callback goes through SavePage, so each page the multi-frame helper requests is
        // rendered and re-encoded just as a single page is.
        ImageConverter.SaveMultiFrameTiff(document.GetDocument(), ((LoadedDocument<Aspose.Note.Document>)document).GetPageCount2(), output, imageOptions, SavePageToStream);
    }

    protected override void WritePage(NoteDocumentLoader document, System.IO.Stream output, int page, System.Threading.CancellationToken cancellation = default(CancellationToken))
    {
        var d = document;

        SavePage(d.GetDocument(), page, output);

        GalnoRas.Conversion.Options.Convert.ImageConvertOptions imageOptionsPaged = GetConvertOptions();

        // Post-processes the page bytes now in output, after SavePage has written them and, for
        // TIFF, re-encoded them.
        ImageConverter.ConvertImage(output, imageOptionsPaged);
    }

    private void SavePage(Aspose.Note.Document note, int page, System.IO.Stream output)
    {
        Aspose.Note.Saving.ImageSaveOptions options = gbl(note);
        // Pages arrive 1-based while Note page indexes are 0-based, so page 3 becomes PageIndex 2.
        options.PageIndex = page - 1;
        note.Save(output, options);

        if ((GalnoRas.Conversion.Contracts.Enumeration)GetConvertOptions().Format == GalnoRas.Conversion.FileTypes.ImageFileType.Tif ||
            (GalnoRas.Conversion.Contracts.Enumeration)GetConvertOptions().Format == GalnoRas.Conversion.FileTypes.ImageFileType.Tiff)
        {
            // The Note render is copied into a memory stream and loaded back as an image, so it
            // can be written again as TIFF with the requested compression.
            using (System.IO.Stream outStream = StreamUtilities.ToMemoryStream(output))
            {
                outStream.Position = 0;
                using (SelneNo.Image image = DocumentLoader2.LoadImage(outStream))
                {
                    // Truncates output before saving, so the TIFF replaces the rendered bytes
                    // instead of following them.
                    output.SetLength(0);
                    image.Save(output, new SelneNo.ImageOptions.TiffOptions(GetTiffExpectedFormat()));
                }
            }
        }
    }

    /// <summary>
    /// Maps the requested TIFF compression to the image library's expected format; for example,
    /// Ccitt4 gives TiffCcittFax4. Any compression not among the four entries falls back to
    /// TiffLzwRgba.
    /// </summary>
    private SelneNo.FileFormats.Tiff.Enums.TiffExpectedFormat GetTiffExpectedFormat()
    {
        Dictionary<GalnoRas.Conversion.Options.Convert.TiffCompressionMethods, SelneNo.FileFormats.Tiff.Enums.TiffExpectedFormat> compressionFormats = new Dictionary<GalnoRas.Conversion.Options.Convert.TiffCompressionMethods, SelneNo.FileFormats.Tiff.Enums.TiffExpectedFormat>();
        compressionFormats.Add(GalnoRas.Conversion.Options.Convert.TiffCompressionMethods.None, SelneNo.FileFormats.Tiff.Enums.TiffExpectedFormat.TiffNoCompressionRgba);
        compressionFormats.Add(GalnoRas.Conversion.Options.Convert.TiffCompressionMethods.Ccitt3, SelneNo.FileFormats.Tiff.Enums.TiffExpectedFormat.TiffCcittFax3);
        compressionFormats.Add(GalnoRas.Conversion.Options.Convert.TiffCompressionMethods.Ccitt4, SelneNo.FileFormats.Tiff.Enums.TiffExpectedFormat.TiffCcittFax4);
        compressionFormats.Add(GalnoRas.Conversion.Options.Convert.TiffCompressionMethods.Rle, SelneNo.FileFormats.Tiff.Enums.TiffExpectedFormat.TiffCcitRle);

        if (!compressionFormats.ContainsKey(GetConvertOptions().TiffOptions.Compression))
        {
            return SelneNo.FileFormats.Tiff.Enums.TiffExpectedFormat.TiffLzwRgba;
        }
        else
        {
            return compressionFormats[GetConvertOptions().TiffOptions.Compression];
        }
    }

    /// <summary>
    /// Adapts SavePage to the (document, stream, page) argument order that the multi-frame TIFF
    /// helper expects.
    /// </summary>
    private void SavePageToStream(Aspose.Note.Document document, System.IO.Stream output, int page)
    {
        SavePage(document, page, output);
    }
}
