/*
 * A conversion pipeline that pairs every project management file type with presentation targets,
 * picked from PresentationFileType.ExcludedTargetTypes. Its first step group has no owner set and
 * its blob group gets this pipeline as owner. Its handlers are built by SourceExtensions from this
 * pipeline's settings.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class ProjectConversionSet:ConversionPipeline2{
  public ProjectConversionSet(ConverterSettings settings):base(settings){}

  public static readonly IEnumerable<ConversionPair> Conversions=ConversionPair.SupportedFrom(FileType.GetAll<ProjectManagementFileType>(),FileType.GetFromArray<PresentationFileType>(PresentationFileType.ExcludedTargetTypes));

  protected override IEnumerable<ConversionStep>GetFirstSteps(){return new TableSourceItems(-2);}

protected override IEnumerable<ContentSegment>GetSecondSteps(){return new TableSourceBlobs(-2){BlobsOwner=this};}

protected override IEnumerable<ConversionHandler>GetThirdSteps(){return SourceExtensions.CreateHandlers(GetSettings());}}
