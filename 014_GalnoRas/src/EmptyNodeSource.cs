/*
 * Declares a three-stage conversion pipeline from every presentation file type to every video file
 * type. Each stage getter returns a new enumerator object on every call, and none of these
 * enumerators is handed a reference back to this pipeline.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class EmptyNodeSource : ConversionPipeline2
{
    public EmptyNodeSource(ConverterSettings settings) : base(settings)
    {
    }

    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(FileType.GetAll<PresentationFileType>(), FileType.GetAll<VideoFileType>());

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new EmptyItemEnumerator(-2);
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new EmptyTreeEnumerator(-2);
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new EmptyNodeEnumerator(-2);
    }
}
