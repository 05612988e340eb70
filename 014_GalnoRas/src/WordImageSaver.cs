/*
 * Writes images to word-processing formats. WriteOutput sends TIFF, TIF, PNG, JPEG, JPG and BMP
 * sources to ImageToWordConverter, with an orientation chosen from the image size. Other formats
 * go to imagesToPdf. WritePage handles single TIFF frames, converting each one to PNG before
 * writing it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using Orientation = ZenbeMex.Orientation;

internal sealed partial class WordImageSaver : ConverterBase<FrameCountingImage, WordProcessingConvertOptions>
{
    /// <summary>
    /// Built once per saver from the request context and convert options, and used by both write
    /// paths.
    /// </summary>
    readonly ImageToWordConverter imageConverter;
    public WordImageSaver(ConversionRequest prerequisites)  : base(prerequisites)
    {
        imageConverter = new ImageToWordConverter(prerequisites.GetContext(), prerequisites.GetConvertOptions());
    }

    /// <summary>
    /// Sources are the union of four loaders' formats. Targets are the word-processing types
    /// outside the excluded list.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>>
        CanSaveTo = CreateSourceTargetPairs(
            FontAwareImageConverter.CanLoad.Concat(EpsLoaderFactory.CanLoad).Concat(HeicImageLoader.CanLoad).Concat(IcoLoadHandler.CanLoad),
            FileType.GetFromArray<WordProcessingFileType>(WordProcessingFileType.ExcludedTargetTypes));

    protected override void WriteOutput(FrameCountingImage saveAs, Stream result, CancellationToken token = new CancellationToken())
    {
        if (saveAs.GetFileType() == ImageFileType.Tiff || saveAs.GetFileType() == ImageFileType.Tif
            || saveAs.GetFileType() == ImageFileType.Png || saveAs.GetFileType() == ImageFileType.Jpeg
            || saveAs.GetFileType() == ImageFileType.Jpg || saveAs.GetFileType() == ImageFileType.Bmp)
        {
            // Height equal to or greater than width gives portrait. An image 800 wide by 600 high
            // gives landscape.
            imageConverter.WriteImagesToWord(result, saveAs.GetSourceStream(), saveAs.GetDocument().Height >= saveAs.GetDocument().Width ? Orientation.Portrait : Orientation.Landscape);
            return;
        }

        imagesToPdf(saveAs, result);
    }

    protected override void WritePage(FrameCountingImage document, Stream result, int page, CancellationToken token = new CancellationToken())
    {
        // Only TIFF and TIF sources can be written by page; any other type throws
        // NotSupportedException.
        if (!Equals(document.GetFileType(), ImageFileType.Tiff) && !Equals(document.GetFileType(), ImageFileType.Tif))
        {
            throw new NotSupportedException(ResourceStrings.GetString(1061102998));
        }

        // page is 1-based, so page 1 reads Frames[0]. The cast requires the loaded image to be a
        // TiffImage.
        var image = ((SelneNo.FileFormats.Tiff.TiffImage) document.GetDocument()).Frames[page - 1];
        using (Stream imageStream = new MemoryStream())
        {
            // Each frame is saved as truecolor PNG with an alpha channel before being passed on.
            image.Save(imageStream, new SelneNo.ImageOptions.PngOptions() {ColorType = SelneNo.FileFormats.Png.PngColorType.TruecolorWithAlpha});
            // Orientation is taken from the whole image's size, not from the frame's.
            imageConverter.WriteImagesToWord(result, imageStream, document.GetDocument().Height >= document.GetDocument().Width ? Orientation.Portrait : Orientation.Landscape);
        }
    }
}
