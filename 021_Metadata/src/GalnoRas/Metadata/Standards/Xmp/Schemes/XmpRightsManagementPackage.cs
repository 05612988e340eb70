/*
 * Exposes a rights-management property set as typed properties over the generic XmpPackage store,
 * with each property keyed by a StringTable name. Certificate and WebStatement are text, Marked is
 * a nullable boolean, Owners is a set-only unordered string array, and UsageTerms is a
 * language-alternative value. The Set override sends by-name text for the Marked name to
 * SetBooleanOrText.
 */
namespace GalnoRas.Metadata.Standards.Xmp.Schemes;

using System.Collections.Generic;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.Xmp;

public sealed partial class XmpRightsManagementPackage : XmpPackage
{
  public string Certificate
  {
    get
    {
      return GetArray(StringTable.GetTagName(-510149089));
    }
    set
    {
      // Unlike the other packages, these text setters call the virtual Set, so they pass through
      // the override below, which forwards them to base.Set because their names aren't the Marked
      // name.
      Set(StringTable.GetTagName(-510149089), value);
    }
  }

  public bool? Marked
  {
    get
    {
      return GetBoolean(StringTable.GetTagName(-510149125));
    }
    set
    {
      SetNullableBoolean(StringTable.GetTagName(-510149125), value);
    }
  }

  public string[] Owners
  {
    set
    {
      // Stored as an unordered array, so the order of owners isn't part of the value.
      SetStringArray(StringTable.GetTagName(-510148969), value, XmpArrayType.Unordered);
    }
  }

  public XmpLangAlt UsageTerms
  {
    get
    {
      return GetLangAlt(StringTable.GetTagName(-510149015));
    }
    set
    {
      Set(StringTable.GetTagName(-510149015), value);
    }
  }

  public string WebStatement
  {
    get
    {
      return GetArray(StringTable.GetTagName(-510149050));
    }
    set
    {
      Set(StringTable.GetTagName(-510149050), value);
    }
  }

  public override void Set(string name, string value)
  {
    if (name == StringTable.GetTagName(-510149125))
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
                          return new RightsManagementEnumerator(-2);
                      }
}
