/*
 * Registers a pipeline that converts web documents (CHM, HTM, HTML, MHTML, MHT) to image types
 * from ImageFileType.ExcludedTargetTypes. It supplies three step enumerators built with -2, and
 * the last two of them also hold this pipeline.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

#region Aspose.Html

internal sealed partial class ImageOptionsProvider : ConversionPipeline2
{
    public ImageOptionsProvider(ConverterSettings settings) : base(settings)
    {
    }

    /// <summary>
    /// Only these five web types are sources, rather than every WebFileType.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions =
        ConversionPair.SupportedFrom(
            new FileType[] { WebFileType.Chm, WebFileType.Htm, WebFileType.Html, WebFileType.Mhtml, WebFileType.Mht },
            FileType.GetFromArray<ImageFileType>(ImageFileType.ExcludedTargetTypes)
        );

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new ImageItemEnumerator(-2);
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        // hsf and hsb give the second and third enumerators a reference back to this pipeline; the
        // first gets none.
        return new ImageRecordEnumerator(-2) { hsf = this };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new ImageOptionEnumerator(-2) { hsb = this };
    }
}

#endregion
