/*
 * Converts CAD sources listed by CadSourceLoader.CanLoad to word processing types derived from
 * WordProcessingFileType.ExcludedTargetTypes. The constructor builds an ImageToWordConverter from
 * the request's context and convert options. Page-by-page output is not available, because
 * WritePage always throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class WordProcessingConverter5 : ConverterBase<EldeTixSource, WordProcessingConvertOptions>
{
    private readonly ImageToWordConverter imageConverter;

    public WordProcessingConverter5(ConversionRequest request) : base(request)
    {
        // Built once per converter, so every call on this instance shares one
        // ImageToWordConverter.
        imageConverter = new ImageToWordConverter(request.GetContext(), request.GetConvertOptions());
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<EldeTixSource, WordProcessingConvertOptions>.CreateSourceTargetPairs(
        CadSourceLoader.CanLoad, FileType.GetFromArray<WordProcessingFileType>(WordProcessingFileType.ExcludedTargetTypes));

    protected override void WritePage(EldeTixSource document, Stream converted, int pageNumber,
        CancellationToken ct = default)
    {
        throw new NotSupportedException(ResourceStrings.dgc(1061101740));
    }
}
