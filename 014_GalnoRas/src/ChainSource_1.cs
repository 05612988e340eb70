using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using System.Linq;

/// <summary>
/// Pipeline whose conversions from XML and JSON to page description language formats are listed as unsupported.
/// </summary>
internal sealed partial class ChainSource : ConversionPipeline2
{
    /// <summary>
    /// Initializes a new instance of the <see cref = "ChainSource"/> class.
    /// </summary>
    /// <param name = "settings">The converter settings.</param>
    public ChainSource(ConverterSettings settings) : base(settings)
    {
    }

    /// <summary>
    /// Gets the conversions of this pipeline
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.UnsupportedFrom(new FileType[]{WebFileType.Xml,WebFileType.Json}, FileType.GetFromArray<PageDescriptionLanguageFileType>(PageDescriptionLanguageFileType.ExcludedTargetTypes.Concat<FileType>(new FileType[]{PageDescriptionLanguageFileType.Svg,PageDescriptionLanguageFileType.Ps,PageDescriptionLanguageFileType.Pcl}).ToArray()));

    /// <summary>
    /// The -2 start state marks the enumerator as not yet started; each enumeration is bound to
    /// this pipeline through owner.
    /// </summary>
    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new ChainItemEnumerator(-2) { owner = this };
    }

    /// <summary>
    /// Same -2 start state as the first steps; the segments come from this pipeline instance
    /// through owner.
    /// </summary>
    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new ChainBlockEnumerator(-2) { owner = this };
    }

    /// <summary>
    /// The third steps come from the shared provider, not from this pipeline's settings.
    /// </summary>
    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return ConversionsProvider.GetConversions();
    }
}
