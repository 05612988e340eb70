using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

/// <summary>
/// Converts images into word-processing formats. Page-by-page output is not supported.
/// </summary>
internal sealed class WordProcessingTargetConverter : ConverterBase<PsdDocument, WordProcessingConvertOptions>
{
    private readonly ImageToWordConverter imageToWordConverter;

    public WordProcessingTargetConverter(ConversionRequest a) : base(a)
    {
        // The image-to-word helper is built from the request's context and convert options.
        imageToWordConverter = new ImageToWordConverter(a.GetContext(), a.GetConvertOptions());
    }

    /// <summary>
    /// The sources are whatever ImageLoader can load. The targets are word-processing types,
    /// leaving out the excluded ones.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(ImageLoader.CanLoad,
        FileType.GetFromArray<WordProcessingFileType>(WordProcessingFileType.ExcludedTargetTypes));

    /// <summary>
    /// Page-by-page output always throws.
    /// </summary>
    protected override void WritePage(PsdDocument a, System.IO.Stream b, int c, CancellationToken d = default)
    {
        throw new NotSupportedException(ResourceStrings.dgc(1061109294));
    }
}
