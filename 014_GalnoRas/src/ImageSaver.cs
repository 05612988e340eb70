using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

/// <summary>
/// Lists the save targets for the image types that ImageLoader can load, ranging from Psd and Psb
/// to raster formats and metafile formats. Its page writer always throws NotSupportedException.
/// </summary>
internal sealed class ImageSaver : ConverterBase<PsdDocument, ImageConvertOptions>
{
    public ImageSaver(ConversionRequest request) : base(request) { }

    /// <summary>
    /// The sources are taken from ImageLoader.CanLoad, so adding a loadable type there also adds
    /// pairs for it here.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        ConverterBase<PsdDocument, ImageConvertOptions>.CreateSourceTargetPairs(ImageLoader.CanLoad, new FileType[] {
            ImageFileType.Psd,
            ImageFileType.Tiff, ImageFileType.Tif, ImageFileType.Jpeg, ImageFileType.Jpg,
            ImageFileType.Png, ImageFileType.Gif, ImageFileType.Bmp, ImageFileType.Ico,
            ImageFileType.Webp, ImageFileType.Jp2, ImageFileType.Emf, ImageFileType.Wmf,
            ImageFileType.Dcm, ImageFileType.Dicom, ImageFileType.Psb, ImageFileType.Emz,
            ImageFileType.Wmz, ImageFileType.Tga, ImageFileType.Jfif, ImageFileType.J2k });

    protected override void WritePage(PsdDocument document, Stream stream, int fragmentNumber, CancellationToken cancellationToken = default)
    {
        // Throws on every call, whatever the fragment number or cancellation token.
        throw new NotSupportedException("This method is not supported");
    }
}
