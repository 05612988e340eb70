using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GalnoRas.Conversion;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

internal sealed partial class AttachmentPipeline : ConversionPipeline2
{
    public AttachmentPipeline(ConverterSettings a) : base(a)
    {
    }

    /// <summary>
    /// Only the five listed web formats are sources. The targets are all presentation types except
    /// the excluded target types.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom((IEnumerable<FileType>)new FileType[]
    {
        WebFileType.Chm, WebFileType.Htm, WebFileType.Html, WebFileType.Mhtml, WebFileType.Mht
    }, FileType.GetFromArray<PresentationFileType>(PresentationFileType.ExcludedTargetTypes));

    /// <summary>
    /// This first-stage enumerator gets no owner, so it cannot reach this pipeline's settings.
    /// </summary>
    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new AttachmentEndEnumerator(-2);
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        // The second stage sets owner, so it can read this pipeline's state while it runs.
        return new AttachmentStepsEnumerator(-2) { owner = this };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        // The handlers are built from the current settings each time the third stage is requested.
        return SourceExtensions.fyu(GetSettings());
    }
}
