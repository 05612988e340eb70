/*
 * A conversion pipeline whose Conversions list marks XML and JSON to SVG as unsupported. It
 * supplies three step groups: an item group and a blob group, both of which get this pipeline as
 * owner, and handlers created by ExtensionMapProvider.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class FrameSource:ConversionPipeline2{
  public FrameSource(ConverterSettings settings):base(settings){}

  public static readonly IEnumerable<ConversionPair>Conversions=ConversionPair.UnsupportedFrom(new FileType[]{WebFileType.Xml,WebFileType.Json},new FileType[]{PageDescriptionLanguageFileType.Svg});

  protected override IEnumerable<ConversionStep>GetFirstSteps(){return new FrameSourceItems(-2){ItemsOwner=this};}

protected override IEnumerable<ContentSegment>GetSecondSteps(){return new FrameSourceBlobs(-2){BlobsOwner=this};}

protected override IEnumerable<ConversionHandler>GetThirdSteps(){return ExtensionMapProvider.CreateItems();}}
