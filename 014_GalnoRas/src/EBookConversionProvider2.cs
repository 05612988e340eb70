using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

/// <summary>
/// Ebook to web <see cref="ConversionPipeline2"/>
/// </summary>
sealed class EBookConversionProvider2 : ConversionPipeline2
{
    /// <summary>
    /// Initializes a new instance of the <see cref="EBookConversionProvider2"/> class.
    /// </summary>
    /// <param name="converter"><see cref="ConverterSettings"/></param>
    public EBookConversionProvider2(ConverterSettings converter) : base(converter) { }

    /// <summary>
    /// <see cref="IEnumerable{T}"/> of <see cref="ConversionPair"/>
    /// values of which descibe all possible ="from, to" conversions.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        new[] { EBookFileType.Epub, EBookFileType.Mobi, EBookFileType.Azw3 },
        new[] { WebFileType.Htm, WebFileType.Html, WebFileType.Mhtml, WebFileType.Mht });

    /// <summary>
    /// Handlers of the third stage
    /// </summary>
    /// <returns><see cref="IEnumerable{T}"/> of <see cref="ConversionHandler"/></returns>
    protected override IEnumerable<ConversionHandler> GetThirdSteps() => ColumnProvider.EnumerateSettings(GetSettings());
}
