/*
 * Declares a pipeline from the web formats CHM, HTM, HTML, MHTML and MHT to PostScript and PCL.
 * The base pipeline pulls three stages from the overridden getters. The second and third stage
 * enumerators are handed this pipeline as their owner, while the first is created without one.
 */
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

internal sealed partial class FullContentPipeline : ConversionPipeline2
{
    /// <summary>
    /// Every listed web format is offered as a source for both Ps and Pcl.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom((IEnumerable<FileType>)new GalnoRas.Conversion.FileTypes.FileType[]
    {
  (GalnoRas.Conversion.FileTypes.FileType) WebFileType.Chm,
  (GalnoRas.Conversion.FileTypes.FileType) WebFileType.Htm,
  (GalnoRas.Conversion.FileTypes.FileType) WebFileType.Html,
  (GalnoRas.Conversion.FileTypes.FileType) WebFileType.Mhtml,
  (GalnoRas.Conversion.FileTypes.FileType) WebFileType.Mht
    }, (IEnumerable<FileType>)new GalnoRas.Conversion.FileTypes.FileType[]
      {
  (GalnoRas.Conversion.FileTypes.FileType) PageDescriptionLanguageFileType.Ps,
  (GalnoRas.Conversion.FileTypes.FileType) PageDescriptionLanguageFileType.Pcl
      });

    public FullContentPipeline(GalnoRas.Conversion.ConverterSettings settings)
      : base(settings) { }

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new FullEndEnumerator(-2);
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        // fullSingleOwner and fullStepsOwner each point back to this instance, so each call yields
        // enumerators tied to the pipeline that created them.
        return new FullSingleEnumerator(-2)
        {
            fullSingleOwner = this
        };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new FullStepsEnumerator(-2)
        {
            fullStepsOwner = this
        };
    }
}
