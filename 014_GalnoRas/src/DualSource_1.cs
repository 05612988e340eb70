using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Pipeline for e-book sources:
/// - <see cref = "EBookFileType.Epub"/>
/// - <see cref = "EBookFileType.Mobi"/>
/// - <see cref = "EBookFileType.Azw3"/>
/// </summary>
internal sealed partial class DualSource : ConversionPipeline2
{
    /// <summary>
    /// Initializes a new instance of the <see cref = "DualSource"/> class.
    /// </summary>
    /// <param name = "converterSettings">The converter settings.</param>
    public DualSource(ConverterSettings converterSettings) : base(converterSettings)
    {
    }

    /// <summary>
    /// Gets the list of e-book conversions.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(new FileType[]{EBookFileType.Epub,EBookFileType.Mobi,EBookFileType.Azw3}, FileType.GetFromArray<WordProcessingFileType>(WordProcessingFileType.ExcludedTargetTypes));

    /// <summary>
    /// The -2 start state marks the enumerator as not started; owner ties it to this pipeline.
    /// </summary>
    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new DualItemEnumerator(-2) { owner = this };
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new DualBlockEnumerator(-2) { owner = this };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        // Unlike other pipelines, the third steps depend on this instance's settings.
        return ConversionStepFactory.Create(GetSettings());
    }
}
