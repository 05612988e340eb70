/*
 * Declares DjVu-to-presentation conversion: CanSaveTo pairs the types DjVuImageLoader can load
 * with ten PowerPoint and OpenDocument presentation formats, and no save method is overridden
 * here.
 */
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System.Collections.Generic;

internal sealed class PresentationImageSaver : ConverterBase<DjvuDocumentLoader, PresentationConvertOptions>
{
    public PresentationImageSaver(ConversionRequest request) : base(request) { }

    public new static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        ConverterBase<DjvuDocumentLoader, PresentationConvertOptions>.CreateSourceTargetPairs(DjVuImageLoader.CanLoad, new FileType[]
        {
            PresentationFileType.Ppt,
            PresentationFileType.Pps,
            PresentationFileType.Pptx,
            PresentationFileType.Ppsx,
            PresentationFileType.Odp,
            PresentationFileType.Otp,
            PresentationFileType.Potx,
            PresentationFileType.Potm,
            PresentationFileType.Pptm,
            PresentationFileType.Ppsm
        });
}
