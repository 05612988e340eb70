/*
 * A conversion pipeline that declares every note file type convertible to SVG and SVGZ. Its item
 * and blob step groups get this pipeline as owner, while its handlers come from
 * ExtensionMapProvider.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class NoteConversionSet : ConversionPipeline2{
  public NoteConversionSet(ConverterSettings settings) : base(settings){}

  public static readonly IEnumerable<ConversionPair> Conversions=ConversionPair.SupportedFrom(FileType.GetAll<NoteFileType>(),new FileType[]{PageDescriptionLanguageFileType.Svg,PageDescriptionLanguageFileType.Svgz});

  protected override IEnumerable<ConversionStep>GetFirstSteps(){return new NoteSourceItems(-2){ItemsOwner=this};}

protected override IEnumerable<ContentSegment>GetSecondSteps(){return new NoteSourceBlobs(-2){BlobsOwner=this};}

protected override IEnumerable<ConversionHandler>GetThirdSteps(){return ExtensionMapProvider.CreateItems();}}
