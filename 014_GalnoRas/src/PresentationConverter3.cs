/*
 * Declares that every type ImageLoader can load may be saved to ten presentation formats, from Ppt
 * through Ppsm. The constructor prepares an ImageToWordConverter helper from the output settings
 * and convert options, and page-by-page writing is refused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class PresentationConverter3 : ConverterBase<PsdDocument, PresentationConvertOptions>
{
    private readonly ImageToWordConverter converterHelper;

    public PresentationConverter3(ConversionRequest settings)
        : base(settings)
    {
        // The base constructor has already run at this point, so its output settings and convert
        // options can be read here.
        this.converterHelper = new ImageToWordConverter(this.GetOutputSettings(), this.GetConvertOptions());
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<PsdDocument, PresentationConvertOptions>.CreateSourceTargetPairs(ImageLoader.CanLoad,
        new FileType[]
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

    protected override void WritePage(PsdDocument document, Stream stream, int pageNumber, CancellationToken cancellationToken = default)
    {
        // Every page number gets this exception, and nothing is written to the stream.
        throw new NotSupportedException("To save in image of given format, SaveToImage method should be used instead");
    }
}
