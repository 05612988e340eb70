using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Represents conversions of spreadsheet files to data web files
/// </summary>
internal sealed class ContentPipeline : ConversionPipeline2
{
    /// <summary>
    /// Initializes new instance of <see cref="ContentPipeline"/> class
    /// </summary>
    public ContentPipeline(ConverterSettings settings)
        : base(settings)
    {
    }

    /// <summary>
    /// Supported conversions
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetFromArray<SpreadsheetFileType>(SpreadsheetFileType.ExcludedSourceTypes),
        new FileType[] { WebFileType.Json, WebFileType.Xml });
}
