/*
 * Renders diagrams in formats VisioConverterSettings can load to image formats. WriteOutput saves
 * every page into one file and accepts only TIFF targets. On Unix and macOS it hands per-page
 * rendering to ImageConverter.SaveMultiFrameTiff through the Save callback; elsewhere it saves the
 * whole diagram directly with the library's image options. WritePage renders a single 1-based
 * page, then passes the written stream and the convert options to ImageConverter.ConvertImage.
 */
using Aspose.Diagram;
using Aspose.Diagram.Saving;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class DiagramImageConverter4 : ConverterBase<DiagramDocument, ImageConvertOptions>
{
    public DiagramImageConverter4(ConversionRequest request) : base(request)
    {
    }

    /// <summary>
    /// Pairs each format in VisioConverterSettings.CanLoad with each image format listed here.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        CreateSourceTargetPairs(
            VisioConverterSettings.CanLoad,
            new FileType[]
            {
                ImageFileType.Tiff,
                ImageFileType.Tif,
                ImageFileType.Jpeg,
                ImageFileType.Jpg,
                ImageFileType.Png,
                ImageFileType.Gif,
                ImageFileType.Bmp,
                ImageFileType.Ico,
                ImageFileType.Psd,
                ImageFileType.Webp,
                ImageFileType.Jp2,
                ImageFileType.Emf,
                ImageFileType.Wmf,
                ImageFileType.Dcm,
                ImageFileType.Dicom,
                ImageFileType.Emz,
                ImageFileType.Wmz,
                ImageFileType.Tga,
                ImageFileType.Jfif,
                ImageFileType.J2k
            });

    // save all pages to multipage medium
    protected override void WriteOutput(DiagramDocument document, Stream outputStream, CancellationToken cancellationToken = default(CancellationToken))
    {
        // check if target format isn't Tiff
        if (this.GetConvertOptions().Format != ImageFileType.Tif &&
            this.GetConvertOptions().Format != ImageFileType.Tiff)
        {
            throw new NotSupportedException(ResourceStrings.GetString(1061102064));
        }

        // Both branches below work on this result rather than on document.GetDocument().
        var doc = DiagramMasterPages.CreateMasterPages(document.GetDocument());
        ImageConvertOptions options = this.GetConvertOptions();
        switch (Environment.OSVersion.Platform)
        {
            case PlatformID.Unix:
            case PlatformID.MacOSX:
                // doc.Pages.Count is passed as the number of pages to combine.
                ImageConverter.SaveMultiFrameTiff(doc, doc.Pages.Count, outputStream, options, (diagram, stream, pageNo) => { this.Save(diagram, pageNo, stream); });
                break;

            default:
                // get Image save options
                var imageSaveOptions = GetImageSaveOptions(doc);
                doc.Save(outputStream, imageSaveOptions);
                break;
        }
    }

    // save page with provided index 
    protected override void WritePage(DiagramDocument document, Stream outputStream, int pageIndex, CancellationToken cancellationToken = default(CancellationToken))
    {
        // pageIndex is 1-based, so page 1 maps to index 0 of the source diagram.
        var doc = DiagramMasterPages.CreateMasterPage(document.GetDocument(), pageIndex - 1);

        // get Image save options
        var imageSaveOptions = GetImageSaveOptions(doc);
        doc.Save(outputStream, imageSaveOptions);
        // get convert options
        ImageConvertOptions options = this.GetConvertOptions();
        // Runs after Save, so it works on the image already written to outputStream.
        ImageConverter.ConvertImage(outputStream, options);
    }

    /// <summary>
    /// Renders one 1-based page: pageNo 3 sets PageIndex 2 and PageCount 1. The stream is truncated
    /// first, so that if the same stream is reused between pages it holds only this page.
    /// </summary>
    private void Save(Diagram diagram, int pageNo, Stream stream)
    {
        ImageSaveOptions imageSaveOptions = GetImageSaveOptions(diagram);
        imageSaveOptions.PageIndex = pageNo - 1;
        imageSaveOptions.PageCount = 1;

        stream.SetLength(0);
        diagram.Save(stream, imageSaveOptions);
    }

    /// <summary>
    /// Overload that takes the stream before the page number and forwards to the other Save.
    /// </summary>
    private void Save(Aspose.Diagram.Diagram document, Stream stream, int pageNo)
    {
        Save(document, pageNo, stream);
    }
}
