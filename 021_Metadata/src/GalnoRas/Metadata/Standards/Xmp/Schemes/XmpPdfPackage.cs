/*
 * Exposes a PDF property set as typed properties over the generic XmpPackage store, with each
 * property keyed by a name looked up in StringTable. Keywords, PdfVersion and Producer are plain
 * text and go straight to base.Set, while IsTrapped is read as a nullable boolean and written
 * through SetNullableBoolean. The Set override covers callers that set properties by name with
 * text: the trapped name is routed to SetBooleanOrText, and every other name falls through to
 * base.Set.
 */
namespace GalnoRas.Metadata.Standards.Xmp.Schemes;

using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.Xmp;

public sealed partial class XmpPdfPackage : XmpPackage
{
  public string Keywords
  {
    get
    {
      return GetArray(StringTable.GetTagName(-510150463));
    }
    set
    {
      base.Set(StringTable.GetTagName(-510150463), value);
    }
  }

  public string PdfVersion
  {
    get
    {
      return GetArray(StringTable.GetTagName(-510150442));
    }
    set
    {
      base.Set(StringTable.GetTagName(-510150442), value);
    }
  }

  public string Producer
  {
    get
    {
      return GetArray(StringTable.GetTagName(-510150487));
    }
    set
    {
      base.Set(StringTable.GetTagName(-510150487), value);
    }
  }

  public bool? IsTrapped
  {
    get
    {
      return GetBoolean(StringTable.GetTagName(-510150466));
    }
    set
    {
      SetNullableBoolean(StringTable.GetTagName(-510150466), value);
    }
  }

  /// <summary>
  /// The text setters above call base.Set directly, so only callers that set by name pass through
  /// this routing.
  /// </summary>
  public override void Set(string name, string value)
  {
    if (name == StringTable.GetTagName(-510150466))
    {
      SetBooleanOrText(name, value);
    }
    else
    {
      base.Set(name, value);
    }
  }
  
                      internal override IEnumerable<PropertyDescriptor> __n9e4696763c2bebe0ffe8493c()
                      {
                          return new PdfEnumerator(-2);
                      }
}
