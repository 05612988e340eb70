/*
 * A conversion pipeline that declares XML to HTM and HTML as supported and supplies three step
 * groups. The shape group and the blob group get this pipeline as owner, while the third group,
 * the items, has no owner set.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class ImageSource2:ConversionPipeline2{
  public ImageSource2(ConverterSettings settings):base(settings){}

  public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(new FileType[]{WebFileType.Xml},new FileType[]{WebFileType.Htm,WebFileType.Html});

  protected override IEnumerable<ConversionStep>GetFirstSteps(){return new ImageSourceShapes(-2){ShapesOwner=this};}

protected override IEnumerable<ContentSegment>GetSecondSteps(){return new ImageSourceBlobs(-2){BlobsOwner=this };}

protected override IEnumerable<ConversionHandler>GetThirdSteps(){return new ImageSourceItems(-2);}}
