/*
 * Declares conversions from the types MsgLoader can load to HTM, HTML, MHT and MHTML, but writing
 * a single page is not supported.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class WebDocumentSaver3:ConverterBase<MapiAttachmentSource,WebConvertOptions>{
  public WebDocumentSaver3(ConversionRequest factory):base(factory){}

  public static readonly IEnumerable<KeyValuePair<FileType,FileType>>CanSaveTo=CreateSourceTargetPairs(MsgLoader.CanLoad,new FileType[]{WebFileType.Htm,WebFileType.Html,WebFileType.Mht,WebFileType.Mhtml});

  protected override void WritePage(MapiAttachmentSource source,Stream stream,int pageNumber,CancellationToken cancellationToken=default(CancellationToken))
  {
    // Every call to write one page fails with NotSupportedException, whatever the page number.
    throw new NotSupportedException(ResourceStrings.GetString(1061102738));
  }
}
