/*
 * Registers a conversion pipeline whose sources are the word-processing types drawn from
 * ExcludedSourceTypes plus the database Log and Sql types, and whose targets are SVG and SVGZ. The
 * base pipeline obtains its three stages through the overridden getters, and each getter returns a
 * new enumerator built with -2.
 */
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class ExtendedPipeline : ConversionPipeline2
{
    /// <summary>
    /// Concat appends Log and Sql after the word-processing types, so both kinds of source are
    /// paired with the same two SVG targets.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(FileType.GetFromArray<WordProcessingFileType>(WordProcessingFileType.ExcludedSourceTypes).Concat<GalnoRas.Conversion.FileTypes.FileType>((IEnumerable<GalnoRas.Conversion.FileTypes.FileType>)new GalnoRas.Conversion.FileTypes.FileType[2]
             {
      (GalnoRas.Conversion.FileTypes.FileType) DatabaseFileType.Log,
      (GalnoRas.Conversion.FileTypes.FileType) DatabaseFileType.Sql
             }), (IEnumerable<FileType>)new GalnoRas.Conversion.FileTypes.FileType[2]
      {
  (GalnoRas.Conversion.FileTypes.FileType) PageDescriptionLanguageFileType.Svg,
  (GalnoRas.Conversion.FileTypes.FileType) PageDescriptionLanguageFileType.Svgz
      });

    public ExtendedPipeline(GalnoRas.Conversion.ConverterSettings settings)
      : base(settings) { }

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        // Only the first-stage enumerator is given a reference to this pipeline, through
        // extendedEndOwner; the other two are created without one.
        return new ExtendedEndEnumerator(-2)
        {
            extendedEndOwner = this
        };
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new ExtendedSingleEnumerator(-2);
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new ExtendedStepsEnumerator(-2);
    }
}
