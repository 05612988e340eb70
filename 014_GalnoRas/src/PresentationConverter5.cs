/*
 * Describes a three-stage conversion pipeline from presentation formats to SVG and SVGZ. Each
 * stage is handed to the base pipeline as an enumerable produced by its own nested enumerator
 * type.
 */
using Aspose.Html;

using Aspose.Slides;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System.Collections.Generic;

internal sealed partial class PresentationConverter5 : ConversionPipeline2
{
    public PresentationConverter5(GalnoRas.Conversion.ConverterSettings settings) : base(settings)
    {
    }

    /// <summary>
    /// Pairs every presentation file type, as a source, with Svg and Svgz as targets.
    /// </summary>
    public static readonly global::System.Collections.Generic.IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(GalnoRas.Conversion.FileTypes.FileType.GetAll<GalnoRas.Conversion.FileTypes.PresentationFileType>(), new GalnoRas.Conversion.FileTypes.FileType[] { GalnoRas.Conversion.FileTypes.PageDescriptionLanguageFileType.Svg, GalnoRas.Conversion.FileTypes.PageDescriptionLanguageFileType.Svgz });
    protected override global::System.Collections.Generic.IEnumerable<ConversionStep> GetFirstSteps()
    {
        // Only the first-stage enumerator gets this converter as Owner; the second and third
        // stages are built without a reference to the instance.
        return new PresentationConverter5.QueueSourceEnumerator(-2) { Owner = this };
    }

    protected override global::System.Collections.Generic.IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new PresentationConverter5.QueueItemEnumerator(-2);
    }

    protected override global::System.Collections.Generic.IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new PresentationConverter5.QueueEntryEnumerator(-2);
    }
}
