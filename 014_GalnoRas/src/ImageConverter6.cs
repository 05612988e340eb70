using System;
using System.Collections.Generic;
using System.IO;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

/// <summary>
/// Psb <see cref="ConverterBase{T0, T1}"/>
/// </summary>
sealed class ImageConverter6 : ConverterBase<SvgDocumentLoader, ImageConvertOptions> {
    /// <summary>
    /// Initializes a new instance of the <see cref="ImageConverter6"/> class.
    /// </summary>
    /// <param name="converter"><see cref="ConversionRequest"/></param>
    public ImageConverter6(ConversionRequest converter) : base(converter) { }

    /// <summary>
    /// <see cref="IEnumerable{T}"/> of <see cref="KeyValuePair{TKey, TValue}"/>
    /// values of which descibe all possible ="from, to" conversions.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo
        = ConverterBase<SvgDocumentLoader, ImageConvertOptions>.CreateSourceTargetPairs(SvgLoader.CanLoad, new FileType[] { ImageFileType.Psb });

    /// <summary>
    /// Converting a single page is not supported.
    /// </summary>
    /// <param name="document"><see cref="SvgDocumentLoader"/></param>
    /// <param name="outputStream"><see cref="Stream"/></param>
    /// <param name="pageNumber">The number of the first page to convert.
    /// If there is only one page, this parameter should be 1.(Not null, Not Empty, > 0)</param>
    /// <param name="cancellationToken"><see cref="System.Threading.CancellationToken"/></param>
    protected override void WritePage(SvgDocumentLoader document, Stream outputStream, int pageNumber, System.Threading.CancellationToken cancellationToken = default) {
        throw new NotSupportedException();
    }
}
