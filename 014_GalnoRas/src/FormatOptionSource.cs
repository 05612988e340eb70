/*
 * Declares a pipeline whose conversion list marks Xml and Json as unsupported for output to Ps and
 * Pcl, four pairs in all, and whose three step stages come from node, tree and ConversionsProvider
 * sources.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class FormatOptionSource : ConversionPipeline2
{
    public FormatOptionSource(ConverterSettings settings) : base(settings)
    {
    }

    // XML and JSON
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.UnsupportedFrom(
        new FileType[] { WebFileType.Xml, WebFileType.Json },
        new FileType[] { PageDescriptionLanguageFileType.Ps, PageDescriptionLanguageFileType.Pcl }
    );

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new FormatOptionNodes(this);
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new FormatOptionTree(this);
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return ConversionsProvider.GetConversions();
    }
}
