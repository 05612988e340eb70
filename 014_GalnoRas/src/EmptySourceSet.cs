/*
 * Declares a pipeline that adds no steps of its own and supports only two conversions: XML to JSON
 * and XML to XML.
 */
#pragma warning disable 1591

using System.Collections.Generic;

using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class EmptySourceSet : ConversionPipeline2
{
    public EmptySourceSet(ConverterSettings converterSettings)
        : base(converterSettings)
    {
    }

    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(new FileType[] { WebFileType.Xml }, new FileType[] { WebFileType.Json, WebFileType.Xml });
}
