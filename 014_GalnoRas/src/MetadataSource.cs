/*
 * Declares JSON-to-JSON and JSON-to-XML as its supported conversions and supplies the three step
 * sequences that ConversionPipeline2 asks for, each from a new enumerator constructed with -2 on
 * every call.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class MetadataSource : ConversionPipeline2
{
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(new FileType[] { WebFileType.Json }, new FileType[] { WebFileType.Json, WebFileType.Xml });

    public MetadataSource(ConverterSettings settings) : base(settings)
    {
    }

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new MetadataPartEnumerator(-2);
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new MetadataSegmentEnumerator(-2);
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new MetadataEntryEnumerator(-2);
    }
}
