using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GalnoRas.Conversion;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

internal sealed partial class SecondaryPipeline : ConversionPipeline2
{
    /// <summary>
    /// Settings are passed unchanged to the base pipeline; this type adds no state of its own.
    /// </summary>
    public SecondaryPipeline(ConverterSettings a) : base(a)
    {
    }

    /// <summary>
    /// Every word-processing type except the excluded source types can convert to every e-book type
    /// except the excluded target types.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(FileType.GetFromArray<WordProcessingFileType>(WordProcessingFileType.ExcludedSourceTypes), FileType.GetFromArray<EBookFileType>(EBookFileType.ExcludedTargetTypes));

    /// <summary>
    /// The -2 passed to each enumerator sets its starting state, and owner gives it access to this
    /// pipeline.
    /// </summary>
    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new SecondaryStepsEnumerator(-2) { owner = this };
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new SecondarySingleEnumerator(-2);
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        // The third stage comes from the factory using this pipeline's settings rather than from a
        // nested enumerator.
        return ConversionStepFactory2.CreateSteps(GetSettings());
    }
}
