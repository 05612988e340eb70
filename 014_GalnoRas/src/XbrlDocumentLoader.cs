/*
 * Loads an XBRL document from its source stream. The document counts as one page, and its document
 * info reports its format and size.
 */
using GalnoRas.Conversion.Contracts;
using Aspose.Finance.Xbrl;
using System.IO;

internal sealed class XbrlDocumentLoader:LoadedDocument<XbrlDocument>{
/// <summary>
/// Without explicit settings, a new ConverterRegistry is used.
/// </summary>
public XbrlDocumentLoader(ConvertRequestBuilder request):base(request,new ConverterRegistry()){}

  public XbrlDocumentLoader(ConvertRequestBuilder request,LoadSettings settings):base(request,settings){}

  /// <summary>
  /// The source must be a Stream, or the cast throws InvalidCastException.
  /// </summary>
  public override void Load(){document=DocumentLoader2.LoadXbrl((Stream)GetSource());}

  public override IDocumentInfo GetDocumentInfo(){return new XbrlDocumentInfo(GetFormat(),GetSize());}

public override int GetPageCount2(){return 1;}}
