/*
 * Declares which image conversions this converter handles. Every type loadable by four image
 * loaders is paired with twenty raster and vector image targets. The constructor only forwards the
 * request, so all conversion work comes from ConverterBase.
 */
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System.Collections.Generic;
using System.Linq;

internal sealed class ImageConverter4 : ConverterBase<FrameCountingImage, ImageConvertOptions>
{
    /// <summary>
    /// Source types from FontAwareImageConverter, EpsLoaderFactory, HeicImageLoader and
    /// IcoLoadHandler are concatenated in that order, and duplicates across those lists are not
    /// removed here. Alternate spellings of one format, such as Tiff/Tif, Jpeg/Jpg and Dcm/Dicom,
    /// are listed as separate targets.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo = ConverterBase<FrameCountingImage, ImageConvertOptions>.CreateSourceTargetPairs(FontAwareImageConverter.CanLoad.Concat<GalnoRas.Conversion.FileTypes.FileType>(EpsLoaderFactory.CanLoad).Concat<GalnoRas.Conversion.FileTypes.FileType>(HeicImageLoader.CanLoad).Concat<GalnoRas.Conversion.FileTypes.FileType>(IcoLoadHandler.CanLoad), (IEnumerable<FileType>)new GalnoRas.Conversion.FileTypes.FileType[]
    {
  (GalnoRas.Conversion.FileTypes.FileType) ImageFileType.Tiff,
  (GalnoRas.Conversion.FileTypes.FileType) ImageFileType.Tif,
  (GalnoRas.Conversion.FileTypes.FileType) ImageFileType.Jpeg,
  (GalnoRas.Conversion.FileTypes.FileType) ImageFileType.Jpg,
  (GalnoRas.Conversion.FileTypes.FileType) ImageFileType.Png,
  (GalnoRas.Conversion.FileTypes.FileType) ImageFileType.Gif,
  (GalnoRas.Conversion.FileTypes.FileType) ImageFileType.Bmp,
  (GalnoRas.Conversion.FileTypes.FileType) ImageFileType.Ico,
  (GalnoRas.Conversion.FileTypes.FileType) ImageFileType.Psd,
  (GalnoRas.Conversion.FileTypes.FileType) ImageFileType.Webp,
  (GalnoRas.Conversion.FileTypes.FileType) ImageFileType.Jp2,
  (GalnoRas.Conversion.FileTypes.FileType) ImageFileType.Emf,
  (GalnoRas.Conversion.FileTypes.FileType) ImageFileType.Wmf,
  (GalnoRas.Conversion.FileTypes.FileType) ImageFileType.Dcm,
  (GalnoRas.Conversion.FileTypes.FileType) ImageFileType.Dicom,
  (GalnoRas.Conversion.FileTypes.FileType) ImageFileType.Emz,
  (GalnoRas.Conversion.FileTypes.FileType) ImageFileType.Wmz,
  (GalnoRas.Conversion.FileTypes.FileType) ImageFileType.Tga,
  (GalnoRas.Conversion.FileTypes.FileType) ImageFileType.Jfif,
  (GalnoRas.Conversion.FileTypes.FileType) ImageFileType.J2k
    });

    /// <summary>
    /// This class adds only the supported pairs; loading and writing come from ConverterBase.
    /// </summary>
    public ImageConverter4(ConversionRequest request)
      : base(request) { }
}
