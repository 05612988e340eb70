/*
 * Declares a conversion pipeline that pairs every compression file type as a source with Htm,
 * Html, Mhtml and Mht as targets. All conversion behaviour comes from the base.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

sealed class CompressionWebConverter : ConversionPipeline2
{
    public CompressionWebConverter(ConverterSettings settings) : base(settings) { }

    public static readonly IEnumerable<ConversionPair> Conversions =
        ConversionPair.SupportedFrom(FileType.GetAll<CompressionFileType>(),
            new FileType[] { WebFileType.Htm, WebFileType.Html, WebFileType.Mhtml, WebFileType.Mht });
}
