using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GalnoRas.Conversion;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

internal sealed partial class ComposePipeline : ConversionPipeline2
{
    public ComposePipeline(ConverterSettings a) : base(a)
    {
    }

    /// <summary>
    /// Xps, Oxps, Pcl, Ps and Tex are the sources. The targets are all image types except the
    /// excluded ones.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom((IEnumerable<FileType>)new FileType[]
    {
        PageDescriptionLanguageFileType.Xps, PageDescriptionLanguageFileType.Oxps, PageDescriptionLanguageFileType.Pcl, PageDescriptionLanguageFileType.Ps,
        PageDescriptionLanguageFileType.Tex
    }, FileType.GetFromArray<ImageFileType>(ImageFileType.ExcludedTargetTypes));

    /// <summary>
    /// All three stages are nested enumerators that start in state -2 and read this pipeline
    /// through owner.
    /// </summary>
    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new ComposeEndEnumerator(-2) { owner = this };
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new ComposeSingleEnumerator(-2) { owner = this };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        // Unlike the other pipelines, the handlers here come from an enumerator and not from the
        // settings.
        return new ComposeStepsEnumerator(-2) { owner = this };
    }
}
