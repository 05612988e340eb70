using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Email to spreadsheet <see cref="ConversionPipeline2"/>
/// </summary>
sealed class EmailConversionProvider3 : ConversionPipeline2 {
    /// <summary>
    /// Conversions
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.UnsupportedFrom(
        FileType.GetFromArray<EmailFileType>(new EmailFileType[] { EmailFileType.Pst, EmailFileType.Ost, EmailFileType.Olm }),
        FileType.GetFromArray<SpreadsheetFileType>(SpreadsheetFileType.ExcludedTargetTypes));
    /// <summary>
    /// converter settings
    /// </summary>
    /// <param name="converter"></param>
    public EmailConversionProvider3(ConverterSettings converter) : base(converter) {}

    /// <summary>
    /// Handlers of the third stage
    /// </summary>
    /// <returns><see cref="IEnumerable{T}"/> of <see cref="ConversionHandler"/></returns>
    protected override IEnumerable<ConversionHandler> GetThirdSteps() => ObjectSequenceProvider.GetPageDescriptions(GetSettings());
}
