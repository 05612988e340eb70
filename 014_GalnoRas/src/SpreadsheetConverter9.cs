/*
 * Converts images into the listed spreadsheet formats by passing image data to an
 * ImageToWordConverter built from this converter's output settings and convert options. TIFF/TIF,
 * PNG, JPEG/JPG, BMP and GIF sources hand their raw stream straight to that converter, while any
 * other source goes through WriteImageDocument. Single-page output is supported only for TIFF and
 * TIF: the chosen frame is re-encoded as PNG and passed to the same converter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using SelneNo.FileFormats.Png;
using SelneNo.FileFormats.Tiff;
using SelneNo.ImageOptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed partial class SpreadsheetConverter9 : ConverterBase<FrameCountingImage, SpreadsheetConvertOptions>
{
    /// <summary>
    /// Created once in the constructor and shared by WriteOutput and WritePage.
    /// </summary>
    private readonly ImageToWordConverter imageConverter;

    public SpreadsheetConverter9(ConversionRequest request) : base(request)
    {
        imageConverter = new ImageToWordConverter(GetOutputSettings(), GetConvertOptions());
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(
        FontAwareImageConverter.CanLoad.Concat(EpsLoaderFactory.CanLoad).Concat(HeicImageLoader.CanLoad).Concat(IcoLoadHandler.CanLoad),
        new FileType[]
        {
            SpreadsheetFileType.Xls,
            SpreadsheetFileType.Xlsx,
            SpreadsheetFileType.Xlsm,
            SpreadsheetFileType.Xlsb,
            SpreadsheetFileType.Csv,
            SpreadsheetFileType.Ods,
            SpreadsheetFileType.Xltx,
            SpreadsheetFileType.Xltm,
            SpreadsheetFileType.Tsv,
            SpreadsheetFileType.Xlam
        });

    protected override void WriteOutput(FrameCountingImage document, Stream output, CancellationToken cancellationToken = default)
    {
        // For these types the original encoded stream is used as is, without touching the loaded
        // image.
        if (document.FileType == ImageFileType.Tiff
            || document.FileType == ImageFileType.Tif
            || document.FileType == ImageFileType.Png
            || document.FileType == ImageFileType.Jpeg
            || document.FileType == ImageFileType.Jpg
            || document.FileType == ImageFileType.Bmp
            || document.FileType == ImageFileType.Gif)
        {
            imageConverter.Write(output, document.Stream);
            return;
        }
        WriteImageDocument(document, output);
    }

    protected override void WritePage(FrameCountingImage document, Stream output, int pageNumber, CancellationToken cancellationToken = default)
    {
        // Any type other than Tiff or Tif throws NotSupportedException before the loaded document
        // is touched.
        if (!object.Equals(document.FileType, ImageFileType.Tiff) && !object.Equals(document.FileType, ImageFileType.Tif))
        {
            throw new NotSupportedException(ResourceStrings.GetString(1061108319));
        }
        // The loaded document is cast to TiffImage. pageNumber is 1-based, so page 1 reads
        // Frames[0], and a number beyond the frame count fails on the index.
        TiffFrame frame = ((TiffImage)document.GetDocument()).Frames[pageNumber - 1];
        using (Stream frameStream = new MemoryStream())
        {
            // Each frame is saved into its own memory stream as truecolor PNG with an alpha
            // channel, so colour and transparency are kept.
            frame.Save(frameStream, new PngOptions { ColorType = PngColorType.TruecolorWithAlpha });
            imageConverter.Write(output, frameStream);
        }
    }
}
