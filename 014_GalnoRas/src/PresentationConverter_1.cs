/*
 * Converts loaded images into the presentation formats listed in CanSaveTo, choosing a path by
 * source file type. WriteOutput hands the raw stream of TIFF, TIF, PNG, JPEG, JPG, BMP and GIF
 * sources to the shared ImageToWordConverter and routes every other type through
 * ExportAggregateImage. WritePage accepts only TIFF or TIF. It takes one frame by its 1-based page
 * number, encodes it as PNG in memory and passes it to the same converter.
 */
using System;
using System.IO;
using System.Threading;

using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System.Collections.Generic;
using System.Linq;
using SelneNo.FileFormats.Tiff;
using SelneNo.ImageOptions;
using SelneNo.FileFormats.Png;

/// <summary>
/// Converts images to presentation formats
/// </summary>
internal sealed partial class PresentationConverter : ConverterBase<FrameCountingImage, PresentationConvertOptions>
{
    /// <summary>
    /// Built once per converter instance and shared by WriteOutput and WritePage.
    /// </summary>
    readonly ImageToWordConverter _imageConverter;

    /// <summary>
    /// Initializes a new instance of the <see cref = "PresentationConverter"/> class.
    /// </summary>
    /// <param name = "request">The conversion request.</param>
    public PresentationConverter(ConversionRequest request) : base(request)
    {
        // Reads settings and options through base members; the base constructor has already run by
        // this point.
        _imageConverter = new ImageToWordConverter(GetOutputSettings(), GetConvertOptions());
    }

    /// <summary>
    /// Gets formats supported by this converter
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<FrameCountingImage, PresentationConvertOptions>.CreateSourceTargetPairs(FontAwareImageConverter.CanLoad.Concat<FileType>(EpsLoaderFactory.CanLoad).Concat<FileType>(HeicImageLoader.CanLoad).Concat<FileType>(IcoLoadHandler.CanLoad), new FileType[]{PresentationFileType.Ppt,PresentationFileType.Pps,PresentationFileType.Pptx,PresentationFileType.Ppsx,PresentationFileType.Odp,PresentationFileType.Otp,PresentationFileType.Potx,PresentationFileType.Potm,PresentationFileType.Pptm,PresentationFileType.Ppsm});

    protected override void WriteOutput(FrameCountingImage source, Stream stream, CancellationToken cancellation = default(CancellationToken))
    {
        var sourceDocument = source;
        // The static Equals compares file types by value, not by reference. For these seven types
        // the original source stream is passed on as it is.
        if (Equals(source.GetFileType(), ImageFileType.Tiff) || Equals(source.GetFileType(), ImageFileType.Tif) ||
            Equals(source.GetFileType(), ImageFileType.Png) || Equals(source.GetFileType(), ImageFileType.Jpeg) ||
            Equals(source.GetFileType(), ImageFileType.Jpg) || Equals(source.GetFileType(), ImageFileType.Bmp) ||
            Equals(source.GetFileType(), ImageFileType.Gif))
        {
            _imageConverter.WriteImagesToWord(stream, sourceDocument.GetStream());
        }
        else
        {
            // Any other loadable type, such as those from the EPS, HEIC or ICO loaders, goes
            // through ExportAggregateImage.
            ExportAggregateImage(sourceDocument, stream);
        }
    }

    protected override void WritePage(FrameCountingImage source, Stream stream, int singlePage, CancellationToken cancellation = default(CancellationToken))
    {
        // Single-page output exists only for TIFF or TIF sources. Any other type throws
        // NotSupportedException before the document is touched.
        if (!Equals(source.GetFileType(), ImageFileType.Tiff) && !Equals(source.GetFileType(), ImageFileType.Tif))
        {
            throw new NotSupportedException("Conversion of specific page supported only for tiff source");
        }

        // singlePage is 1-based, so page 1 reads Frames[0]. The cast to TiffImage relies on the
        // file-type check just above.
        var frame = ((TiffImage)source.GetDocument()).Frames[singlePage - 1];

        Stream memStream = new MemoryStream();
        try
        {
            // The frame is encoded as truecolor PNG with alpha into the memory buffer before that
            // buffer is handed on.
            frame.Save(memStream, new PngOptions() { ColorType = PngColorType.TruecolorWithAlpha});
            _imageConverter.WriteImagesToWord(stream, memStream);

        }
        finally
        {
            // Disposed in finally, so the buffer is released even when saving or writing throws.
            memStream.Dispose();
        }
    }
}
